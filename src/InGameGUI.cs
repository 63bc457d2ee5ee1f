/*
 * Draws the in-game HUD, the pause menu and the end-of-level screens with Unity's immediate-mode
 * GUI, and handles the rewards and progress saved in PlayerPrefs. OnGUI picks a screen from Mode:
 * 0 is the playing HUD, 1 is paused, 2 is the end of the level. game_is_ended runs once per
 * instance. It scores the level, saves the rockets left, may grant a milestone reward and may
 * schedule the check that opens the reward-video gift screen. In Mode 2 the gift, congratulation
 * and reward overlays are drawn first, in that order, and each returns early. While the shared
 * store component has is_store_selected set, OnGUI draws nothing.
 */
using UnityEngine;
using System.Collections;

public class InGameGUI : MonoBehaviour {

	/// <summary>
	/// Latch for game_is_ended: once true, later calls do nothing, so scoring and rewards are
	/// applied only once per scene load.
	/// </summary>
	private bool is_game_ended=false;
	/// <summary>
	/// True means the level was won. It picks the won or lost screen in Mode 2, and
	/// calculate_scores credits coins and unlocks a level only when it is true.
	/// </summary>
	private bool game_status=false;
	/// <summary>
	/// Kill counts are copied from GameManager in calculate_scores. player_health is kept between 0
	/// and 100 by health_changes.
	/// </summary>
	private int soldier_killed = 0, infantry_units_killed = 0, heli_destroyed = 0, total_coins = 0, player_health;
	private int level_no;

	/// <summary>
	/// The item counts are set only through set_items_gui_values. A count of zero turns the
	/// matching HUD button into a shortcut that opens the store.
	/// </summary>
	private int failure_rand, total_air_strikes,total_shields,total_medic_packs;

	[HideInInspector]
	public int Mode = 0; //0 = game start, 1 = game pause, 2 = game end
	
	public GameObject rocket_launcher_obj;
	[HideInInspector]
	public int rocket_remaining;
	public int total_level_rockets;
	
	store_item_controller store_controller;
	
	/// <summary>
	/// saved_missiles as read once in Start. refresh_values compares the current stored count
	/// against this baseline.
	/// </summary>
	private int last_saved_missile_count;
	
	/// <summary>
	/// Health above 100 that health_changes moved out of player_health. The shield icon and label
	/// are drawn only while this is above zero.
	/// </summary>
	int shield_value = 0;
	
	store store_script;
	
	[HideInInspector]
	public bool should_show_crosshair;
	
	[HideInInspector]
	public bool red_cross_hair;
	
	/// <summary>
	/// One index picks both the failure help button style and the failure_string text.
	/// failure_store_help must therefore have no more entries than failure_string has (four), or
	/// the label lookup goes out of range.
	/// </summary>
	private int store_random_help_index=0;
	
	private GameObject gui_buttons;
	
	private GameObject ads_obj;

	//variables to give rewards
	private int reward_selected=0;
	/// <summary>
	/// Turns on the milestone reward overlay in Mode 2. reward_selected picks its background from
	/// rewards_bg.
	/// </summary>
	private bool is_show_reward=false;
	[HideInInspector]
	public bool can_fire = false;
	//for analytics
	private bool reward_given = false;
	/// <summary>
	/// OnGUI repeats every frame, so this flag lets the level-clear or level-failed analytics event
	/// be sent only once.
	/// </summary>
	private bool end_logged = false;
	private GoogleAnalyticsV3 ana_script;

	//skin
	public GUISkin skin;

	//pause gui buttons
	public GUIStyle pause_btn;
	public Rect pause_btnR;

	public Texture2D pause_bg;
	public Rect pause_bgR;

	public GUIStyle home_btn;
	public Rect home_btnR;
	
	public GUIStyle restart_btn;
	public Rect restart_btnR;
	
	public GUIStyle resume_btn;
	public Rect resume_btnR;

	public Texture2D pause_text;
	public Rect pause_textR;

	//in game gui
	public Texture2D ingame_tray;
	public Rect ingame_trayR;
	
	public Rect health_labelR;
	public Rect missile_labelR;
	
	public Texture2D crosshair;
	public Texture2D red_crosshair_tex;
	
	public Rect crosshairR;
	
	public GUIStyle air_strike_btn;
	public Rect air_strike_btnR;
	public Rect air_strike_labelR;
	
	
	public Texture2D shield_texture;
	public Rect shield_textureR;
	public Rect shield_labelR;
	
	public GUIStyle medic_pack_btn;
	public Rect medic_pack_btnR;
	public Rect medic_pack_lebelR;
	
	//final wining screen

	public Texture2D game_won_bg;
	public Rect game_won_bgR;
	
	public Texture2D game_lost_bg;
	public Rect game_lost_bgR;
	
	/// <summary>
	/// Needs at least four rects. Each of the first three shows a kill count and its coin value in
	/// two different styles in the same rect. The fourth shows the coin total.
	/// </summary>
	public Rect[] win_label_R;
	
	public GUIStyle next_btn;
	/// <summary>
	/// Index 0 is home, 1 is restart and 2 is next level on the won screen.
	/// </summary>
	public Rect[] final_buttonsR;
	
	private string[] failure_string = {"Losing health too soon?\nGet a med kit and last longer!", "Out of major firepower?\nVisit the armory to get blasting\n at it again!", "Protect yourself from bullets\n with this Kevlar coated armor", "Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"};
	 
	public GUIStyle[] failure_store_help;
	public Rect failure_store_helpR;
		
	public Rect failure_restart_btnR;
	public Rect failure_home_btnR;
	public Rect failure_text_labelR;
	
	//Game end parameters
	public Texture2D game_end_trans_bg;

	//Gift Screen 
	public Texture2D gift_bg;
	public Rect gift_bgR;

	public GUIStyle video_btn;
	public Rect video_btnR;

	public GUIStyle close_btn;
	public Rect close_btnR;

	/// <summary>
	/// is_gift is set by check_is_heyzap_avail. cong_screen is set by the ad listener once the
	/// 25-coin reward is paid.
	/// </summary>
	bool is_gift = false;
	bool cong_screen = false;

	//congradulations screen
	public Texture2D congradulation_bg;
	public Rect congradulation_bgR;
	public GUIStyle back_btn;
	public Rect back_btnR;

	//rewards screen
	public Texture2D transparent_black;

	/// <summary>
	/// reward_selected reaches 5 before it is used here, so this array needs at least six textures.
	/// </summary>
	public Texture2D[] rewards_bg;
	
	public Rect rewards_bgR;

	public GUIStyle ok_btn;
	public Rect ok_btnR;

	public Rect rewards_close_btnR;

	//to go to store to upgrade armor in reward screen
	public GUIStyle go_to_store_btn;
	public Rect go_to_store_btnR;


	/// <summary>
	/// Reference resolution that all the scaled rects are laid out in. OnGUI stretches it to the
	/// real screen, so 1920x1200 gives a scale of 1.5 on both axes.
	/// </summary>
	float native_width  = 1280 ;
	float native_height = 800 ;
	
	/// <summary>
	/// Sets Mode and full health in Awake, before Start and before any health_changes call.
	/// </summary>
	void Awake(){
		Mode = 0;
		player_health = 100;
	}

	void Start () {
	
		
		// Must be on the same GameObject. OnGUI reads store_script without a null check.
		store_script = gameObject.GetComponent<store>();
		level_no = GameManager.level_no;

		total_level_rockets = enemy_spawner.max_rockets;
		
		store_controller = GameObject.FindGameObjectWithTag("air_strike_controller").GetComponent<store_item_controller>();
		
		failure_rand = Random.Range (0, failure_store_help.Length);

		// Baseline for refresh_values, taken before any store purchase in this scene.
		last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
		
		can_fire = false;
		
		store_random_help_index = Random.Range (0, failure_store_help.Length);
		
		gui_buttons = GameObject.FindGameObjectWithTag("gui_buttons");
		
		// Optional. show_ads does nothing if no object has this tag.
		if(GameObject.FindGameObjectWithTag("ads_obj")!=null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}

		if (GameObject.FindGameObjectWithTag ("ana_obj") != null) {
			ana_script = GameObject.FindGameObjectWithTag ("ana_obj").GetComponent<GoogleAnalyticsV3>();
		} else {
			print ("unable to find the analytics scruipt");
		}

		if (ana_script != null) {
			ana_script.LogScreen ("GamePlay started");
		}

		red_cross_hair = false;
		// Placed in raw screen pixels from the screen size at Start, not in the 1280x800 layout.
		crosshairR = new Rect (Screen.width / 2 - 17f, Screen.height / 2 - 15, 50, 50);

		// Starts loading an incentivized ad early, so check_is_heyzap_avail at level end can find
		// one available.
		HZIncentivizedAd.fetch ();

		if (!PlayerPrefs.HasKey("video_watched")) 
		{
			PlayerPrefs.SetInt("video_watched", 0);
		}
	}

	void Update () {
		

	}

	void OnGUI(){
				
		// Returns while the store is open, so the HUD and the crosshair stay hidden until the
		// store clears the flag.
		if(store_script.is_store_selected)
		{
			return;
		}
		
		if(should_show_crosshair)
		{
			if(!red_cross_hair)
			{
				GUI.DrawTexture(crosshairR, crosshair);
			}
			else
			{
				GUI.DrawTexture(crosshairR, red_crosshair_tex);
			}
		}
		
		
		// Every rect below is given in 1280x800 units. This matrix scales x and y separately, so
		// aspect ratios other than 16:10 stretch the GUI.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)) ;

		switch(Mode) {
		case 0:
			// Pausing hides the on-screen control buttons, stops game time and shows an
			// interstitial through UnityAdsHelper.
			if(GUI.Button(pause_btnR, "", pause_btn)) {
				if( gui_buttons != null)
				{
					gui_buttons.SetActive(false);
				}
				
				Time.timeScale = 0.0f;
				
				Mode = 1;
				UnityAdsHelper.ShowAd ("");

				if (ana_script != null) {
					ana_script.LogScreen ("GamePause");
				}
			}
			
			GUI.DrawTexture(ingame_trayR, ingame_tray);
			
			// The skin's customStyles must reach at least index 17. Indices 4, 5, 6, 13, 16 and 17
			// are used on these screens.
			GUI.Label(health_labelR, player_health.ToString(), skin.customStyles[4]);
			GUI.Label(missile_labelR, rocket_remaining.ToString(), skin.customStyles[4]);
			
			if(GUI.Button(air_strike_btnR, "", air_strike_btn)) 
			{
				// With no air strikes left, the button opens the store with the current counts
				// instead of firing.
				if(total_air_strikes>0)
				{
					store_controller.bombard_enemies();
				}
				else
				{
					store_script.set_count_ingame(total_medic_packs, rocket_remaining, total_air_strikes);
					store_script.is_store_selected = true;
				}
			}
			
			GUI.Label(air_strike_labelR, total_air_strikes.ToString(), skin.customStyles[6]);
			
			if(shield_value>0)
			{
				GUI.DrawTexture(shield_textureR, shield_texture);
				GUI.Label(shield_labelR, shield_value.ToString(), skin.customStyles[4]);
			}
			
			if(GUI.Button(medic_pack_btnR, "", medic_pack_btn)) 
			{
				if(total_medic_packs>0)
				{
					store_controller.use_medic_kit();			
				}
				else
				{
					store_script.set_count_ingame(total_medic_packs, rocket_remaining, total_air_strikes);
					store_script.is_store_selected = true;
				}
			}
			
			GUI.Label(medic_pack_lebelR, total_medic_packs.ToString(), skin.customStyles[6]);
			
			break;
		case 1:
			GUI.DrawTexture(pause_bgR, pause_bg);
			
			if(GUI.Button(resume_btnR, "", resume_btn)) {
				// Resume restores normal time and the control buttons that pausing hid.
				Time.timeScale = 1.0f;				
				Mode = 0;
				
				if( gui_buttons != null)
				{
					gui_buttons.SetActive(true);
				}
				
			}
			
			if(GUI.Button(restart_btnR, "", restart_btn)) {
				// Time.timeScale is global and survives a scene load, so it is reset to 1 before
				// reloading. Otherwise the new scene would start frozen.
				Time.timeScale = 1.0f;
				
				show_ads();
				
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(GUI.Button(home_btnR, "", home_btn)) {
				Time.timeScale = 1.0f;
				
				show_ads();
				
				Application.LoadLevel("main_menu");
			}

			break;
		case 2:
			// The gift offer covers every other Mode 2 screen until it is closed or the reward is
			// paid.
			if(is_gift)
			{
				GUI.DrawTexture(new Rect (0f,0f,native_width,native_height), game_end_trans_bg);

				GUI.DrawTexture(gift_bgR, gift_bg);
				GUI.Label(gift_bgR, "To Get 25 free Coins! Watch This Video", skin.customStyles[16]);

				if(GUI.Button(video_btnR, "", video_btn))
				{

					// A new listener is registered on each press. Its reward branches end the gift
					// screen and open the congratulation screen.
					HZIncentivizedAd.AdDisplayListener incentFlashListener = delegate (string adState, string adTag) 
					{
						if (adState.Equals ("show")) 
						{
							Debug.Log ("HeyzapAds show");
						}
						// Both the hide state and the complete state grant the 25 coins. reward_given
						// lets whichever arrives first pay out, and only once per scene load.
						if (adState.Equals ("hide")) 
						{
							Debug.Log (" HeyzapAds hide");
							//give reward now
							if(!reward_given)
							{
								reward_given = true;

								// GetInt with no default gives 0 when the key is missing, so the
								// first reward still stores 25.
								int tot_coins = PlayerPrefs.GetInt("total_coins");
								tot_coins+=25;
								PlayerPrefs.SetInt("total_coins", tot_coins);

								store_script.get_count_of_items();
								is_gift = false;
								cong_screen = true;
							}
						}
						if (adState.Equals ("click")) 
						{
						}
						if (adState.Equals ("failed")) 
						{
						}
						if (adState.Equals ("available")) 
						{
						}
						if (adState.Equals ("fetched_failed")) 
						{
							//do something when fetched ad failed

							Debug.Log ("HeyzapAds fetched_failed");
						}

						if (adState.Equals ("incentivized_result_complete")) 
						{
							//do something when users watch the whole added
							Debug.Log ("HeyzapAds incentivized_result_complete");

							//give reward now
							if(!reward_given)
							{
								reward_given = true;

								int tot_coins = PlayerPrefs.GetInt("total_coins");
								tot_coins+=25;
								PlayerPrefs.SetInt("total_coins", tot_coins);

								store_script.get_count_of_items();
								is_gift = false;
								cong_screen = true;
							}
						}
						if (adState.Equals ("incentivized_result_incomplete")) 
						{
							//do something when users haven't watch the whole ad
						}
					};		
					HZIncentivizedAd.setDisplayListener (incentFlashListener);
					HZIncentivizedAd.show ();

					//Analytics code

					if(ana_script != null)
					{
						ana_script.LogScreen("Reward_Video_Started");
					}
				}

				// Closing only clears is_gift. From the next frame, the reward overlay or the
				// result screen below shows instead.
				if(GUI.Button(close_btnR, "", close_btn))
				{
					is_gift = false;
				}

				return;
			}

			// Shown after the video reward is paid, until the back button is pressed.
			if(cong_screen)
			{
				GUI.DrawTexture(new Rect (0f,0f,native_width,native_height), transparent_black);
				GUI.DrawTexture(congradulation_bgR, congradulation_bg);

				if(GUI.Button(back_btnR, "", back_btn))
				{
					// The video_watched counter goes up only when analytics is present, and its
					// new value is sent as the event value.
					if(ana_script!=null)
					{
						int video_watched = PlayerPrefs.GetInt("video_watched");
						video_watched++;
						PlayerPrefs.SetInt("video_watched", video_watched);
						ana_script.LogEvent(new EventHitBuilder().SetEventCategory("Reward_Video_Status:").SetEventAction("Complete :").SetEventValue(video_watched));
					}
					cong_screen = false;
				}

				GUI.Label(congradulation_bgR, "Congradulations! You have won 25 Coins", skin.customStyles[17]);

				return;
			}

			// The milestone reward overlay. Reward 1 (the 1000 coins) shows a button that opens
			// the store in place of OK.
			if(is_show_reward)
			{
				GUI.DrawTexture(new Rect (0f,0f,native_width,native_height), game_end_trans_bg);
				GUI.DrawTexture(rewards_bgR, rewards_bg[reward_selected]);

				if(reward_selected!=1)
				{
					if(GUI.Button(ok_btnR, "", ok_btn))
					{
						is_show_reward = false;
					}
				}
				else
				{
					if(GUI.Button(go_to_store_btnR, "", go_to_store_btn))
					{
						store_script.is_store_selected = true;
						is_show_reward = false;

					}
				}

				if(GUI.Button(rewards_close_btnR, "", close_btn))
				{
					is_show_reward = false;
				}

				return;
			}

			GUI.DrawTexture(new Rect (0f,0f,native_width,native_height), game_end_trans_bg);
			
			// The per-kill values 10, 15 and 25 must match calculate_scores, so each row's coin
			// value adds up to total_coins.
			if(game_status==true)
			{
				GUI.DrawTexture(game_won_bgR, game_won_bg);
				
				GUI.Label(win_label_R[0], soldier_killed.ToString(), skin.customStyles[4]);
				GUI.Label(win_label_R[0], (soldier_killed*10).ToString(), skin.customStyles[5]);
				
				GUI.Label(win_label_R[1], infantry_units_killed.ToString(), skin.customStyles[4]);
				GUI.Label(win_label_R[1], (infantry_units_killed*15).ToString(), skin.customStyles[5]);
				
				GUI.Label(win_label_R[2], heli_destroyed.ToString(), skin.customStyles[4]);
				GUI.Label(win_label_R[2], (heli_destroyed*25).ToString(), skin.customStyles[5]);
				
				GUI.Label(win_label_R[3], total_coins.ToString(), skin.customStyles[4]);
				
				if(GUI.Button(final_buttonsR[0], "", home_btn)) {
					Time.timeScale = 1.0f;
					
					show_ads();
					
					Application.LoadLevel("main_menu");
				}
				
				if(GUI.Button(final_buttonsR[1], "", restart_btn)) {
					Time.timeScale = 1.0f;
					
					show_ads();
					
					Application.LoadLevel(Application.loadedLevel);
				}
				
				if(GUI.Button(final_buttonsR[2], "", next_btn)) {
					Time.timeScale = 1.0f;
					
					// Next level raises GameManager.level_no and reloads the same scene, which
					// reads the new number in Start.
					level_no = level_no+1;
					GameManager.level_no = level_no;
					Debug.Log(level_no);
					show_ads();
					
					Application.LoadLevel(Application.loadedLevel);
				}

				// total_coins and the kill counts were already stored by calculate_scores, so this
				// branch only logs the result.
				if (ana_script != null && !end_logged) {
					end_logged = true;
					ana_script.LogEvent(new EventHitBuilder().SetEventCategory("Level : " + GameManager.level_no).SetEventAction("LevelClear"));
				}
			}
			else
			{
				GUI.DrawTexture(game_lost_bgR, game_lost_bg);
				
				if(GUI.Button(failure_store_helpR, "", failure_store_help[store_random_help_index]))
				{
					store_script.is_store_selected=true;
				}
				
				GUI.Label(failure_text_labelR, failure_string[store_random_help_index], skin.customStyles[13]);
				
				if(GUI.Button(failure_home_btnR, "", home_btn)) {
					Time.timeScale = 1.0f;
					
					show_ads();
					
					Application.LoadLevel("main_menu");
				}
				
				if(GUI.Button(failure_restart_btnR, "", restart_btn)) {
					Time.timeScale = 1.0f;
					
					show_ads();
					
					Application.LoadLevel(Application.loadedLevel);
				}

				if (ana_script != null && !end_logged) {
					end_logged = true;
					ana_script.LogEvent(new EventHitBuilder().SetEventCategory("Level : " + GameManager.level_no).SetEventAction("GameFailed"));
				}

			}
			
			break;
		}
	}
	
	/// <summary>
	/// The order matters. game_status must be set before calculate_scores, which credits coins only
	/// on a win. Rockets are saved before the rewards below add to saved_missiles.
	/// </summary>
	public void game_is_ended(bool status)
	{
		if(!is_game_ended)
		{
			is_game_ended = true;
			
			game_status = status;
			
			calculate_scores();
			
			check_for_rockets();
			
			Mode = 2;
			
			if( gui_buttons != null)
			{
				gui_buttons.SetActive(false);
			}
			
			if(store_script!=null)
			{
				store_script.make_game_play_false ();
			}
			
			//analytics code
			if(ana_script != null)
			{
				// The action string is two spaces followed by "True" or "False", and the level
				// number is the event value.
				ana_script.LogEvent(new EventHitBuilder().SetEventCategory("StageStatus").SetEventAction("  " +game_status).SetEventValue(level_no));
			}
			
			if(game_status)
			{
				// reward_value is a chain of one-time milestones, each needing the one before. At
				// 0 on level 3 the player gets 1000 coins. At 1 on level 5 the shield is switched
				// on. At 2 on level 7 the shield is switched off and one air strike is added. At 3
				// on level 8 three medic packs are added. Winning level 5 with reward_value still
				// 0 grants nothing and falls to the gift check.
				int reward_value = PlayerPrefs.GetInt("reward_value", 0);

				if((reward_value==0) && (level_no==3) )
				{
					reward_selected = 1;
					reward_value++;
					PlayerPrefs.SetInt("reward_value", reward_value);
					is_show_reward = true;

					int tot_coins = PlayerPrefs.GetInt("total_coins");
					tot_coins+=1000;
					PlayerPrefs.SetInt("total_coins", tot_coins);

					store_script.get_count_of_items();
				}
				else if((reward_value==1) && (level_no==5) )
				{
					reward_selected = 2;
					reward_value++;
					PlayerPrefs.SetInt("reward_value", reward_value);
					is_show_reward = true;

					PlayerPrefs.SetInt("shield_1", 1);
					PlayerPrefs.SetInt("armour_selected", 1);
					
					store_script.get_count_of_items();

				}
				else if((reward_value==2) && (level_no==7) )	
				{
					reward_selected = 3;
					reward_value++;
					PlayerPrefs.SetInt("reward_value", reward_value);
					is_show_reward = true;

					PlayerPrefs.SetInt("shield_1", 0);
					PlayerPrefs.SetInt("armour_selected", 0);

					int air_strikes = PlayerPrefs.GetInt("air_strike_count");
					air_strikes++;
					PlayerPrefs.SetInt("air_strike_count", air_strikes);

					store_script.get_count_of_items();

				}
				else if((reward_value==3) && (level_no==8) )
				{
					reward_selected = 4;
					reward_value++;
					PlayerPrefs.SetInt("reward_value", reward_value);
					is_show_reward = true;

					int medic_pack = PlayerPrefs.GetInt("medic_pack_count");
					medic_pack+=3;
					PlayerPrefs.SetInt("medic_pack_count", medic_pack);

					store_script.get_count_of_items();
				}
				else
				{
					// A win with no milestone checks for a reward video after 0.25 s. The winning
					// branch never shows the gift offer on the same screen as a milestone reward.
					Invoke("check_is_heyzap_avail", 0.25f);
				}

				// A win breaks any run of losses.
				PlayerPrefs.SetInt("consecutive_fail", 0);
			}
			else
			{	
				// Only losses on levels 10 to 15 are counted. Losing level 12 three times in a row
				// stores 1, then 2, then 3, and the third loss grants reward 5 and resets the
				// count. A loss outside this range clears the count.
				if(level_no>=10 && level_no<=15)
				{
					int consecutive_fail = PlayerPrefs.GetInt("consecutive_fail",0);

					consecutive_fail+=1;

					PlayerPrefs.SetInt("consecutive_fail", consecutive_fail);


					if(consecutive_fail>=3)
					{
						reward_selected = 5;
						is_show_reward = true;


						PlayerPrefs.SetInt("consecutive_fail", 0);

						//reset armour
						PlayerPrefs.SetInt("shield_1", 0);
						PlayerPrefs.SetInt("armour_selected", 0);

						// check_for_rockets has already written this level's rockets, so the three
						// missiles are added on top of that value.
						int temp_missiles = PlayerPrefs.GetInt("saved_missiles");

						temp_missiles+=3;
						PlayerPrefs.SetInt("saved_missiles", temp_missiles);

						store_script.get_count_of_items();

						PlayerPrefs.SetInt("consecutive_fail", 0);
					}
					
				}
				else
				{
					PlayerPrefs.SetInt("consecutive_fail", 0);
				}

				// Runs on every loss. When an ad is available, the gift screen is drawn ahead of
				// any reward 5 overlay.
				Invoke("check_is_heyzap_avail", 0.25f);
			}
		}
	}
	
	/// <summary>
	/// Coins are 10 per soldier, 15 per vehicle from GameManager.humvee_destroyed and 25 per
	/// helicopter, so 4, 2 and 1 give 40 + 30 + 25 = 95. On a win they are added to total_coins.
	/// levels_unlocked goes up by one only when the current level is at or beyond it.
	/// </summary>
	public void calculate_scores()
	{
		soldier_killed = GameManager.soldier_killed;
		infantry_units_killed = GameManager.humvee_destroyed;
		heli_destroyed = GameManager.heli_destroyed;
		
		total_coins = (soldier_killed * 10) + (infantry_units_killed * 15) + (heli_destroyed * 25);
		
		if(game_status==true)
		{
			int temp_coins = PlayerPrefs.GetInt("total_coins");
			
			temp_coins+=total_coins;
			PlayerPrefs.SetInt("total_coins", temp_coins);
			
			int levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");

			if(level_no>=levels_unlocked)
			{
				levels_unlocked+=1;
				PlayerPrefs.SetInt("levels_unlocked", levels_unlocked);
			}
		}
	}
	
	/// <summary>
	/// overall_damage can be negative. At -30, health comes to 130, which becomes 100 health and a
	/// shield of 30. At 120 it comes to -20, which is clamped to 0.
	/// </summary>
	public void health_changes(int overall_damage)
	{
		player_health = 100 - overall_damage;
		shield_value = 0;
		if(player_health>100)
		{
			shield_value = player_health - 100;
			player_health = 100;
		}
		if(player_health<0)
		{
			player_health = 0;
		}
	}
	
	/// <summary>
	/// saved_missiles can only stay the same or go down here: it becomes the smaller of the rockets
	/// left and the stored count. With 5 stored, 8 left keeps 5 and 2 left stores 2.
	/// </summary>
	public void check_for_rockets()
    {
		int rockets_remain_initial = PlayerPrefs.GetInt("saved_missiles", 0);
		
		if(rocket_remaining>rockets_remain_initial)
		{
			PlayerPrefs.SetInt("saved_missiles", rockets_remain_initial);
		}
		else
		{
			PlayerPrefs.SetInt("saved_missiles", rocket_remaining);
		}
	}
	
	/// <summary>
	/// Pushed in from outside. These values drive the HUD labels and decide whether the item
	/// buttons use an item or open the store.
	/// </summary>
	public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value)
	{
		total_air_strikes = air_strike_value;
		total_medic_packs = medic_pack_value;
		total_shields = shield_count_value;
	}
	
	/// <summary>
	/// Time is reset to normal speed before reloading, because timeScale carries across scene
	/// loads.
	/// </summary>
	public void start_play()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Recalculates the store item values, then tops up the rocket launcher. When saved_missiles
	/// has grown since Start, only the difference is sent, so a baseline of 3 and a stored 5 sends
	/// 2.
	/// </summary>
	public void refresh_values()
	{
		store_controller.calculate_variable_values();
		
		int current_saved_count = PlayerPrefs.GetInt("saved_missiles", 0);
		
		if(current_saved_count > last_saved_missile_count)
		{
			if(rocket_launcher_obj!=null)
			{
				int rockets_needed = current_saved_count  - last_saved_missile_count;
				print(rockets_needed);
				rocket_launcher_obj.SendMessage("increase_rockets", rockets_needed);
			}
		}
		else
		{
			if(rocket_launcher_obj!=null)
			{
				rocket_launcher_obj.SendMessage("increase_rockets", last_saved_missile_count);
			}
		}
	}
	
	/// <summary>
	/// Coroutine that sets can_fire after 0.3 s of scaled time. It therefore waits longer while
	/// time is slowed, and does not finish while the game is paused.
	/// </summary>
	public IEnumerator permit_to_fire()
	{
		yield return new WaitForSeconds(0.3f);
		
		can_fire = true;
	}
	
	/// <summary>
	/// The interstitial is requested by message name. Nothing happens when no ads object was found
	/// in Start.
	/// </summary>
	public void show_ads()
	{
		if(ads_obj!=null)
		{
			ads_obj.SendMessage("ShowInterstitial");
		}
	}

	/// <summary>
	/// Opens the gift screen only when an incentivized ad is ready at that moment. Otherwise the
	/// level ends without the offer.
	/// </summary>
	public void check_is_heyzap_avail()
	{
		if(HZIncentivizedAd.isAvailable())
		{
			is_gift = true;
		}
	}


}
