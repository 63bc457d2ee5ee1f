/*
 * Aims an enemy weapon at the player and, once in range or told to by its vehicle, fires bullets
 * or rockets on a timer. Weapons with has_rocket switch at random between a fast bullet mode and a
 * slow rocket mode, rerolling after a set number of shots.
 */
using UnityEngine;

public class enemy_weapon_controller : MonoBehaviour 
{

	public float fire_rate=0.04f;
	public GameObject bullet_prefab;
	public Transform bullet_pos;
	Transform player;
	
	Vector3 player_pos;
	public float min_distance;
	int counter=0;
    
	bool can_fire;
	float next_fire_time;

	public bool has_rocket;
	public GameObject rocket_prefab;

	float simple_fire_rate;
	float rocket_fire_rate;

	bool fire_rocket_on;
	int number_of_fire;

	InGameGUI gui_script;

	/************************************************************************************************/
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		player=GameObject.FindGameObjectWithTag("Player").transform;
		player_pos=player.position;
		// The starting mode is a coin flip; in rocket mode the gap between shots becomes 3 seconds
		// in place of the inspector fire_rate.
		if(has_rocket==true)
		{
			simple_fire_rate=fire_rate;
			rocket_fire_rate=3f;
			int i=Random.Range(0,2);
			switch(i)
			{
			case 0 :
				fire_rocket_on=false;
				fire_rate=simple_fire_rate;
			break;
			case 1 :
				fire_rocket_on=true;
				fire_rate=rocket_fire_rate;
			break;
			}
		}

		gui_script=GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
	}
	
	/************************************************************************************************/
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// The player is looked up again every frame, so aim always uses the current tagged object.
		player=GameObject.FindGameObjectWithTag("Player").transform;
		player_pos=player.position;
		transform.LookAt(player_pos);
		if(can_fire==false)
		{
			counter++;
			// Range is checked every fifth frame from the root object's position; once can_fire is
			// set it is never cleared here, so firing continues.
			if(counter>=5)
			{
				counter=0;
				float mag=Vector3.Distance(player.transform.position,transform.root.gameObject.transform.position);
				if(mag<min_distance)
				{
					can_fire=true;
				}
			}
		}
		else
		{
			shoot();
		}
	}
		
	
	/************************************************************************************************/
	
	/// <summary>
	/// Shoot this instance.
	/// </summary>
	public void shoot()
	{
		if(has_rocket==false)
		{
			// next_fire_time holds the time of the last shot, so shots are spaced by more than
			// fire_rate; at 60 frames per second a 0.04 s rate fires about every third frame.
			if(Time.time>(next_fire_time+fire_rate) ) 
			{
				next_fire_time=Time.time;
				GameObject _bullet=Instantiate(bullet_prefab, bullet_pos.position, Quaternion.identity) as GameObject;
				enemy_bullet_mover move_script= _bullet.GetComponent<enemy_bullet_mover>();
				// The aim point is offset by whole units, 0 to 3 in x and 0 to 5 in y, spreading
				// shots around the player.
				move_script.target= new Vector3(player_pos.x+ Random.Range(0,4) , player_pos.y+ Random.Range(0,6)  , player_pos.z );
			}
		}
		else if(has_rocket==true)
		{
			if(fire_rocket_on==false)
			{
				if(Time.time>(next_fire_time+fire_rate) ) 
				{
					next_fire_time=Time.time;
					GameObject _bullet=Instantiate(bullet_prefab, bullet_pos.position, Quaternion.identity) as GameObject;
					enemy_bullet_mover move_script= _bullet.GetComponent<enemy_bullet_mover>();
					move_script.target= new Vector3(player_pos.x+ Random.Range(0,4) , player_pos.y+ Random.Range(0,6)  , player_pos.z );
					number_of_fire++;
					// After 50 bullets the mode is rerolled; in rocket mode the reroll happens
					// after every rocket.
					can_fire_change(50);
				}
			}
			else
			{
				if(Time.time>(next_fire_time+fire_rate) ) 
				{
					next_fire_time=Time.time;
					GameObject _bullet=Instantiate(rocket_prefab, bullet_pos.position, Quaternion.identity) as GameObject;
					enemy_bullet_mover move_script= _bullet.GetComponent<enemy_bullet_mover>();
					move_script.target= new Vector3(player_pos.x+ Random.Range(0,4) , player_pos.y+ Random.Range(0,4)  , player_pos.z );
					_bullet.transform.LookAt(move_script.target);
					number_of_fire++;
					can_fire_change(1);
				}
			}
		}
	}
	/************************************************************************************************/
	
	/// <summary>
	/// Starts the firing.
	/// </summary>
	public void start_firing()
	{
		// Target of the start_firing message, which turns firing on without waiting for the range
		// check.
		can_fire=true;
	}
	
	/************************************************************************************************/
	
	/// <summary>
	/// Sees the firing change.
	/// </summary>
	///  max is the maximum number of fire bullets from simple bullets, if max is 0 means always rockets will be fired
	public void can_fire_change(int max)
	{
		// Resets the shot count and picks either mode with equal odds, so a reroll may keep the
		// current mode.
		if(number_of_fire>=max)
		{
			number_of_fire=0;
			int i=Random.Range(0,2);
			switch(i)
			{
			case 0 :
				fire_rocket_on=false;
				fire_rate=simple_fire_rate;
				break;
			case 1 :
				fire_rocket_on=true;
				fire_rate=rocket_fire_rate;
				break;
			}
		}
	}
}
