/*
 * Flies an air-strike object past the player and, once it starts moving, tells tagged enemies to
 * die. Start places it 50 units behind the player along a direction derived from its own rotation,
 * sets its end point 150 units past the player, turns it to face the player and holds it still
 * until make_runable fires; Update then moves it and starts the enemy sweep coroutine. The object
 * is destroyed 8 s after spawning whether or not a player was found.
 */
using UnityEngine;
using System.Collections;

public class air_strike_movement : MonoBehaviour {

	Transform player_trans;
	Vector3 start_pos;
	Vector3 final_pos;
	bool can_move;
	bool call_destruction;
	// Use this for initialization
	void Start () {
		if(GameObject.FindGameObjectWithTag("Player"))
		{	
			player_trans	=	GameObject.FindGameObjectWithTag("Player").transform;
			
			start_pos	=	player_trans.position	-	transform.InverseTransformDirection(Vector3.forward) * 50f;
			final_pos	=	player_trans.position	+	transform.InverseTransformDirection(Vector3.forward) * 150f;
			transform.position	=	start_pos;
			
			transform.LookAt(player_trans.position);
			
			if(Camera.main	!=	null)
			{
				Camera.main.SendMessage("play_air_strike_sound", SendMessageOptions.DontRequireReceiver);
			}
			// The object stays at start_pos for 1.5 s; after that it covers the 200 units to
			// final_pos at 120 units per second, about 1.7 s.
			Invoke("make_runable", 1.5f);
			Destroy(gameObject, 8);
		}
		else
		{
			Debug.Log ("Player not found");
			Destroy(gameObject, 8);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!can_move)
			return;
		if(player_trans != null)
		{		
			transform.position	=	Vector3.MoveTowards(transform.position, final_pos, 120 * Time.deltaTime);
			if(!call_destruction) 
			{
				// Set before the coroutine starts so the enemy sweep runs once per strike instead
				// of every frame.
				call_destruction	=	true;
				StartCoroutine(destroy_all_enemies());
			}
		}
	}

	public void make_runable()
	{
		can_move	=	true;
	}

	public IEnumerator destroy_all_enemies()
	{
		GameObject[] enemy_soldiers	=	GameObject.FindGameObjectsWithTag("enemy_soldier");
		
		if(enemy_soldiers.Length > 0)
		{
			foreach(GameObject enemy_obj in enemy_soldiers)
			{
				if(enemy_obj != null)
					enemy_obj.SendMessage("die_with_air_strike", SendMessageOptions.DontRequireReceiver);
				// Soldiers receive the message 0.1 s apart, so for example 10 soldiers take about
				// 1 s to all be hit.
				yield return new WaitForSeconds(0.1f);
			}
		}
		
		GameObject[] enemy_infantry		=	GameObject.FindGameObjectsWithTag("Enemy");
		if(enemy_infantry.Length > 0)
		{
			foreach(GameObject bigger_objects in enemy_infantry)
			{
				print(bigger_objects.name + "  " + bigger_objects.transform.root.gameObject.name);
				// Every object tagged Enemy gets 1000 damage in the same frame, with no delay
				// between them.
				bigger_objects.SendMessage("damage", 1000);       
			}
		}
		
	}
}
