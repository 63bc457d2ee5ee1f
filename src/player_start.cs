/*
 * On Awake, moves this object to the mission start Transform whose index is the current level_no.
 */
using UnityEngine;

public class player_start : MonoBehaviour
{

	private int level_no;
	public Transform[] mission_start_transform;
	
	void Awake ()
	{
		level_no = GameManager.level_no;
		if (mission_start_transform != null) {
			transform.position = mission_start_transform [level_no].position;
		}
	}
	
}
