/*
 * Drives a vehicle along a NavMesh toward one of the end points held by a tagged holder, stops it
 * a random distance short, then starts its weapon and keeps it aimed at the player. damage and
 * explode share one is_destroyed guard, so each vehicle adds to GameManager.humvee_destroyed once
 * and is removed once. set_spawn_id only matters if it is called before Start reads my_pos_id.
 */
using UnityEngine;
using System.Collections;

public class boat_mover : MonoBehaviour
{

 public class_of_trans start_pos_script;
 public class_of_trans end_pos_script;
 private NavMeshAgent agent;
 private  int max_start_pos;
 private  int max_end_pos;
 private bool is_moving;
 private Vector3 target_point;
 private int counter;
 private float stopping_distance;
 private bool is_destroyed;
	private int total_health = 100;
	private int my_pos_id = -1;
	public GameObject weapon;
	public GameObject Player;
	public GameObject destroyed_car;
	public GameObject air_strike_explosion;
	
	// Use this for initialization
	void Start () 
   {
		Player=GameObject.Find("Player");
  is_destroyed = false;
  start_pos_script = GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>();
  end_pos_script = GameObject.FindGameObjectWithTag("humvee_end_pos").GetComponent<class_of_trans>();
  max_start_pos = start_pos_script.trasn.Length;
  max_end_pos = end_pos_script.trasn.Length;
  agent=gameObject.GetComponent<NavMeshAgent>(); 

  int rand;
  // -1 means no id was assigned; an id past the end of the end-point array also falls back to a
  // random index, so the lookup below stays in range.
  if (my_pos_id == -1 || my_pos_id >= max_end_pos)
  {
   rand = Random.Range(0, max_end_pos);
  }
  else
  {
   rand = my_pos_id;
  }
  agent.SetDestination(end_pos_script.trasn[rand].position);
  target_point = end_pos_script.trasn[rand].position;
  agent.speed = Random.Range(7.0f, 9.0f);
  is_moving = true;
  // The int overload of Random.Range excludes the maximum, so the vehicle stops 5 to 14 units
  // short of its target.
  stopping_distance = Random.Range(5, 15);
 }

 void Update()
 {
  if(is_moving)
  {
   counter++;
   // Distance is only checked every fifth frame, so the vehicle can travel up to four more frames
   // past the threshold before it is stopped.
   if(counter >= 5)
   {
    counter = 0;
    float dist = Vector3.Distance(transform.position, target_point);
    if(dist <= stopping_distance)
    {
     agent.Stop();
     is_moving = false;
     if(weapon != null)
     {
      weapon.SendMessage("start_firing");
     }
    }
   }
  }
		else
		{
		 if(weapon != null)
		 {
		  // Once stopped, the weapon is re-aimed at the player every frame.
		  weapon.transform.LookAt(Player.transform.position);	
		 }
		}
 }

 public void explode()
 {
  if(!is_destroyed){
   is_destroyed = true;
   GameManager.humvee_destroyed++;
   // The explosion prefab is spawned here only when destroyed_car is not set.
   if(destroyed_car != null)
   {
    Destroy(gameObject);
   }
   else
   {
    if(air_strike_explosion != null)
    {
     Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
    }
    Destroy(gameObject);
   }
  }
 }
 
 public void damage(int damage_amount)
 {
  if(is_destroyed)
   return;
  total_health -= damage_amount;
  // Health must drop below zero: from 100, ten 10-point bullet hits leave exactly 0 and the
  // eleventh destroys the vehicle, while a single 1000-point hit destroys it at once.
  if(total_health < 0 && !is_destroyed)
  {
   is_destroyed = true;
   GameManager.humvee_destroyed++;
   if(destroyed_car != null)
   {
    if(air_strike_explosion != null)
    {
     Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
    }
    Destroy(gameObject);
   }
   else
   {
    if(air_strike_explosion != null)
    {
     Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
    }
    Destroy(gameObject);
   }
  }
 }
 
 public void set_spawn_id(int id)
 {
  my_pos_id = id;
 }

	IEnumerator check_for_others()
	{
		yield return null;
		int counter = 0;
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject obj in objs)
		{
			if(obj.name == "Humvee1(Clone)" && obj != gameObject && gameObject.activeInHierarchy)
			{
				counter++;
			}
		}
		if(counter >= 2)
		{
			damage(1000);
		}
	}

 void OnTriggerEnter(Collider other)
 {
  if(other.CompareTag("Bullet"))
  {
   damage(10);
  }
 }
}
