/*
 * Flies a helicopter to a destination point, then turns to face the player and starts its weapon.
 * The destination index comes from my_spawn_id when the spawner sent one, and hits arrive through
 * damage, which counts the kill in GameManager.heli_destroyed for the win check.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour 
{

	Transform player;
	bool flying;
	int counter=0;
	int my_pos_id=-1;
	bool need_rotation;
	bool is_destroyed;
	int total_health;

	public GameObject weapon;
	public GameObject air_strike_explosion;
		Transform destination;

	/************************************************************************************************/
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		player=GameObject.FindGameObjectWithTag("Player").transform;
	
		class_of_trans	dest_pos=GameObject.FindGameObjectWithTag("heli_dest_pos").GetComponent<class_of_trans>(); 
		int dest_pos_id;
		// -1 means no id was received; an id past the end of the list also falls back to a random
		// destination.
		if(my_pos_id==-1 || my_pos_id>=dest_pos.trasn.Length)
		{
			dest_pos_id=Random.Range(0, dest_pos.trasn.Length);
		}
		else
		{
			dest_pos_id=my_pos_id;
		}
		destination=dest_pos.trasn[dest_pos_id];
		flying=true;
		total_health=100;

	}
	


	/************************************************************************************************/
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if(flying==true)
		{
			Quaternion _q=Quaternion.LookRotation(destination.position-transform.position);
			// Turning 5% of the way each frame while moving forward at 10 units per second makes
			// the helicopter curve toward the point.
			transform.rotation=Quaternion.Slerp(transform.rotation, _q, 0.05f);
			transform.Translate(Vector3.forward * 10f* Time.deltaTime);
			need_rotation=true;
		}
		else
		{
			if(need_rotation==true)
			{
				Quaternion _q=Quaternion.LookRotation(player.position-transform.position);
				transform.rotation=Quaternion.Slerp(transform.rotation, _q, 0.08f);	
				Vector3 _v=(player.position-transform.position).normalized;
				float _dot=Vector3.Dot(_v, transform.forward);
				// A dot product above 0.95 means the player is within about 18 degrees of straight
				// ahead; start_firing is then sent on every such frame.
				if(_dot>0.95f)
				{
					transform.LookAt(player.position);
					if(weapon!=null)
					{
						weapon.SendMessage("start_firing");
					}
				}
			}
			return;
		}
		counter++;
		// counter is not reset, so after the seventh frame the distance is checked every frame;
		// within 20 units the flight ends.
		if(counter>=7)
		{
			float mag=Vector3.Distance(transform.position, destination.position);
			if(mag<20f)
			{
				flying=false;
			}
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
			GameManager.heli_destroyed++;
			Destroy(gameObject);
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
		// Health starts at 100 and must drop below zero: 100 damage leaves it at 0, and at 2 per
		// player bullet it takes 51 hits.
		if(total_health<0 && !is_destroyed)
		{
			is_destroyed = true;
			GameManager.heli_destroyed++;
			if(air_strike_explosion!=null)
			{
				Instantiate(air_strike_explosion, transform.position ,Quaternion.identity );

			}
			Destroy(gameObject);
		}
	}
	/************************************************************************************************/

	/// <summary>
	/// Gets the spawn point identifier.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void my_spawn_id(int id)
	{
		my_pos_id=id;
	}

}
