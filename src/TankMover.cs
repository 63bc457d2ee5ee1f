using UnityEngine;

public class TankMover : MonoBehaviour {
	public float Speed = 20.0f;
	public float TurnSpeed = 100.0f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Scaled by frame time, so turning is in degrees and movement in units per second.
		transform.Rotate(new Vector3(0.0f, Input.GetAxis("Horizontal") * TurnSpeed * Time.deltaTime, 0.0f));
		transform.position += transform.forward * Input.GetAxis("Vertical") * Speed *Time.deltaTime;
	}
}
