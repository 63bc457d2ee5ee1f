/*
 * Shifts the object 50 to 299 units toward negative x, moves it along -x at 3 units per second,
 * and every 7 to 14 whole seconds drops a Bomb copy 15 units back in z.
 */
using UnityEngine;

public class Ship_Movement : MonoBehaviour {
	public GameObject Bomb;

	private Vector3 ExplodePosition;

	// Use this for initialization
	void Start () {
		transform.position -= new Vector3(Random.Range(50,300), 0, 0);
		gameObject.rigidbody.velocity = new Vector3(-3.0f, 0, 0);	
		Invoke("Explosion", Random.Range(7,15));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Explosion()
	{
		ExplodePosition = new Vector3(gameObject.transform.position.x+Random.Range(-5,5), gameObject.transform.position.y, gameObject.transform.position.z-15);
		GameObject Clone;
		Clone = Instantiate(Bomb, ExplodePosition, Quaternion.identity) as GameObject;
		Invoke("Explosion", Random.Range(7,15));
		// The bomb copy is removed after 1.5 to 3 seconds, while the next drop is already
		// scheduled.
		Destroy(Clone, Random.Range(1.5f,3));
	}
}
