using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The components made for other scenes (K1 to K5) and the ads helpers (A1, A2). Those no scene
/// of the example holds are put on objects here, as another scene would hold them.
/// </summary>
public class ComponentTests
{
	static GameObject Projectile(int damage)
	{
		GameObject shot = new GameObject("shell") { tag = "Bullet" };
		shot.AddComponent<BoxCollider>().isTrigger = true;
		shot.AddComponent<Damage>().Damage = damage;
		return Host.MakePrefab(shot);
	}

	[Fact]
	public void K1_tank_mover_drives_with_the_axes()
	{
		new Session();
		GameObject tank = new GameObject("tank");
		tank.AddComponent<TankMover>();
		Game.Run("axis Vertical 1");
		Game.Run("frames 30");
		Assert.Equal(20, tank.transform.position.z, 0);
		Game.Run("axis Vertical 0");
		Game.Run("axis Horizontal 1");
		Game.Run("frames 15");
		Assert.Equal(50, tank.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void K2_tank_hud_cycles_the_weapon_with_the_scroll_wheel()
	{
		Session s = new Session().Play(1);
		WeaponController weapons = GameObject.FindGameObjectWithTag("weapon_controller").GetComponent<WeaponController>();
		s.Run("scroll -1", "frames 1");
		Assert.Equal(1, weapons.CurrentWeapon);
		Assert.NotNull(GameObject.Find("rocket_launcher"));
		s.Run("scroll 1");
		Assert.Equal(0, weapons.CurrentWeapon);
	}

	[Fact]
	public void K3_ai_look_turns_to_the_nearest_target_and_fires_when_facing_it()
	{
		new Session();
		GameObject target = new GameObject("target") { tag = "Enemy" };
		target.transform.position = new Vector3(20, 0, 0);
		new GameObject("far") { tag = "Enemy" }.transform.position = new Vector3(-60, 0, 0);
		GameObject turret = new GameObject("turret");
		GameObject barrel = new GameObject("barrel");
		barrel.transform.parent = turret.transform;
		WeaponController weapon = turret.AddComponent<WeaponController>();
		weapon.WeaponLists = new[] { new WeaponController.Weapon { model = barrel, projectile = Projectile(10), fire_rate = 0.5f } };
		turret.AddComponent<AILook>();
		Game.Run("frames 5");
		Assert.DoesNotContain(Host.Objects(), o => o.name == "shell(Clone)");
		Game.Run("frames 60");
		Assert.True(Vector3.Dot(turret.transform.forward, Vector3.right) > 0.9f);
		Assert.Contains(Host.Objects(), o => o.name == "shell(Clone)");
	}

	[Fact]
	public void K4_damage_manager_takes_hits_with_a_sound_and_dies_with_its_effect()
	{
		Session s = new Session();
		GameObject crate = new GameObject("crate");
		crate.AddComponent<BoxCollider>();
		DamageManager manager = crate.AddComponent<DamageManager>();
		manager.HitSound = new[] { new AudioClip { name = "crash" } };
		manager.Effect = Host.MakePrefab(new GameObject("debris"));
		GameObject shell = Projectile(60);
		Object.Instantiate(shell, Vector3.zero, Quaternion.identity);
		s.Run("frames 1");
		Assert.Equal(40, manager.HP);
		Assert.Contains("[sound] crash", s.Log());
		Object.Instantiate(shell, Vector3.zero, Quaternion.identity);
		s.Run("frames 1");
		Assert.False(crate);
		Assert.NotNull(GameObject.Find("debris(Clone)"));
	}

	[Fact]
	public void K5_mouse_look_turns_the_view_by_drags_outside_the_buttons()
	{
		Session s = new Session().Play(1);
		Transform view = GameObject.Find("FPSCamera").transform;
		Quaternion before = view.rotation;
		Host.Touch(new Touch { position = new Vector2(1160, 160), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved });
		s.Run("frames 1");
		Assert.Equal(before, view.rotation);
		s.Run("drag 50 0", "drag 50 0");
		Assert.True(view.eulerAngles.y > 1 && view.eulerAngles.y < 90);
	}

	[Fact]
	public void A1_unity_ads_are_initialised_on_start()
	{
		Session s = new Session();
		Assert.Contains("[unity ads] initialized", s.Log());
	}

	[Fact]
	public void A2_reward_ad_button_shows_while_a_video_is_available_and_plays_it()
	{
		Session s = new Session().Play(1);
		s.Run("click pause_btn", "frames 1", "click home_btn", "frames 1");
		Assert.Contains(Host.drawn, d => d.text == "Reward Ad");
		s.Run("click rewardAdShow", "frames 1");
		Assert.Contains("HeyzapAds incentivized_result_complete", s.Log());
		Assert.DoesNotContain(Host.drawn, d => d.text == "Reward Ad");
	}
}
