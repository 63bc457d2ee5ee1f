/*
 * Each frame, turns this object smoothly toward the object tagged Player, which Start finds once.
 */
using UnityEngine;

public class look_at_player : MonoBehaviour {
	
	

	private Transform player;
	
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	

	void Update ()
	{
		Quaternion rotation = Quaternion.LookRotation(player.position - transform.position);
		// A factor of 0.1 covers a tenth of the remaining angle per frame, so the turn eases out
		// and its speed depends on frame rate.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 0.1f);
	}
}
