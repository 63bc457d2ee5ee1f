/*
 * Runs the main menu with immediate-mode GUI. OnGUI draws one of several screens chosen by private
 * boolean flags (settings, quit dialog, mission selection, level selection, shield selection,
 * store prompt), and draws the main page only when none of them is set. Buttons flip these flags,
 * and Update lets Escape clear them in a fixed order. Start reads the unlocked-level count from
 * PlayerPrefs and finds the ad and analytics objects by tag. Picking a level writes
 * GameManager.level_no and sets the store component's is_store_selected, which makes OnGUI stop
 * drawing the menu. Sound and music mute states are saved in PlayerPrefs and copied into
 * GameManager1.
 */
using UnityEngine;
using System.Collections;

public class main_menu : MonoBehaviour {

		GameObject ads_obj;

		public GUISkin skin;
		//main page
		public Texture2D bg;
		float rx, ry;//x and y multiplier for resizing screen(will return x and y value received by last time setting resolution)
		/// <summary>
		/// Every Rect in this class is laid out in this 1280x800 space, and OnGUI scales the whole
		/// GUI matrix to the real screen.
		/// </summary>
		float native_width = 1280, native_height = 800;

		public Texture2D title;
		public Rect title_R;

		public GUIStyle play_btn;
		public Rect play_btnR;

		public GUIStyle settings_btn;
		public Rect settings_btnR;


		public GUIStyle rate_us_btn;
		public Rect rate_us_btnR;

		public GUIStyle share_btn;
		public Rect share_btnR;

		public GUIStyle more_games_btn;
		public Rect more_games_btnR;

        public GUIStyle privatePolicy_btn;
        public Rect privatePolicy_btnR;


		public GUIStyle store_btn;
		public Rect store_btnR;

		public GUIStyle close_btn;
		public Rect close_btnR;

		//quit page
		public Texture2D down_bar;
		public Rect down_barR;

		public Texture2D header_bar;
		public Rect header_barR;

		public Texture2D quit_bg;
		public Rect quit_bgR;

		public GUIStyle yes_btn;
		public Rect yes_btnR;


		public GUIStyle no_btn;
		public Rect no_btnR;

		public GUIStyle quit_more_games_btn;
		public Rect quit_more_games_btnR;

		public GUIStyle quit_rate_us_btn;
		public Rect quit_rate_us_btnR;

		/// <summary>
		/// These two arrays are read with the same index, and that index also selects an entry of
		/// links, so their lengths must line up.
		/// </summary>
		public GUIStyle[] hot_games_btn;
		public Rect[] hot_games_btnR;


		//level page
		public Texture2D level_selection_bg;

		public Texture2D level_selection_title;
		public Rect level_selection_titleR;

		public GUIStyle level_btn;
		public GUIStyle level_locked_btn;
		/// <summary>
		/// The level page reads indices 1 through 10, so this array needs at least 11 entries;
		/// index 0 is never read.
		/// </summary>
		public Rect[] level_btnR;

		public GUIStyle back_btn;//also for mission screen
		public Rect back_btnR;

	
		/// <summary>
		/// Button i stands for the block of levels i*10+1 through i*10+10.
		/// </summary>
		public GUIStyle[] mission_selection_btn;
		public Rect[] mission_selection_btnR;

		public GUIStyle missionb_selection_locked_btn;
		public Texture2D mission_selection_bg;

	
		public Texture2D mission_selection_label;
		public Rect mission_selection_labelR;


		//shield page
		public Rect play_btn_onShieldR;

		public GUIStyle[] shield_btn;
		public Rect[] shield_btnR;


		public GUIStyle select_btn;
		public GUIStyle buy_btn;

		/// <summary>
		/// Screen flags. OnGUI tests each one in turn, so more than one screen can be drawn in the
		/// same frame if several are set.
		/// </summary>
		private bool is_level_selection;
		private bool is_quit_dia;
		private bool is_mission_selection;
		private bool is_loading;
		public Texture2D store_propmt_bg;
		public Rect store_prompt_bgR;
	
		private store store_script;
		private bool is_shield_selection;
		private bool is_store_prompt;
		private bool is_setting;
		/// <summary>
		/// Static, so it keeps its value across scene loads and the analytics session starts once
		/// per run.
		/// </summary>
		public static bool isSessionStart;
		private int selected_mission ;

		int levels_unlocked = 0;//player have 1 level unlocked by ddefault

		/// <summary>
		/// Sets the length of shield_count_array, and therefore how many entries of shield_btn and
		/// shield_btnR the shield page reads.
		/// </summary>
		private int max_type_of_shields = 5;
		private int [] shield_count_array;
		/// <summary>
		/// -1 means no shield has been chosen. Awake resets it.
		/// </summary>
		private int shield_selected;
		private GoogleAnalyticsV3 ana_script;
		/// <summary>
		/// Static so code running after the scene load can read it. It stays 0 unless a shield was
		/// selected before Play was pressed.
		/// </summary>
		public static int shield_value = 0;
		//link is the link of game in play store
		private string [] links = {"https://play.google.com/store/apps/details?id=com.ixrorel.combat.arms.gunner",
			"https://play.google.com/store/apps/details?id=com.ixrorel.extreme.counter.strike",
			"https://play.google.com/store/apps/details?id=com.ixrorel.town.war3d",
			
		};
		//settings
		
		public Texture2D settings_bg;
		public Rect settings_bgR;
		bool  isSoundMute;
		bool isMusicMute;
		public GUIStyle sound_btn;
		public Rect soundR;
		public GUIStyle music_btn;
		public Rect music_btnR;
		public Rect settings_backR;

	public Share share_script;


        //selection
        public Texture2D down_texture_level;
        public Rect down_texture_levelR;
       
        public Texture2D header_texture_level;
        public Rect header_texture_levelR;










    void Awake() {
	shield_value = 0;
	shield_selected = -1;
		//for the first time
		get_shield_count_array();


		//for music
		if(PlayerPrefs.GetString("Music") =="yes")
		{
			// A stored "yes" means muted. The button shows its active look when muted and its
			// focused look when not, by copying that state into normal.
			isMusicMute = true;
			music_btn.normal = music_btn.active;
		}
		else
		{
			isMusicMute = false;
			music_btn.normal = music_btn.focused;		
		}
		//for sound
		if(PlayerPrefs.GetString("Sound") =="yes")
		{
			// Same mapping as music: "yes" means muted, shown with the active state.
			isSoundMute = true;
			sound_btn.normal = sound_btn.active;		
		}
		else
		{
			isSoundMute = false;
			sound_btn.normal = sound_btn.focused;		
		}
	}

	void Start () {
		// The store component must sit on this same GameObject, because OnGUI reads it every frame
		// without a null check.
		store_script = this.gameObject.GetComponent<store>();
		//using playerpreferences to store how many levels the player has unlocked
		if(!PlayerPrefs.HasKey ("levels_unlocked"))
		{
			// On first launch 1 is saved, so the first level is always playable.
			PlayerPrefs.SetInt("levels_unlocked",1);
		}
		
		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
		
		//try and find the script to show ads
		if(GameObject.FindGameObjectWithTag("ads_obj") != null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		show_Banner();
		//gogole analytics
		if(GameObject.FindGameObjectWithTag("ana_obj") != null)
		{
			ana_script = GameObject.FindGameObjectWithTag("ana_obj").GetComponent<GoogleAnalyticsV3>();
			DontDestroyOnLoad(GameObject.FindGameObjectWithTag("ana_obj"));
		}
		else
		{
			print ("unable to find the analytics scruipt");
		}
		// Without ads, the bottom-row buttons are pushed flush to the bottom edge. For example, a
		// 120-high button gets y = 800 - 120 = 680.
		if (!purchase_succeeded.should_show_ads)
		{
			//shift the buttons down so that they lign up correctly
			play_btnR.y = native_height - play_btnR.height;
			settings_btnR.y = native_height - settings_btnR.height;
			rate_us_btnR.y = native_height - rate_us_btnR.height;
			share_btnR.y = native_height - share_btnR.height;
			more_games_btnR.y = native_height - more_games_btnR.height;

		}
		show_ads();

        if (ana_script != null)
        {
            // LogScreen is still sent each time the menu starts, but StartSession runs only once
            // thanks to the static flag.
            if (!isSessionStart) // show only once for the whole game
            {
                ana_script.StartSession();
                isSessionStart = true;
            }

            ana_script.LogScreen("MainMenu");
        }
    }
	
		
	void Update () {
		// Escape closes the top layer in this order: settings, then level page, then mission page.
		// Only when none is open does it toggle the quit dialog. Leaving the level page this way
		// returns to the main page, not to the mission page.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(is_setting)
			{
				is_setting = false;
			}
			else
			{
				if(is_level_selection)
				{
										is_level_selection = false;
				}
				else
				{
					if(is_mission_selection)
					{
						is_mission_selection = false;
					}
					else
					{
						is_quit_dia = !is_quit_dia;
						show_ads();
					}
				}
			}
		}
	}
	void OnGUI()
	{
		// The loading label replaces all menu drawing while the next scene loads asynchronously.
		if(is_loading == true )
		{
			GUI.Label(new Rect(Screen.width/2-20,Screen.height/2-20,0,0),"Loading...",skin.customStyles[3]); 
			// The font size is set after the label is drawn, so it applies from the next frame.
			skin.customStyles[3].fontSize = 52;
		}
		else 
		{
			// While the store is selected the menu draws nothing at all.
			if(store_script.is_store_selected)
			{
			}
			else
			{	
				// Example: a 1920x1200 screen gives rx = 1.5 and ry = 1.5, so a native rect at x =
				// 100 lands at 150 pixels.
				rx = Screen.width/native_width;
				ry = Screen.height/native_height;
				GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(rx,ry, 1)); 
				if(!is_level_selection && !is_quit_dia && !is_mission_selection &&  !is_store_prompt && !is_setting)
				{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
                       GUI.DrawTexture(down_barR,down_bar);
                      
						
					GUI.DrawTexture(title_R,title);
					if(GUI.Button(play_btnR,"",play_btn))
					{
						Camera.main.SendMessage ("Click");
						is_mission_selection = true;
						UnityAdsHelper.ShowAd("");
					}

					if(GUI.Button(settings_btnR,"",settings_btn))
					{
						Camera.main.SendMessage ("Click");
						is_setting = true;
					}
					if(GUI.Button(rate_us_btnR,"",rate_us_btn))
					{
						Camera.main.SendMessage ("Click");
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixrorel.Stormfall.Seawars.google");
					}
					if(GUI.Button(privatePolicy_btnR,"",privatePolicy_btn))
					{
						Camera.main.SendMessage ("Click");
						Application.OpenURL("http://www.studio-site.example/privacypolicy.html");
						// Open Privacy Policy URL
					}
					if(GUI.Button(more_games_btnR,"",more_games_btn))
					{
						Camera.main.SendMessage ("Click");
						Application.OpenURL("https://play.google.com/store/search?q=ixrorel&c=apps");
					}
					if(GUI.Button(share_btnR,"",share_btn))
					{
						Camera.main.SendMessage ("Click");
						share_script.CallToShare();
					}
					if(GUI.Button(close_btnR,"",close_btn))
					{
						Camera.main.SendMessage ("Click");
						is_quit_dia = true;
						show_ads();
					}
				}
				if(is_setting)
				{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
					GUI.DrawTexture(settings_bgR,settings_bg);
					// Each press flips the mute state, saves it as "yes" or "no", and pushes it
					// into GameManager1 so other scenes pick it up.
					if(GUI.Button(soundR,"",sound_btn))
					{
						if(!isSoundMute)
						{
							Camera.main.SendMessage ("Click");
							sound_btn.normal = sound_btn.active;
							isSoundMute = true;
							PlayerPrefs.SetString("Sound","yes");
							GameManager1.isSoundMute = true;
						}
						else
						{
							Camera.main.SendMessage ("Click");
							sound_btn.normal = sound_btn.focused;
							isSoundMute = false;	
							PlayerPrefs.SetString("Sound","no");
							GameManager1.isSoundMute = false;
						}
					}
					if(GUI.Button(music_btnR,"",music_btn))
					{
						if(!isMusicMute)
						{
							Camera.main.SendMessage ("Click");
							music_btn.normal = music_btn.active;
							isMusicMute = true;
							PlayerPrefs.SetString("Music","yes");
							GameManager1.isMusicMute = true;
						}
						else
						{
							Camera.main.SendMessage ("Click");
							music_btn.normal = music_btn.focused;
							isMusicMute = false;	
							PlayerPrefs.SetString("Music","no");
							GameManager1.isMusicMute = false;
						}
					}
					
					if(GUI.Button(settings_backR,"",back_btn))
					{
						Camera.main.SendMessage("Click");
						is_setting = false;
					}
				}

				
				if(is_quit_dia == true)
				{
					GUI.DrawTexture(quit_bgR,quit_bg);
					if(GUI.Button(yes_btnR,"",yes_btn))
						{
							Camera.main.SendMessage ("Click");
							Application.Quit();
						}
					if(GUI.Button(no_btnR,"",no_btn))
						{
							Camera.main.SendMessage ("Click");
							is_quit_dia = false;
							
						}
					if(GUI.Button(quit_more_games_btnR,"",quit_more_games_btn))
						{
							Camera.main.SendMessage ("Click");
							Application.OpenURL("https://play.google.com/store/search?q=ixrorel&c=apps");
						}
					if(GUI.Button(quit_rate_us_btnR,"", quit_rate_us_btn))
						{
							Camera.main.SendMessage ("Click");
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixrorel.Stormfall.Seawars.google");
						}
						
					// The loop runs over the Rect array's length, and each index selects a style
					// and a link.
					for(int i=0;i<hot_games_btnR.Length;i++)
						{
							if(GUI.Button(hot_games_btnR[i],"",hot_games_btn[i]))
							{
								Camera.main.SendMessage ("Click");
								Application.OpenURL(links[i]);
							}
						}
				}
				if(is_mission_selection)
				{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),mission_selection_bg);
					GUI.DrawTexture(header_texture_levelR,header_texture_level);
					GUI.DrawTexture(down_texture_levelR,down_texture_level);


					for(int i=0; i<mission_selection_btnR.Length;i++)
					{
						// A mission is open once any level in its block is unlocked. With
						// levels_unlocked = 11, missions 0 and 1 pass (11 > 0, 11 > 10) and
						// mission 2 does not (11 > 20 is false).
						if(levels_unlocked > i*10)
						{
							if(GUI.Button(mission_selection_btnR[i],"",mission_selection_btn[i]))
							{
								Camera.main.SendMessage ("Click");
								selected_mission = i;
								is_mission_selection = false;
								is_level_selection = true;
							}
						
						}
						else
						{
							if(GUI.Button(mission_selection_btnR[i],"",missionb_selection_locked_btn))
							{
								Camera.main.SendMessage ("Click");
							}
						}
					}
					if(GUI.Button(back_btnR,"",back_btn))
					{
						Camera.main.SendMessage ("Click");
						is_mission_selection = false;
						is_level_selection = false;
					}
					
				}
				if(is_level_selection)
				{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),level_selection_bg);
					GUI.DrawTexture(header_texture_levelR,header_texture_level);
					GUI.DrawTexture(down_texture_levelR,down_texture_level);
					// j is the absolute level number. For selected_mission = 1, j runs 11 through
					// 20 while the buttons show 1 through 10, so with levels_unlocked = 11 only
					// the first button is open.
					int j= 1 + selected_mission*10;
					for(int i=1; i<=10;i++)
					{
						if(levels_unlocked >= j)
						{
							if(GUI.Button(level_btnR[i],"",level_btn))
							{
								Camera.main.SendMessage ("Click");
								GameManager.level_no = j;
								// Setting the store flag hides the menu (see the check at the top
								// of the else branch). The menu itself loads no scene here.
								store_script.is_store_selected = true;
					
							}
							GUI.Label(level_btnR[i],i.ToString(),skin.customStyles[2]);
						}
						else
						{
							if(GUI.Button(level_btnR[i],"",level_locked_btn))
							{
								Camera.main.SendMessage ("Click");
							}
						}
						j++;
					}
					if(GUI.Button(back_btnR,"",back_btn))
					{
						Camera.main.SendMessage ("Click");
						is_level_selection = false;
						is_mission_selection = true;
						// Going back from the level page shows an ad and reopens the mission page.
						UnityAdsHelper.ShowAd("");
					}
				}
				
				
				if(is_shield_selection )
				{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);

					for(int i= 0; i<shield_count_array.Length; i++)
					{
						if(GUI.Button(shield_btnR[i],"",shield_btn[i]))
						{
							Camera.main.SendMessage ("Click");
						}
						GUI.Label(shield_btnR[i],shield_count_array[i].ToString(),skin.customStyles[9]);

						// A count of zero or less shows a buy button, otherwise a select button.
						// Both sit 270 units below the shield's rect.
						if(shield_count_array[i] <= 0)
						{
							//show a buy button on it
							if(GUI.Button(new Rect(shield_btnR[i].x,shield_btnR[i].y + 270,250,60),"",buy_btn))
							{
								Camera.main.SendMessage ("Click");
							}
						}
						else
						{
							//show select button on it
							if(GUI.Button(new Rect(shield_btnR[i].x,shield_btnR[i].y + 270,250,60),"",select_btn))
							{
								Camera.main.SendMessage ("Click");
								set_btn_display(i);//shows selected on clikc also sets up global shield selected
							}
						}
					}
					if(GUI.Button(play_btn_onShieldR,"",play_btn))
					{
						Camera.main.SendMessage ("Click");
						is_loading = true;
						show_ads();
						// Shield value is 100 plus 20 per index. For example, shield 2 gives 140.
						// If no shield was picked, the value set in Awake stays.
						if(shield_selected != -1)
						{
							shield_value = 100 + shield_selected *20;
						}
						StartCoroutine(load_level());
					}
				}

				if(is_store_prompt)
				{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
					GUI.DrawTexture(store_prompt_bgR,store_propmt_bg);

					// Yes hands control to the store through is_store_selected. Both answers also
					// set the mission page's flag.
					if(GUI.Button(yes_btnR,"",yes_btn))
					{
						Camera.main.SendMessage ("Click");
						is_store_prompt = false;
						is_mission_selection = true;
						store_script.is_store_selected = true;
					}
					if(GUI.Button(no_btnR,"",no_btn))
					{
						Camera.main.SendMessage ("Click");
						is_store_prompt = false;
						is_mission_selection = true;
					}
				}
			}
		}
	}
	IEnumerator load_level() {

			// Loads the scene named "1". The coroutine only waits for the load to finish.
			AsyncOperation async = Application.LoadLevelAsync ("1");//level scene
			yield return async;
	}

	public void get_shield_count_array()
	{

		// Each saved "shield_i" key is created with 0 if missing, but the in-memory count is set
		// to 1 no matter what is saved, so every shield shows as available.
		shield_count_array = new int[max_type_of_shields];
		for(int i=0 ; i<max_type_of_shields;i++)
		{
			if(!PlayerPrefs.HasKey ("shield_" + i))
			{
				PlayerPrefs.SetInt("shield_" + i ,0);
			}
			shield_count_array[i] = 1;//unlimited shields
		}
	}

	/// <summary>
	/// Highlights the chosen shield with its focused state, shows every other one with its active
	/// state, and records the choice in shield_selected.
	/// </summary>
	public void set_btn_display(int selected_item)
	{
		for(int i =0; i< shield_count_array.Length;i++)
		{
			if(i == selected_item)
			{
				shield_btn[i].normal = shield_btn[i].focused;
				shield_selected = i;
			}
			else
			{
				shield_btn[i].normal = shield_btn[i].active;
			}
		}
	
	}

	public void start_play()
		{
		// The level falls back to the highest unlocked one when none was set, or when the call
		// comes from outside the level page.
		if(GameManager.level_no == 0)
		{
				GameManager.level_no = levels_unlocked;
		}
		if(!is_level_selection)
		{
			GameManager.level_no = levels_unlocked;
		}
		is_loading = true;
		show_ads();
		StartCoroutine(load_level());
	}

	/// <summary>
	/// Does nothing when Start found no object tagged ads_obj. Otherwise it asks that object, by
	/// message name, to show an interstitial.
	/// </summary>
	public void show_ads()
	{
		if(ads_obj != null)
		{
			ads_obj.SendMessage ("ShowInterstitial");
		}
	
	}
	/// <summary>
	/// Same lookup as show_ads, but asks for a banner. Start calls it once.
	/// </summary>
	public void show_Banner()
	{
		if(ads_obj != null)
		{
			ads_obj.SendMessage ("ShowBanner");
		}
		
	}

}
