/*
 * Drives a humvee on the NavMesh to an end point, stops a random distance short of it and starts
 * its weapon. The end point index comes from set_spawn_id when the spawner sent one; destruction
 * by explode or damage counts the kill in GameManager.humvee_destroyed and can leave a wreck
 * prefab in its place.
 */
using UnityEngine;
using System.Collections;

public class humvee_controller : MonoBehaviour 
{

	class_of_trans start_pos_script;
	class_of_trans end_pos_script;
	NavMeshAgent agent;
	int max_start_pos;
	int max_end_pos;
	bool is_moving;
	Vector3 target_point;	
	int counter;
	float stopping_distance;
	bool is_destroyed;
	int total_health=100;
	int my_pos_id=-1;

	public GameObject weapon;
	public GameObject destroyed_car;
	public GameObject air_strike_explosion;
	/************************************************************************************************/
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		is_destroyed=false;
		start_pos_script=GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>();
		end_pos_script=GameObject.FindGameObjectWithTag("humvee_end_pos").GetComponent<class_of_trans>();
		max_start_pos=start_pos_script.trasn.Length;
		max_end_pos=end_pos_script.trasn.Length;
		agent=gameObject.GetComponent<NavMeshAgent>();
		int ran;
		// An unset id of -1, or one past the end of the end point list, picks a random end point.
		if(my_pos_id==-1 || my_pos_id>=max_end_pos)
		{
			ran=Random.Range(0, max_end_pos);
		}
		else
		{
			ran=my_pos_id;
		}
		agent.SetDestination(end_pos_script.trasn[ran].position);
		target_point=end_pos_script.trasn[ran].position;
		agent.speed=Random.Range(7f,9f);
		is_moving=true;
		// Integer Random.Range excludes the top, so the humvee stops 5 to 14 units from its
		// target; speed is a float from 7 to 9.
		stopping_distance=Random.Range(5,15);

	}

	
	
	/************************************************************************************************/
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if(is_moving==true)
		{
			counter++;
			// Distance is checked every fifth frame, against the stored target point rather than
			// the agent's path.
			if(counter>=5)
			{
				counter=0;
				float mag=Vector3.Distance(transform.position, target_point);
				if(mag<=stopping_distance)
				{
					// The weapon starts only after the humvee has halted.
					agent.Stop();
					is_moving=false;
					if(weapon!=null)
					{
						weapon.SendMessage("start_firing");
					}
				}
			}
		}
		else
		{
		}
	}


	
	/************************************************************************************************/
	
	/// <summary>
	/// Explode this instance.
	/// </summary>
	public void explode()
	{
		if(is_destroyed==false)
		{
            is_destroyed = true;

			GameManager.humvee_destroyed++;
			if(destroyed_car!=null)
			{
				GameObject obj=(GameObject)Instantiate(destroyed_car, transform.position ,Quaternion.identity );
				// The wreck copies the humvee's rotation so it lies the same way.
				obj.transform.localEulerAngles=transform.localEulerAngles;
				Destroy(gameObject);

			}
			else
			{
				Destroy(gameObject);

			}
		}
	}
	

	/************************************************************************************************/
	
	/// <summary>
	/// Damage the specified damage_amount.
	/// </summary>
	/// <param name='damage_amount'>
	/// Damage_amount.
	/// </param>
	public void damage(int damage_amount)
	{
		if(is_destroyed)
		{
			return;
		}
		total_health-=damage_amount;
		// Destruction needs health below zero: exactly 100 damage leaves it at 0.
		if(total_health<0 && !is_destroyed)
		{
			is_destroyed = true;
			GameManager.humvee_destroyed++;
			if(destroyed_car!=null)
			{
				GameObject obj=(GameObject)Instantiate(destroyed_car, transform.position ,Quaternion.identity );
				obj.transform.localEulerAngles=transform.localEulerAngles;
				if(air_strike_explosion!=null)
				{
					Instantiate(air_strike_explosion, transform.position ,Quaternion.identity );		

				}
				Destroy(gameObject);
			}
			else
			{
				if(air_strike_explosion!=null)
				{
					Instantiate(air_strike_explosion, transform.position ,Quaternion.identity );		
					
				}
				Destroy(gameObject);
			}
		}
	}
	
	
	/************************************************************************************************/
	///spawn id
	
	/// <summary>
	/// Sets the spawn identifier.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void set_spawn_id(int id)
	{
		my_pos_id=id;
	}
	






	/************************************************************************************************/
	/// monitor when two objects cross each other on camera
	/// 
	/// <summary>
	/// Checks for others.
	/// </summary>
	/// <returns>
	/// The for others.
	/// </returns>
	IEnumerator check_for_others()
	{
		// Waits one frame, then, while this humvee is active, counts other objects tagged Enemy
		// with the humvee clone name; two or more make this one destroy itself through
		// damage(1000), which also counts as a humvee kill.
		yield return null;
		int counter=0;
		GameObject[] objs=GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject obj in objs)
		{
			if(obj.name=="Humvee1(Clone)" && obj!=gameObject && gameObject.activeInHierarchy)
			{
				counter++;
			}
		}
		if(counter>=2)
		{
			damage(1000);
		}
	}

}
