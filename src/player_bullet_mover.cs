/*
 * Moves a player bullet toward its target at 200 units per second and applies hits through trigger
 * contact.
 */
using UnityEngine;

public class player_bullet_mover : MonoBehaviour 
{

	public Vector3 target;
	public GameObject BulletEffect;


	/************************************************************************************************/

	// Use this for initialization
	void Start () 
	{
		// A zero target means none was set, so the bullet is removed at once; otherwise it lives
		// at most 2 seconds.
		if(target==Vector3.zero)
		{
			Destroy(gameObject);
		}
		Destroy(gameObject, 2f);
	}

	/************************************************************************************************/

	void Update () 
	{
		if(transform.position==target)
		{
			Destroy(gameObject);
		}
		transform.position=Vector3.MoveTowards(transform.position,target,200f* Time.deltaTime );
	
	}

	/************************************************************************************************/
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			other.SendMessage("damage",2);
			Destroy(gameObject);
		}
		else if(other.transform.gameObject.tag == "barel")
		{
			// Hitting a barrel enables its explosion script and the bullet keeps flying.
			other.transform.gameObject.GetComponent<BarelExplosion>().enabled = true;
		}
		else if(other.gameObject.name!="enemy_bullet_normal(Clone)")
		{
			Destroy(gameObject);
		}
	}

	/************************************************************************************************/
	


}
