/*
 * Plays the level scene through Session commands and checks the briefing, enemy waves, damage,
 * weapons, power-ups, pause, win and loss, along with what is saved to PlayerPrefs. Several tests
 * set preferences through Restart before Play, so a changed value is in place when the scene
 * starts. The two helpers below judge soldiers by their collider and navigation state, and the
 * rocket test builds on them. GameManager's static counters are read straight after each action.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>The jobs of the level scene.</summary>
public class LevelTests
{
	[Fact]
	public void Briefing_places_the_level_and_holds_time_until_a_tap()
	{
		Session s = new Session();
		// The menu path reaches the level, and the store opened by level_btn hands over to its
		// play button, which loads the scene.
		s.Run("click play_btn", "click mission_selection_btn[0]", "click level_btn", "frames 1", "click play_btn", "frames 3");
		Assert.True(s.Drawn("statement_bg"));
		Assert.Equal(" 1", s.Label("customStyles[1]"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("env"));
		Assert.NotNull(Named("para_trooper(Clone)"));
		Assert.NotNull(Named("barel(Clone)"));
		Assert.Equal(new Vector3(0, 0, -5), GameObject.FindGameObjectWithTag("Player").transform.position);
		float time = Time.time;
		s.Run("frames 10");
		// Time.time stays fixed across ten frames, so the briefing holds time still until the tap
		// below.
		Assert.Equal(time, Time.time);
		Assert.False(GameObject.FindGameObjectWithTag("gui_buttons"));
		s.Run("tap 640 400", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, s.Gui.Mode);
		Assert.False(s.Drawn("statement_bg"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("gui_buttons"));

		// Both 0 and 40 set before loading come back as level 1, with the briefing label showing "
		// 1".
		foreach (int level in new[] { 0, 40 })
		{
			GameManager.level_no = level;
			Host.Load(1);
			s.Run("frames 1");
			Assert.Equal(1, GameManager.level_no);
			Assert.Equal(" 1", s.Label("customStyles[1]"));
		}
	}

	[Fact]
	public void Soldiers_come_in_waves_vehicles_and_helis_are_released_and_fire()
	{
		Session s = new Session().Play(3);
		GameObject para = Named("para_trooper(Clone)");
		// At least four soldiers must be tagged, so more than one wave has arrived.
		Assert.True(s.Until(() => s.Tagged("enemy_soldier").Length >= 4, 300));
		Assert.True(s.Until(() => s.Tagged("enemy_soldier").Any(e => e.transform.position.z < 60 && e.transform.position.y < 1), 300));
		Assert.True(s.Until(() => s.Tagged("enemy_bullet").Length > 0, 300));
		// The para trooper counts as landed only when it is below 1 on y and the object named
		// parachute is gone.
		Assert.True(s.Until(() => para.transform.position.y < 1 && !Named("parachute"), 300));
		Assert.True(s.Until(() => Named("Humvee1(Clone)") && Named("Heli1(Clone)"), 900));
		GameObject heli = Named("Heli1(Clone)");
		Assert.True(s.Until(() => Vector3.Distance(heli.transform.position, new Vector3(0, 1, 95)) < 20, 600));
		Assert.True(s.Until(() => s.Tagged("enemy_bullet").Any(b => b.transform.position.z > 80), 600));
		// The humvee's z below 150 shows it has driven in toward the player.
		Assert.True(Named("Humvee1(Clone)").transform.position.z < 150);

		s.Play(10);
		// This is the humvee prefab, given the local name boat; nulling boat_mover's weapon keeps
		// it from firing so that only its motion is checked.
		GameObject boat = Object.Instantiate(GameObject.Find("enemy_spawner").GetComponent<enemy_spawner>().humvee_prefab, new Vector3(0.5f, 0, 100), Quaternion.identity) as GameObject;
		boat.GetComponent<boat_mover>().weapon = null;
		s.Run("frames 90");
		Vector3 stopped = boat.transform.position;
		s.Run("frames 10");
		// Equal positions ten frames apart show the boat has come to a halt rather than passing
		// through.
		Assert.Equal(stopped, boat.transform.position);
	}

	[Fact]
	public void Hits_cost_health_flash_shake_the_camera_and_armour_is_used_up()
	{
		Session s = new Session();
		// An armour_selected of -1 means no armour, so the health label starts at plain 100.
		s.Restart(() => PlayerPrefs.SetInt("armour_selected", -1));
		s.Play(1);
		Transform cam = GameObject.Find("FPSCamera").transform;
		Vector3 still = cam.position;
		Assert.Equal("100", s.Label("customStyles[4]"));
		Assert.True(s.Until(() => s.Label("customStyles[4]") != "100", 1200, 1));
		// The first hit lowers health from 100 to 98, and the damage overlay texture is turned on.
		Assert.Equal("98", s.Label("customStyles[4]"));
		Assert.True(GameObject.Find("damage_shower").GetComponent<GUITexture>().enabled);
		Assert.True(s.Until(() => cam.position != still, 10, 1));
		s.Run("frames 30");
		// Thirty frames later the camera is back at its rest position, so the shake is temporary.
		Assert.Equal(still, cam.position);

		s.Run("click pause_btn", "frames 1", "click home_btn", "frames 1");
		PlayerPrefs.SetInt("shield_1", 1);
		PlayerPrefs.SetInt("armour_selected", 1);
		s.Play(1);
		Assert.True(s.Drawn("shield_texture"));
		// With shield_1 owned and selected, health starts at 120. Starting the level uses the
		// shield up: shield_1 drops to 0 and armour_selected goes back to -1.
		Assert.Equal("120", s.Label("customStyles[4]", 2));
		Assert.Equal(0, PlayerPrefs.GetInt("shield_1"));
		Assert.Equal(-1, PlayerPrefs.GetInt("armour_selected"));
	}

	/// <summary>
	/// A soldier counts as alive while its BoxCollider is enabled.
	/// </summary>
	static int Alive(Session s) { return s.Tagged("enemy_soldier").Count(e => e.GetComponent<BoxCollider>().enabled); }

	/// <summary>
	/// Standing means alive, on the ground (y below 1) and with no NavMeshAgent path, so it is not
	/// walking and a shot aimed at it stays on target.
	/// </summary>
	static bool Standing(GameObject e) { return e.GetComponent<BoxCollider>().enabled && e.transform.position.y < 1 && !e.GetComponent<NavMeshAgent>().hasPath; }

	[Fact]
	public void Barrel_rockets_weapon_switch_bullets_and_crosshair()
	{
		Session s = new Session().Play(3);
		// Changes the machine gun's target angle before firing; the soldiers counted next are
		// those within 10 units of (-0.5, 0, 36).
		Named("machine_gun").GetComponent<play_animation>().target_euler_angle = new Vector3(-10, 0, 0);
		s.Run("frames 200");
		int near = s.Tagged("enemy_soldier").Count(e => (e.transform.position - new Vector3(-0.5f, 0, 36)).magnitude <= 10);
		Assert.True(near > 0);
		s.Run("hold fire_btn 1", "frames 10");
		Assert.False(Named("barel(Clone)"));
		// Destroying the barrel must kill exactly the soldiers counted near that point, no more
		// and no fewer.
		Assert.Equal(near, GameManager.soldier_killed);

		Assert.Equal("3", s.Label("customStyles[4]", 1));
		s.Run("hold weapon_btn 1", "frames 1");
		Assert.True(Named("rocket_launcher"));
		Assert.False(Named("machine_gun"));
		s.Run("hold fire_btn 3");
		// This first hold leaves the rocket count at 3; it drops to 2 only after the aimed shot
		// below.
		Assert.Equal("3", s.Label("customStyles[4]", 1));
		s.Run("frames 30");
		GameObject target = null;
		// Looks for a standing soldier with at least one other standing soldier within 15 units:
		// the Count includes the soldier itself at distance 0, so two soldiers give a count of 2.
		Assert.True(s.Until(() => (target = s.Tagged("enemy_soldier").Where(Standing).FirstOrDefault(e => s.Tagged("enemy_soldier").Count(o => Standing(o) && Vector3.Distance(o.transform.position, e.transform.position) < 15) >= 2)) != null, 600));
		s.Aim(target);
		Assert.True(s.Drawn("red_crosshair_tex"));
		int alive = Alive(s);
		s.Run("hold fire_btn 1", "frames 10");
		Assert.Equal("2", s.Label("customStyles[4]", 1));
		// One rocket must disable at least two colliders, so it hits the cluster found above.
		Assert.True(Alive(s) <= alive - 2);

		s.Run("hold weapon_btn 1", "frames 30");
		Assert.True(Named("machine_gun"));
		Assert.True(s.Until(() => (target = s.Tagged("enemy_soldier").FirstOrDefault(Standing)) != null, 600));
		s.Aim(target);
		Assert.True(s.Drawn("red_crosshair_tex"));
		int killed = GameManager.soldier_killed;
		s.Run("hold fire_btn 60");
		Assert.True(GameManager.soldier_killed > killed);
	}

	[Fact]
	public void Air_strike_kills_every_soldier_or_opens_the_store_when_none_are_left()
	{
		Session s = new Session().Play(1);
		s.Run("frames 150");
		int soldiers = s.Tagged("enemy_soldier").Length;
		s.Run("click air_strike_btn");
		Assert.NotNull(Named("jet(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));
		s.Run("frames 90");
		// Every soldier alive when the jet was called is killed, and the air strike count falls
		// from 1 to 0.
		Assert.Equal(soldiers, GameManager.soldier_killed);
		Assert.Equal("0", s.Label("customStyles[6]"));
		s.Run("click air_strike_btn", "frames 1");
		Assert.True(s.Drawn("store_bg"));
		// With no strikes left, the button opens the store instead and sets the time scale to 0.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Medic_pack_heals_to_full_or_opens_the_store_when_none_are_left()
	{
		Session s = new Session();
		s.Restart(() => PlayerPrefs.SetInt("armour_selected", -1));
		s.Play(8);
		GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 30f);
		s.Run("frames 1");
		// 30 damage takes health from 100 to 70, and the medic pack restores it to 100 and uses
		// the only pack.
		Assert.Equal("70", s.Label("customStyles[4]"));
		s.Run("click medic_pack_btn", "frames 1");
		Assert.Equal("100", s.Label("customStyles[4]"));
		Assert.Equal(0, PlayerPrefs.GetInt("medic_pack_count"));
		s.Run("click medic_pack_btn", "frames 1");
		Assert.True(s.Drawn("store_bg"));

		PlayerPrefs.SetInt("armour_selected", 1);
		PlayerPrefs.SetInt("medic_pack_count", 1);
		s.Play(8);
		GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 30f);
		s.Run("click medic_pack_btn", "frames 1");
		// With armour on, the second label of that style shows 90 after the same 30 damage and the
		// pack.
		Assert.Equal("90", s.Label("customStyles[4]", 2));
	}

	[Fact]
	public void Pause_freezes_and_resume_restart_and_home_work()
	{
		Session s = new Session().Play(1);
		s.Run("click pause_btn", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(s.Drawn("pause_bg"));
		Assert.Contains("[unity ads] ad shown", s.Log());
		s.Run("click resume_btn");
		Assert.Equal(1, Time.timeScale);
		// Counts whole log lines, so a text that only contains this line does not add to the
		// count.
		int shown = s.Log().Split('\n').Count(l => l == "[google ads] interstitial shown");
		s.Run("frames 1", "click pause_btn", "frames 1", "click restart_btn", "frames 1");
		Assert.True(s.Drawn("statement_bg"));
		// Restarting from pause shows exactly one more interstitial and returns to the briefing;
		// the two pauses give the x2 analytics entry.
		Assert.Equal(shown + 1, s.Log().Split('\n').Count(l => l == "[google ads] interstitial shown"));
		Assert.Contains("[analytics] (screen GamePause) x2", s.Log());
		s.Run("tap 640 400", "click pause_btn", "frames 1", "click home_btn", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
		// Going home loads scene 0 and restores the time scale to 1, so the menu does not stay
		// frozen.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Win_shows_kills_and_coins_saves_them_unlocks_the_next_level_and_gives_milestones_once()
	{
		Session s = new Session().Play(1);
		s.FireUntilEnd();
		s.Run("click close_btn", "frames 1");
		Assert.True(s.Drawn("game_won_bg"));
		int kills = GameManager.soldier_killed;
		Assert.Equal(kills.ToString(), s.Label("customStyles[4]"));
		// Coins are ten per kill, for example 12 kills give 120; the same sum is saved as
		// total_coins, and level 2 is unlocked.
		Assert.Equal((kills * 10).ToString(), s.Label("customStyles[5]"));
		Assert.Equal(kills * 10, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
		s.Run("click next_btn", "frames 1");
		// A LevelClear entry with value=0 must never be logged, counted or not.
		Assert.DoesNotContain("LevelClear value=0) x", s.Log());
		Assert.Equal(2, GameManager.level_no);
		Assert.Equal(" 2", s.Label("customStyles[1]"));

		s.Play(3);
		s.FireUntilEnd();
		Assert.True(s.Drawn("rewards_bg[1]"));
		// Three cleared levels bring total_coins to at least 1000, which shows the rewards page.
		Assert.True(PlayerPrefs.GetInt("total_coins") >= 1000);
		s.Run("click go_to_store_btn", "frames 1");
		Assert.True(s.Drawn("store_bg"));
		s.Run("click play_btn", "frames 2", "tap 640 400");
		s.FireUntilEnd();
		Assert.False(s.Drawn("rewards_bg[1]"));
		// After another win the milestone page does not show again, and reward_value 1 records
		// that it has been given.
		Assert.Equal(1, PlayerPrefs.GetInt("reward_value"));
	}

	[Fact]
	public void Loss_at_100_damage_shows_a_store_tip_restart_and_home()
	{
		Session s = new Session();
		s.Restart(() => PlayerPrefs.SetInt("armour_selected", -1));
		s.Play(8);
		// With no armour, Mode 2 marks the loss; this waits up to the given bound, sampling every
		// 30 frames.
		Assert.True(s.Until(() => s.Gui.Mode == 2, 9000, 30));
		s.Run("frames 10", "click close_btn", "frames 1");
		Assert.True(s.Drawn("game_lost_bg"));
		// A loss leaves levels_unlocked unchanged at 8.
		Assert.Equal(8, PlayerPrefs.GetInt("levels_unlocked"));
		// The tip's button name is found by prefix because its suffix varies, and its text must
		// match one of the four topics.
		string tip = Host.drawn.First(d => d.name.StartsWith("failure_store_help")).name;
		Assert.Contains("Losing health|Out of major firepower|Kevlar|airforce".Split('|'), t => s.Label("customStyles[13]").Contains(t));
		s.Run("click " + tip, "frames 1");
		Assert.True(s.Drawn("store_bg"));
		s.Run("click back_btn", "frames 1");
		Assert.True(s.Drawn("game_lost_bg"));
		s.Run("click restart_btn", "frames 1");
		Assert.True(s.Drawn("statement_bg"));
		// Restarting after a loss must not log a GameFailed entry with value=0.
		Assert.DoesNotContain("GameFailed value=0) x", s.Log());
		s.Run("tap 640 400");
		// A single 100 damage ends the game at once, and home then loads scene 0.
		GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 100f);
		s.Run("frames 10", "click close_btn", "frames 1", "click home_btn", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Gift_video_gives_25_coins_once_and_logs_the_count()
	{
		Session s = new Session().Play(1);
		s.FireUntilEnd();
		Assert.Contains(Host.drawn, d => d.text == "To Get 25 free Coins! Watch This Video");
		int coins = PlayerPrefs.GetInt("total_coins");
		s.Run("click video_btn", "frames 1");
		// Watching the video adds exactly 25 to the stored coins and shows the congratulation
		// page.
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("total_coins"));
		Assert.True(s.Drawn("congradulation_bg"));
		s.Run("click back_btn", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("video_watched"));
		Assert.Contains("[analytics] event category=Reward_Video_Status: action=Complete : value=1", s.Log());
		Assert.True(s.Drawn("game_won_bg"));
		// The video is counted once in video_watched, and afterwards no incentivized ad is
		// available.
		Assert.False(HZIncentivizedAd.isAvailable());
	}

	[Fact]
	public void In_game_store_buys_into_the_tray_and_its_play_restarts_the_level()
	{
		Session s = new Session();
		s.Restart(() => { PlayerPrefs.SetInt("air_strike_count", 0); PlayerPrefs.SetInt("total_coins", 1000); });
		s.Play(1);
		s.Run("click air_strike_btn", "frames 1");
		Assert.True(s.Drawn("store_bg"));
		Assert.Equal(0, Time.timeScale);
		s.Run("click buy_btn[0]", "click buy_btn[2]", "click back_btn", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("1", s.Label("customStyles[6]"));
		Assert.Equal("4", s.Label("customStyles[4]", 1));
		// 1000 coins fell to 450, so the two buys cost 550 together; the tray shows one air strike
		// and four rockets.
		Assert.Equal(450, PlayerPrefs.GetInt("total_coins"));
		// The first click uses the bought strike and the second opens the store, whose play button
		// restarts the level into the briefing.
		s.Run("click air_strike_btn", "frames 1", "click air_strike_btn", "frames 1", "click play_btn", "frames 1");
		Assert.True(s.Drawn("statement_bg"));
	}

	[Fact]
	public void Scenery_moves_ships_drop_bombs_effects_go_and_music_plays()
	{
		Session s = new Session().Play(1);
		Vector3 ship = Named("ship").transform.position, hover = Named("hovering_heli").transform.position;
		Quaternion radar = Named("radar").transform.rotation;
		Assert.True(s.Until(() => Named("bomb(Clone)"), 15 * 30));
		// A bomb clone must appear and then be removed, so dropped bombs clean themselves up.
		Assert.True(s.Until(() => !Named("bomb(Clone)"), 5 * 30));
		Assert.NotEqual(ship, Named("ship").transform.position);
		Assert.NotEqual(hover, Named("hovering_heli").transform.position);
		Assert.NotEqual(radar, Named("radar").transform.rotation);
		s.Run("frames 10", "hold fire_btn 1", "frames 15");
		Assert.NotNull(Named("explosion(Clone)"));
		Assert.True(s.Until(() => !Named("explosion(Clone)"), 90));
		// The scene GUI's AudioSource is playing and not muted, so music is on by default.
		Assert.True(s.Gui.audio.isPlaying && !s.Gui.audio.mute);
	}
}
