/*
 * Runs the menu scene through Session commands and checks pages, saved settings, links, ads, the
 * quit dialog and the store. Count matches text in the whole log, so each ad or analytics call can
 * be checked for how often it happened. Item finds a drawn element by name to read its layout or
 * look. Several tests restart with changed preferences to check how the menu starts up.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the menu scene.</summary>
public class MenuTests
{
	/// <summary>
	/// Regex.Escape lets the brackets in tags such as "[analytics]" match literally, and Matches
	/// counts every occurrence, even several on one line.
	/// </summary>
	static int Count(Session s, string text) { return Regex.Matches(s.Log(), Regex.Escape(text)).Count; }

	/// <summary>
	/// First throws when nothing of that name was drawn, so a missing element fails the test at
	/// once.
	/// </summary>
	static GuiItem Item(string name) { return Host.drawn.First(d => d.name == name); }

	[Fact]
	public void Main_page_unlocks_level_1_asks_for_the_banner_and_starts_analytics_once()
	{
		Session s = new Session();
		foreach (string name in new[] { "bg", "title", "play_btn", "settings_btn", "rate_us_btn", "share_btn", "more_games_btn", "privatePolicy_btn", "close_btn" })
			Assert.True(s.Drawn(name), name);
		Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.Contains("[google ads] banner shown", s.Log());
		s.Restart();
		// Two starts log only one session start, so analytics is started once rather than on every
		// menu load.
		Assert.Equal(1, Count(s, "[analytics] session start"));
		Assert.Contains("[analytics] screen MainMenu", s.Log());

		s.Restart(() => PlayerPrefs.SetInt("ads_bought", 1));
		Assert.Equal(800 - 36, Item("play_btn").rect.y);
		Assert.Equal(800 - 36, Item("share_btn").rect.y);
		// Three starts show the banner only twice: once on the first start and once on the
		// restart, but not when ads_bought is 1.
		Assert.Equal(2, Count(s, "[google ads] banner shown"));
	}

	[Fact]
	public void Missions_open_by_unlocked_levels_and_list_their_ten_levels()
	{
		Session s = new Session();
		s.Run("click play_btn");
		Assert.Equal(1, Count(s, "[unity ads] ad shown"));
		Assert.Equal(2, Host.drawn.Count(d => d.name == "missionb_selection_locked_btn"));
		s.Run("click missionb_selection_locked_btn", "frames 1");
		Assert.True(s.Drawn("mission_selection_btn[0]"));
		s.Run("click mission_selection_btn[0]", "frames 1");
		Assert.Single(Host.drawn, d => d.name == "level_btn");
		// Only level 1 of the ten is open, so nine locked buttons remain.
		Assert.Equal(9, Host.drawn.Count(d => d.name == "level_locked_btn"));
		s.Run("click back_btn", "frames 1");
		// Leaving the level list shows another ad, which brings the count to 2.
		Assert.Equal(2, Count(s, "[unity ads] ad shown"));
		Assert.True(s.Drawn("mission_selection_btn[0]"));
		s.Run("click back_btn", "frames 1");
		Assert.True(s.Drawn("play_btn"));

		s.Restart(() => PlayerPrefs.SetInt("levels_unlocked", 11));
		s.Run("click play_btn", "click mission_selection_btn[1]", "frames 1");
		Assert.Equal("1", Host.drawn.First(d => d.kind == "label" && d.name == "customStyles[2]").text);
		// With ten levels per mission, level 11 is the first of mission [1], so that mission shows
		// one open level labelled 1.
		Assert.Single(Host.drawn, d => d.name == "level_btn");
	}

	[Fact]
	public void A_chosen_level_opens_the_store_whose_play_loads_that_level()
	{
		Session s = new Session();
		s.Run("click play_btn", "click mission_selection_btn[0]", "click level_btn", "frames 1");
		Assert.True(s.Drawn("store_bg"));
		Assert.False(s.Drawn("level_btn"));
		s.Run("click back_btn", "frames 1");
		Assert.True(s.Drawn("level_btn"));
		s.Run("click level_btn", "frames 1", "click play_btn", "frames 1");
		Assert.Contains(Host.drawn, d => d.text == "Loading...");
		// Leaving the store toward the level shows a second interstitial, and the scene loads on
		// the following frame.
		Assert.Equal(2, Count(s, "[google ads] interstitial shown"));
		s.Run("frames 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, GameManager.level_no);
		Assert.True(s.Drawn("statement_bg"));
	}

	[Fact]
	public void Sound_and_music_settings_toggle_are_saved_and_hold_after_a_restart()
	{
		Session s = new Session();
		s.Run("click settings_btn");
		Assert.Equal("sound_btn.focused", Item("sound_btn").look);
		int clicks = Count(s, "[sound] click");
		s.Run("click sound_btn", "click music_btn", "frames 1");
		// Two button clicks add only one click sound, because one of them mutes sound.
		Assert.Equal(clicks + 1, Count(s, "[sound] click"));
		// "yes" means muted: the Sound and Music keys are saved as "yes" and the menu camera's
		// audio goes mute.
		Assert.Equal("yes", PlayerPrefs.GetString("Sound"));
		Assert.Equal("sound_btn.active", Item("sound_btn").look);
		Assert.Equal("yes", PlayerPrefs.GetString("Music"));
		Assert.True(Camera.main.audio.mute);

		s.Restart();
		// After a restart the saved values carry through to the mute flag, the button looks and
		// the level's GUI audio.
		Assert.True(GameManager1.isSoundMute);
		s.Run("click settings_btn");
		Assert.Equal("sound_btn.active", Item("sound_btn").look);
		Assert.Equal("music_btn.active", Item("music_btn").look);
		s.Run("key Escape");
		s.Play(1);
		Assert.True(GameObject.FindGameObjectWithTag("ingamegui").audio.mute);
		GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", 2f);
		// While sound is muted, taking damage plays nothing on the player's audio.
		Assert.False(GameObject.FindGameObjectWithTag("Player").audio.isPlaying);

		s.Run("click pause_btn", "frames 1", "click home_btn", "frames 1", "click settings_btn", "click sound_btn", "click music_btn", "frames 1");
		Assert.Equal("no", PlayerPrefs.GetString("Sound"));
		Assert.False(Camera.main.audio.mute);
		// Toggling back writes "no", unmutes the camera, and the click is audible again, giving
		// two clicks in all.
		Assert.Equal(clicks + 2, Count(s, "[sound] click"));
	}

	[Fact]
	public void Links_share_and_the_quit_dialog()
	{
		Session s = new Session();
		s.Run("click rate_us_btn", "click more_games_btn", "click privatePolicy_btn", "click share_btn");
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.ixrorel.Stormfall.Seawars.google", s.Log());
		Assert.Contains("[OpenURL] https://play.google.com/store/search?q=ixrorel&c=apps", s.Log());
		Assert.Contains("[OpenURL] http://www.studio-site.example/privacypolicy.html", s.Log());
		Assert.Contains("[share] Fight the war at sea!", s.Log());
		s.Run("click close_btn", "frames 1");
		// Opening the quit dialog shows a second interstitial.
		Assert.Equal(2, Count(s, "[google ads] interstitial shown"));
		Assert.True(s.Drawn("quit_bg"));
		s.Run("click hot_games_btn[2]");
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.ixrorel.town.war3d", s.Log());
		s.Run("click no_btn", "frames 1");
		Assert.False(s.Drawn("quit_bg"));
		s.Run("click close_btn", "frames 1", "click yes_btn");
		// Only yes ends the app; no just closes the dialog.
		Assert.True(Host.quit);
	}

	[Fact]
	public void Escape_closes_the_innermost_page_then_toggles_the_quit_dialog()
	{
		Session s = new Session();
		s.Run("click play_btn", "key Escape", "frames 1");
		Assert.True(s.Drawn("play_btn"));
		s.Run("click play_btn", "click mission_selection_btn[0]", "key Escape", "frames 1");
		Assert.True(s.Drawn("play_btn"));
		s.Run("key Escape", "frames 1");
		Assert.True(s.Drawn("quit_bg"));
		s.Run("key Escape", "frames 1");
		Assert.False(s.Drawn("quit_bg"));
		s.Run("click settings_btn", "key Escape", "frames 1");
		// Escape closes settings as well, not only the play pages.
		Assert.False(s.Drawn("settings_bg"));
	}

	[Fact]
	public void Store_buys_for_coins_refuses_when_short_and_deals_go_to_billing_unpaid()
	{
		Session s = new Session();
		s.Restart(() => PlayerPrefs.SetInt("total_coins", 500));
		s.Run("click play_btn", "click mission_selection_btn[0]", "click level_btn", "frames 1");
		Assert.Equal("500", Host.drawn.First(d => d.name == "customStyles[4]").text);
		s.Run("click buy_btn[0]", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		// Buying one air strike takes 300 coins, from 500 down to 200, and the tray label shows 1.
		Assert.Equal(200, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal("1", Host.drawn.First(d => d.name == "customStyles[6]").text);
		s.Run("click buy_btn[3]", "frames 1");
		Assert.Equal(200, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("shield_1"));
		// buy_btn[3] costs more than the 200 left, so nothing changes and the shortage message is
		// drawn.
		Assert.Contains(Host.drawn, d => d.text == "Not enough coins!");

		s.Run("click deal_btn[0]", "click remove_ads_btn", "frames 1");
		Assert.Contains("[billing] purchase of coins1 did not complete: not paid", s.Log());
		Assert.Equal(200, PlayerPrefs.GetInt("total_coins"));
		// Deals and ad removal only start a billing purchase; nothing is granted until the
		// purchase is reported.
		Assert.Equal(0, PlayerPrefs.GetInt("ads_bought"));

		InAppBilling.report_purchase("coins1");
		s.Run("frames 1");
		// Reporting coins1 adds 1000, from 200 to 1200, and the store label shows the new total on
		// the next frame.
		Assert.Equal(1200, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal("1200", Host.drawn.First(d => d.name == "customStyles[4]").text);
		InAppBilling.report_purchase("remove_ads");
		s.Run("frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("ads_bought"));
		Assert.Contains("[google ads] banner destroyed", s.Log());
		// The remove_ads report saves ads_bought, destroys the banner and hides its button.
		Assert.False(s.Drawn("remove_ads_btn"));
	}
}
