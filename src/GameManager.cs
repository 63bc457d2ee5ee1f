/*
 * Tracks level progress in static counters shared with the enemy scripts and decides when the
 * level ends. Enemy controllers increment the destroyed counters, the spawner sets waves_completed
 * when its waves run out, and only then does Update start polling for soldiers. A win and
 * player_dead both go through call_game_end, which notifies this object once.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{

	public static int level_no;
	public static int humvee_destroyed;
	public static int heli_destroyed;
	public static int soldier_killed;
	public static bool waves_completed;
	public static bool Check_Killed;
	int counter=0;
	bool is_game_end;
	int max_humvee;
	int max_heli;
	bool game_end_called;
	[HideInInspector]
	public bool is_game_status;

	/************************************************************************************************/

	void Awake()
	{
		// Reads the per-level vehicle counts from the spawner, indexing with the static level_no
		// as it stands at Awake.
		enemy_spawner temp_script=GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
		max_humvee=temp_script.number_of_humvees[level_no];
		max_heli=temp_script.number_of_helis[level_no];
	}
	/************************************************************************************************/
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// Statics outlive scene loads, so each shared counter is reset here for the new level.
		humvee_destroyed=0;
		heli_destroyed=0;
		soldier_killed=0;
		waves_completed=false;
		is_game_end=false;
		Debug.Log("Gamemanager "+level_no);
		Check_Killed = false;
		

	}
	

	
	/************************************************************************************************/
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if(is_game_end==true)
		{
			return;
		}


		if(waves_completed==false || is_game_end==true)
		{
			return;
		}
		counter++;
		if(counter>=6)
		{
			counter =0;
			
			///enemies
			
			GameObject[] enemies=GameObject.FindGameObjectsWithTag("enemy_soldier");
			if(enemies.Length<=0 )
			{
				// A win needs no tagged soldiers left and at least max_heli helicopters destroyed,
				// checked every sixth frame; humvee kills play no part.
				if(heli_destroyed>=max_heli  )
				{
					is_game_end=true;
					is_game_status=true;
					Debug.Log("user has won the game");
					call_game_end();
				}
			}
			else
			{
				
			}
		}
	}
	
	/************************************************************************************************/

	public void call_game_end()
	{
		// game_end_called makes game_is_ended go out only once, even if a win and player_dead both
		// arrive.
		if(game_end_called==false)
		{ 
			game_end_called=true;
			gameObject.SendMessage("game_is_ended" , is_game_status);
		}
	}

	public void player_dead()
	{
		is_game_status=false;
		call_game_end();
        Check_Killed = true;
	}
}
