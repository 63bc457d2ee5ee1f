/*
 * Sets up a level before play and holds it paused behind a mission briefing. Awake settles the
 * level number, OnEnable freezes time, Start builds the level environment and its preset enemies,
 * and OnGUI draws the briefing until a tap or click calls start_the_game, which unfreezes time,
 * restores the buttons and switches this component off.
 */
using UnityEngine;

public class game_starter : MonoBehaviour 
{




	float native_width = 1280;
	float native_height = 800;
	const float WAIT_TIME = 0.01f;
	bool is_game_started;
	int level_no;
	InGameGUI gui_script;
	bool flag_is_active;

	public bool play_it_is;
	public GUISkin skin;
	string wholeText = "Eliminate AAA units\n"+"Threat Analysis:\n"+"Anti Aircraft Guns"	;
	string typewriterText= string.Empty;
	
	public GameObject[] prefabs_enemy_objs; 
	public GameObject[] env_array;
	public Transform[] env_array_pos ;

	public Texture2D statement_bg;			
	public Rect statement_bgR;

	public Rect state_labelR;
	
	private float waitTimer = 0f;
	
	public Rect typeWrighterR;
	private int currentIndex = 0;
	int counter=0;
	string[] mission_statements;
	public Rect start_briefing_labelR;
	public GUIStyle touch_to_start;
	public Rect touch_to_startR;
	public Rect mission_labelR;
	public GameObject gui_btns;
	/************************************************************************************************/
	void Awake()
	{
		if(play_it_is)
		{		
			return;
		}
		level_no=GameManager.level_no;
		if(level_no==0)
		{
			level_no=1;
			GameManager.level_no=level_no;
		}
		// Out-of-range levels fall back to 1, and the corrected value is written back to the
		// shared static so other scripts read the same level.
		if(level_no>=env_array.Length)
		{
			Debug.Log("level number is greater than what we have made");
			level_no=1;
			GameManager.level_no=level_no;
		}
	}

	void OnEnable()
	{

		gui_script=GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		gui_script.Mode=-1;
		if(!is_game_started)
		{
			is_game_started=true;
			// timeScale 0 halts movement and timed calls until start_the_game sets it back to 1.
			Time.timeScale=0;
		}
	}
	/************************************************************************************************/
	
	/// <summary>
	/// Start this instance.
	/// </summary>

	void Start () 
	{
		if(env_array[level_no]!=null)
		{
			GameObject temp=(GameObject)Instantiate(env_array[level_no],env_array_pos[level_no].position, env_array_pos[level_no].rotation );
			array_start_pos temp_script=temp.GetComponent<array_start_pos>();
			int ccount=0;
			// ccount advances only for valid prefab indices, so a bad entry uses no spawn
			// position. Example: elements {0, 7, 1} with three prefabs put prefab 0 at position 0
			// and prefab 1 at position 1.
			foreach(int i in temp_script.level_elements)
			{
				if(i>=0 && i<prefabs_enemy_objs.Length)
				{
					GameObject go= Instantiate(prefabs_enemy_objs[i],temp_script.array_enemy_pos[ccount].position , Quaternion.identity) as GameObject;
					// Only prefab 0 receives a spawn id.
					if(i==0)
					{
						go.SendMessage("my_spawn_id",ccount);
					}
					ccount++;
				}
				else
				{
					Debug.Log("see your input regarding generation of the enemies");
				}
			} 
		}
		gui_script.Mode=-1;

		mission_statements= new string[] 
		{"level zero is selected" , " 1" , " 2" , " 3" , " 4" ," 5" , " 6" , " 7" , " 8" , " 9" , " 10" ,
			" 11" , " 12" , " 13" , " 14" ," 15" , " 16" , " 17" , " 18" , " 19" , " 20" };

		flag_is_active=false;
	}

	void      Update()
	{
		if(!flag_is_active)
		{


			// Runs once, on the first frame, to hide the game buttons during the briefing.
			flag_is_active=true;
			if(gui_btns!=null)
			{
				gui_btns.SetActive(false);
			}
		}
	}



	void OnGUI()
	{
		// The GUI is laid out for 1280 by 800 and scaled to the screen; a 1920 by 1200 screen
		// gives a factor of 1.5 on both axes.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS( new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1) );
		
		/// mission start button

		GUI.DrawTexture(statement_bgR, statement_bg);

		if(level_no<mission_statements.Length)
		{
			GUI.Label(start_briefing_labelR , mission_statements[level_no] , skin.customStyles[1]);
		}
		else
		{
			GUI.Label(start_briefing_labelR , "level statement is not in the listing" , skin.customStyles[1]);
			
		}
		///	Here is the area to deal with the button input
		if( Input.touchCount > 0 ||  Input.GetMouseButtonUp(0) || GUI.Button(touch_to_startR , string.Empty , touch_to_start)  )
		{		
			// With touches present, only a touch in its Ended phase starts the game; otherwise a
			// mouse release or the button does.
			if(Input.touchCount > 0 )
			{
				foreach(Touch touch in Input.touches)
				{
					if( touch.phase== TouchPhase.Ended )
					{	
						start_the_game();
						
					}
				}}
			else
			{
				
				start_the_game();
				
			}
		}	

	}

	private void start_the_game()
	{
		Time.timeScale=1;
		gui_script.Mode=0;
		/// enable buttons again 
		if(gui_btns!=null)
		{
			gui_btns.SetActive(true);
		}
		StartCoroutine(	gui_script.permit_to_fire()   );
		// Disabling this component stops OnGUI and Update, which removes the briefing.
		enabled=false;
	}
}
