/*
 * Checks game rules by driving a Session: each test sets saved prefs, plays a level through the
 * menus, ends it or deals damage, then asserts on PlayerPrefs, drawn elements or label text. The
 * GameManager kill counters are static and shared between tests, so End overwrites all three
 * before each ending.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: unlocks and rewards, scores, rockets, damage, waves.</summary>
public class RuleTests
{
	static InGameGUI Gui { get { return GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>(); } }

	/// <summary>Ends the level as GameManager does, with the given kills.</summary>
	static void End(Session s, bool won, int soldiers = 0, int humvees = 0, int helis = 0)
	{
		// Set before the message so the end handler reads these counts; the ten frames let the
		// result be saved and drawn.
		GameManager.soldier_killed = soldiers;
		GameManager.humvee_destroyed = humvees;
		GameManager.heli_destroyed = helis;
		Gui.SendMessage("game_is_ended", won);
		s.Run("frames 10");
	}

	[Fact]
	public void Scores_are_10_15_and_25_a_kill_and_saved_only_on_a_win_that_unlocks_only_from_the_highest_level()
	{
		Session s = new Session();
		s.Restart(() => PlayerPrefs.SetInt("levels_unlocked", 5));
		s.Play(2);
		// 4×10 + 2×15 + 1×25 = 95 coins; level 2 is below the highest unlocked level, 5, so no
		// unlock happens.
		End(s, true, 4, 2, 1);
		Assert.Equal(95, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("levels_unlocked"));
		s.Play(5);
		// A loss adds no coins even with kills.
		End(s, false, 4, 2, 1);
		Assert.Equal(95, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("levels_unlocked"));
		s.Play(5);
		End(s, true);
		Assert.Equal(6, PlayerPrefs.GetInt("levels_unlocked"));
	}

	[Fact]
	public void Milestones_come_in_order_levels_3_5_7_8_once_each()
	{
		Session s = new Session();
		// Medic packs start at zero, so the final 3 come only from rewards.
		s.Restart(() => { PlayerPrefs.SetInt("levels_unlocked", 8); PlayerPrefs.SetInt("medic_pack_count", 0); });
		s.Play(5);
		// Winning level 5 before level 3 gives no reward, since milestones must come in order.
		End(s, true);
		Assert.Equal(0, PlayerPrefs.GetInt("reward_value"));
		foreach (int level in new[] { 3, 5, 7, 8 }) { s.Play(level); End(s, true); }
		Assert.Equal(4, PlayerPrefs.GetInt("reward_value"));
		Assert.Equal(1000, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("shield_1"));
		Assert.Equal(2, PlayerPrefs.GetInt("air_strike_count"));
		Assert.Equal(3, PlayerPrefs.GetInt("medic_pack_count"));
		Assert.True(s.Drawn("rewards_bg[4]"));
	}

	[Fact]
	public void Three_losses_in_a_row_on_levels_10_to_15_give_3_missiles_and_saved_missiles_never_rise()
	{
		Session s = new Session();
		s.Restart(() => { PlayerPrefs.SetInt("levels_unlocked", 15); PlayerPrefs.SetInt("saved_missiles", 2); });
		s.Play(10);
		Assert.Equal(2 + 2 + 1, enemy_spawner.max_rockets);
		End(s, false);
		Assert.Equal(2, PlayerPrefs.GetInt("saved_missiles"));
		// A loss on level 9, outside 10 to 15, resets the losing streak.
		s.Play(9);
		End(s, false);
		Assert.Equal(0, PlayerPrefs.GetInt("consecutive_fail"));
		// With level 15 below, this makes three losses in a row.
		foreach (int level in new[] { 10, 12 }) { s.Play(level); End(s, false); }
		Assert.Equal(2, PlayerPrefs.GetInt("saved_missiles"));
		s.Play(15);
		// A rocket is fired before the third loss, yet saved missiles end at 2 + 3 = 5.
		s.Run("hold weapon_btn 1", "frames 30", "hold fire_btn 1");
		End(s, false);
		Assert.Equal(5, PlayerPrefs.GetInt("saved_missiles"));
		s.Run("click close_btn", "frames 1");
		Assert.True(s.Drawn("rewards_bg[5]"));
	}

	[Fact]
	public void Hits_scale_with_the_level_and_only_hits_of_12_or_more_land_inside_the_grace_window()
	{
		Session s = new Session();
		// An armour value of -1 leaves the player's hits unscaled by armour.
		s.Restart(() => { PlayerPrefs.SetInt("armour_selected", -1); PlayerPrefs.SetInt("levels_unlocked", 7); });
		s.Play(7);
		GameObject shot = Object.Instantiate(GameObject.Find("enemy_spawner").GetComponent<enemy_spawner>().enemy_soldier_prefab.GetComponent<enemy_controller>().bullet_prefab, new Vector3(0, 50, 0), Quaternion.identity) as GameObject;
		s.Run("frames 1");
		Assert.Equal(3, shot.GetComponent<enemy_bullet_mover>().damage);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.SendMessage("make_damage", 3f);
		// The second hit of 3 falls in the grace window and is ignored: 100 − 3 = 97.
		player.SendMessage("make_damage", 3f);
		s.Run("frames 1");
		Assert.Equal("97", s.Label("customStyles[4]"));
		player.SendMessage("make_damage", 12f);
		s.Run("frames 1");
		// A hit of 12 lands even inside the window: 97 − 12 = 85.
		Assert.Equal("85", s.Label("customStyles[4]"));
		s.Run("frames 27");
		player.SendMessage("make_damage", 3f);
		s.Run("frames 1");
		// After 28 frames the window has passed, so 3 lands: 85 − 3 = 82.
		Assert.Equal("82", s.Label("customStyles[4]"));
		s.Run("frames 15");
		player.SendMessage("make_damage", 12f);
		s.Run("frames 15");
		player.SendMessage("make_damage", 3f);
		s.Run("frames 1");
		// The 12 lands (82 − 12 = 70), and the 3 fifteen frames later is ignored.
		Assert.Equal("70", s.Label("customStyles[4]"));
	}

	[Fact]
	public void A_new_wave_waits_until_two_soldiers_are_left_and_vehicles_are_released_between_waves()
	{
		Session s = new Session().Play(4);
		// Level 4 opens with a wave of seven soldiers and no kills.
		Assert.True(s.Until(() => GameManager.soldier_killed == 0 && s.Tagged("enemy_soldier").Length == 7, 300));
		s.Run("frames 150");
		Assert.Equal(7, s.Tagged("enemy_soldier").Length);
		Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
		// The air strike thins the wave below three soldiers, which lets a vehicle and then a new
		// wave come.
		s.Run("click air_strike_btn");
		Assert.True(s.Until(() => GameObject.FindGameObjectWithTag("Enemy") != null, 600));
		Assert.True(s.Until(() => s.Tagged("enemy_soldier").Length > 2, 300));
		Assert.False(GameManager.waves_completed);
	}
}
