/*
 * Runs the enemy waves for the current level: foot soldiers are spawned in batches whenever few
 * remain, and pre-built boats and helicopters are held inactive and released one at a time between
 * waves. Awake fixes the level number and rocket budget, Start caches the spawn point lists and
 * queues the vehicle builds, and Update loops through waiting for soldiers to thin out, spawning a
 * batch at half-second spacing, then closing the wave. After the last wave it sets
 * GameManager.waves_completed, which lets GameManager begin checking for a win.
 */
using UnityEngine;

public class enemy_spawner : MonoBehaviour 
{
	/// <summary>
	/// Shared rocket budget: one per helicopter and humvee in the level plus one, then raised by
	/// saved_missiles.
	/// </summary>
	public static int max_rockets ;
	 public bool Heli_Inst_Check ;
	 public bool Boats_Inst_Check ;
	public int[] number_of_waves;
	public GameObject enemy_soldier_prefab;
	public GameObject para_trooper_prefab;
	array_start_pos start_positions_script;
	int counter=0;
	bool can_gen_enemies=false;
	int min_enemies=2;
	/// <summary>
	/// Cleared after each soldier spawn and set back by Allow_EnemyGenerate half a second later,
	/// spacing the spawns within a batch.
	/// </summary>
	bool WaitFor_EnemyGenerate;
	int number_to_generate;
	int start_rand;
	int max_start_pos;
	[HideInInspector]
	public bool waves_completed;
	int current_wave;
	int max_waves;
	int level_no;
	public GameObject humvee_prefab;
	public int[] number_of_humvees;
	class_of_trans start_pos_script;
	int max_humvee_start_pos;
	int humvee_rand_pos;
    public int BoatNum;
    private int boats_built; 
    private int boats_released;
	int humvee_generated=0;
	public int[] number_of_helis;
	class_of_trans heli_start_pos;
	int max_heli_start_pos;
	int ran_heli_start_pos;
	int heli_generated=0;
    private int HeliNum;
    private int helis_built;
    private int helis_released;
    /// <summary>
    /// Vehicles built ahead and kept inactive; boats_built and helis_built fill these arrays, and
    /// boats_released and helis_released activate them in the same order.
    /// </summary>
    GameObject[] Boats = new GameObject[10];
    GameObject[] Heli = new GameObject[10];
	public GameObject heli_prefab;
	public int[] max_number_of_waves;
	int max_of_wave;
	InGameGUI gui_script;
	class_of_trans para_trooper_start_pos;


	/************************************************************************************************/
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		level_no=GameManager.level_no;
		// Level 0 is treated as level 1 for every lookup in this class.
		if(level_no==0)
		{
			level_no=1;
		}
		if(level_no<number_of_helis.Length && level_no<number_of_humvees.Length)
		{
			// Example: 2 helicopters and 3 humvees give 6; the GUI receives this value before the
			// saved missiles are added below.
			max_rockets=number_of_helis[level_no]+number_of_humvees[level_no]+1;
		}
		else
		{
			max_rockets=3;
			Debug.Log("problem is with the level number and array in enemy_spawner");
		}
		if(!PlayerPrefs.HasKey("saved_missiles"))
		{
			PlayerPrefs.SetInt("saved_missiles", 0);
		}
		/// setting up in game gui script refrence at awake
		if(GameObject.FindGameObjectWithTag("ingamegui")!=null)
		{
			gui_script=GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
			gui_script.total_level_rockets=max_rockets;
		}
		else
		{
			Debug.Log("enemy spawner::: issue in finding ingamegui script");
		}
		max_rockets+=PlayerPrefs.GetInt("saved_missiles", 0);
	}
	
	
	/************************************************************************************************/
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		Heli_Inst_Check = true;
		Boats_Inst_Check = true;
		WaitFor_EnemyGenerate=true;
		waves_completed=false;
		can_gen_enemies=false;
		start_positions_script=GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
		max_start_pos=start_positions_script.array_enemy_pos.Length;
		max_waves=number_of_waves[level_no];
		current_wave=0;
		start_pos_script=GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>();		
		max_humvee_start_pos=start_pos_script.trasn.Length;
		humvee_rand_pos=Random.Range(0, max_humvee_start_pos);
		heli_start_pos=GameObject.FindGameObjectWithTag("heli_spawn_pos").GetComponent<class_of_trans>();		
		max_heli_start_pos=heli_start_pos.trasn.Length;
		ran_heli_start_pos=Random.Range(0, max_heli_start_pos);
		if(level_no<max_number_of_waves.Length && level_no>0)
		{
			max_of_wave=max_number_of_waves[level_no];
		}
		else
		{
			// Integer Random.Range excludes its upper bound, so this fallback is 10 to 14.
			max_of_wave=Random.Range(10, 15);
			Debug.Log("maximum number of waves is not defined in aray");
		}

		if(GameObject.FindGameObjectWithTag("para_trooper_start"))
		{
			para_trooper_start_pos=GameObject.FindGameObjectWithTag("para_trooper_start").GetComponent<class_of_trans>();
		}

		if (number_of_helis[level_no] > 0)
        {
            HeliNum = 0;
            // The loop runs from 0 through the count inclusive, so a count of 2 queues three
            // make_heli calls; Invoke with zero delay defers each build instead of running it
            // inline.
            while (HeliNum <= number_of_helis[level_no])
            {
                Invoke("make_heli", 0f);
                HeliNum++;
            } 
        }
        if (number_of_humvees[level_no] > 0)
        {
            BoatNum = 0;
            while (BoatNum <= number_of_humvees[level_no])
            {
                Invoke("make_humvee", 0f);
                BoatNum++;
            }
        }
	}
	
	
	
	/************************************************************************************************/
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// Once the wave count is reached, spawning stops for good and the completion flag is
		// passed to GameManager the first time through.
		if (current_wave >= max_waves)
		{
			if (waves_completed == false)
			{
					GameManager.waves_completed = true;
			}	
			waves_completed = true;
            return;
		}

        /// soldiers part
        /// 
        /// enemy generation monitor
		if(can_gen_enemies==false)
		{
			/// wait until only a few enemies are left
			counter++;
			// counter is not reset on this branch, so after five frames the soldier count is
			// checked every frame until a batch starts.
			if(counter>=5)
			{
				GameObject[] obj=GameObject.FindGameObjectsWithTag("enemy_soldier");
				// A batch starts only when two or fewer soldiers remain. Example: max_of_wave 10
				// gives a batch of 6 to 9 soldiers from a random spawn point.
				if(obj.Length<=min_enemies)
				{
					number_to_generate=Random.Range(6,max_of_wave);
					start_rand=Random.Range(0,max_start_pos);
					can_gen_enemies=true;
				}
			}	


		}
		else if(number_to_generate>0)
		{
            /// <summary>
            ///  foot soldier
            /// </summary>
			
            bool para_trooper = false;
            GameObject temp_obj;
			if(para_trooper==false)
			{
				if(WaitFor_EnemyGenerate)
				{
					temp_obj= (GameObject)Instantiate(enemy_soldier_prefab, start_positions_script.array_enemy_pos[start_rand].position , Quaternion.identity);
					WaitFor_EnemyGenerate=false;
					Invoke("Allow_EnemyGenerate",0.5f);
					temp_obj.SendMessage("my_spawn_id", start_rand);
					// Spawn points are walked in order from the random start and wrap below; with
					// 4 points, index 3 becomes 4 and is reset to 0 before the next spawn.
					start_rand++;
					number_to_generate--;
				}
				
			}
            else
            {
                temp_obj = (GameObject)Instantiate(para_trooper_prefab, para_trooper_start_pos.trasn[start_rand].position, para_trooper_start_pos.trasn[start_rand].rotation);
                
            }

            if (start_rand >= max_start_pos)
            {
                start_rand = 0;
            }
		}
		else
		{
			// Batch used up: the wave counter advances and soldier generation returns to waiting.
			can_gen_enemies=false;
			current_wave++;
			// At most one helicopter release is pending at a time: the flag stays false until
			// Let_Heli_Go runs 5 to 7 seconds later and sets it back.
			if (Heli_Inst_Check == true)
			{
					if (helis_released < number_of_helis[level_no])
					{
						Invoke("Let_Heli_Go", Random.Range(5, 8));
					}
				Heli_Inst_Check = false;
			}
			// Boats follow the same rule and are released after 2 or 3 seconds.
			if (Boats_Inst_Check == true)
			{
					if (boats_released < number_of_humvees[level_no])
					{
						Invoke("Let_Boat_Go", Random.Range(2, 4));
					}
				Boats_Inst_Check = false;
			}

			if(current_wave>=max_waves)
			{
                // Setting this static is what arms GameManager's win check.
                GameManager.waves_completed = true;
                if (Boats_Inst_Check == true)
                {
                        if (boats_released < number_of_humvees[level_no])
                        {
                            Invoke("Let_Boat_Go", Random.Range(1, 3));
                        }
                    Boats_Inst_Check = false;
                }
                if (Heli_Inst_Check == true)
                {
                        if (helis_released < number_of_helis[level_no])
                        {
                            Invoke("Let_Heli_Go", Random.Range(4, 6));
                        }
                    Heli_Inst_Check = false;
                }


                Debug.Log("true");
            }
		}
	
	}
	
	
		
	
	
	/************************************************************************************************/
	
	/// <summary>
	/// Allows the enemy generate.
	/// </summary>
	void Allow_EnemyGenerate()
	{
		WaitFor_EnemyGenerate=true;
	}
    public void make_humvee()
    {
        /// <summary>
        ///  humvee part
        /// </summary>
        if (humvee_prefab != null)
        {
            // Humvees take start points in rotation from a random index; the index is sent before
            // the object is deactivated, so it is already stored when the humvee's Start runs on
            // release.
            GameObject temp = (GameObject)Instantiate(humvee_prefab, start_pos_script.trasn[humvee_rand_pos].position, Quaternion.identity);
            temp.SendMessage("set_spawn_id", humvee_rand_pos);
            humvee_rand_pos++;
            if (humvee_rand_pos >= max_humvee_start_pos)
            {
                humvee_rand_pos = 0;
            }
            // boats_built must stay below 10, the size of Boats.
            Boats[boats_built] = temp;
            Boats[boats_built].SetActive(false);
            boats_built++;
        }
    }

    public void make_heli()
    {
        if (heli_prefab != null)
        {
            GameObject temp = (GameObject)Instantiate(heli_prefab, heli_start_pos.trasn[ran_heli_start_pos].position, Quaternion.identity);
            // The spawn index also serves as the helicopter's destination index when the
            // destination list is long enough.
            temp.SendMessage("my_spawn_id", ran_heli_start_pos);
            ran_heli_start_pos++;
            if (ran_heli_start_pos >= max_heli_start_pos)
            {
                ran_heli_start_pos = 0;
            }
            Heli[helis_built] = temp;
            Heli[helis_built].SetActive(false);
            helis_built++;
        }
    }
    public void invoke_humvees()
    {
        humvee_rand_pos=Random.Range(0, max_humvee_start_pos);
        if (number_of_humvees[level_no] > 0)
		{
			for(int i=1;i<=number_of_humvees[level_no]; i++ )
			{
				// Builds are staggered 10 seconds apart: a count of 3 schedules them at 10, 20 and
				// 30 seconds.
				Invoke("make_humvee", (i*10));	
			}
		}
    }
    public void invoke_heli()
    {
        for (int i = 1; i <= number_of_helis[level_no]; i++)
        {
            Invoke("make_heli", (i * 12));
        }
    }

    public void Let_Heli_Go()
    {
        // Activation is when the vehicle's own Start runs, so it begins moving only on release;
        // setting the flag back lets the next wave end schedule another.
        Heli[helis_released].SetActive(true);
        helis_released++;
        Heli_Inst_Check = true;
    }

    public void Let_Boat_Go()
    {
        Boats[boats_released].SetActive(true);
        boats_released++;
        Boats_Inst_Check = true;
    }
	
}
