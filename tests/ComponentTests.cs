/*
 * Drives the kit command and the playable scene through Session commands, then checks the objects
 * it finds by name, tag or component. Each test builds its own Session, runs frames or input, and
 * reads positions, HP, the log or the drawn items. Named and Host come from the static Session
 * import and Host. The object lookups only work while those objects are still alive.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// The components made for other scenes and the ads helpers. Those no scene
/// of the game holds are placed by the example's kit command.
/// </summary>
public class ComponentTests
{
	[Fact]
	public void Tank_mover_drives_with_the_axes()
	{
		Session s = new Session();
		s.Run("kit", "axis Vertical 1", "frames 30");
		Transform tank = Named("tank").transform;
		// Precision 0 makes xUnit round both values to whole numbers, so any z from 19.5 up to
		// just under 20.5 passes.
		Assert.Equal(20, tank.position.z, 0);
		// Releasing Vertical first keeps the turn free of forward motion, so only the yaw changes
		// over these 15 frames.
		s.Run("axis Vertical 0", "axis Horizontal 1", "frames 15");
		Assert.Equal(50, tank.eulerAngles.y, 0);
	}

	[Fact]
	public void Tank_hud_cycles_the_weapon_with_the_scroll_wheel()
	{
		Session s = new Session().Play(1);
		WeaponController weapons = GameObject.FindGameObjectWithTag("weapon_controller").GetComponent<WeaponController>();
		s.Run("scroll -1", "frames 1");
		Assert.Equal(1, weapons.CurrentWeapon);
		Assert.NotNull(GameObject.Find("rocket_launcher"));
		// No frame is run after this scroll, so the weapon index must change during the scroll
		// command itself.
		s.Run("scroll 1");
		Assert.Equal(0, weapons.CurrentWeapon);
	}

	[Fact]
	public void Ai_look_turns_to_the_nearest_target_and_fires_when_facing_it()
	{
		Session s = new Session();
		s.Run("kit");
		Transform turret = Named("turret").transform;
		Object.Instantiate(Named("crate"), new Vector3(-60, 0, 0), Quaternion.identity);
		s.Run("frames 5");
		// Five frames in, no shell clone may exist yet, because the turret fires only once it
		// faces its target.
		Assert.DoesNotContain(Host.Objects(), o => o.name == "shell(Clone)");
		s.Run("frames 30");
		// A dot product above 0.9 with world right means the turret points within about 26 degrees
		// of +x.
		Assert.True(Vector3.Dot(turret.forward, Vector3.right) > 0.9f);
		Assert.Contains("[sound] crash", s.Log());
	}

	[Fact]
	public void Damage_manager_takes_hits_with_a_sound_and_dies_with_its_effect()
	{
		Session s = new Session();
		s.Run("kit");
		DamageManager crate = Named("crate").GetComponent<DamageManager>();
		Assert.True(s.Until(() => crate.HP < 100, 60, 1));
		// One hit takes 25 HP, from 100 to 75; the looser Until check only waits for the first
		// drop.
		Assert.Equal(75, crate.HP);
		Assert.Contains("[sound] crash", s.Log());
		// !crate relies on the stub's overloaded bool, which reports false once the component is
		// destroyed.
		Assert.True(s.Until(() => !crate, 300));
		Assert.Equal(new Vector3(16, 0, 0), Named("debris(Clone)").transform.position);
	}

	[Fact]
	public void Mouse_look_turns_the_view_by_drags_outside_the_buttons()
	{
		Session s = new Session().Play(1);
		Transform view = GameObject.Find("FPSCamera").transform;
		Quaternion before = view.rotation;
		Host.Touch(new Touch { position = new Vector2(1160, 160), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved });
		s.Run("frames 1");
		// The moved touch at 1160,160 must leave the rotation exactly as it was, while the drag
		// commands below do turn it.
		Assert.Equal(before, view.rotation);
		s.Run("drag 50 0", "drag 50 0");
		Assert.True(view.eulerAngles.y > 1 && view.eulerAngles.y < 90);
	}

	[Fact]
	public void Unity_ads_are_initialised_on_start()
	{
		Session s = new Session();
		Assert.Contains("[unity ads] initialized", s.Log());
	}

	[Fact]
	public void Reward_ad_button_shows_while_a_video_is_available_and_plays_it()
	{
		Session s = new Session().Play(1);
		// Pausing and then going home reaches the page where the reward ad button is drawn.
		s.Run("click pause_btn", "frames 1", "click home_btn", "frames 1");
		Assert.Contains(Host.drawn, d => d.text == "Reward Ad");
		s.Run("click rewardAdShow", "frames 1");
		Assert.Contains("HeyzapAds incentivized_result_complete", s.Log());
		// After the video has played, the button is gone, so availability is checked again on each
		// draw.
		Assert.DoesNotContain(Host.drawn, d => d.text == "Reward Ad");
	}
}
