using UnityEngine;

/// <summary>
/// Holds the weapons and fires them. On the player's controller, which is given the touch buttons,
/// it also reads the fire and weapon buttons, keeps the rocket count and tells InGameGUI about the
/// crosshair. An AI turret's controller has no buttons and fires only when told.
/// </summary>
public class WeaponController : MonoBehaviour {

	[System.Serializable]
	public class Weapon
	{
		public GameObject model;		// fired from; shown while selected
		public GameObject projectile;
		public float fire_rate = 0.1f;	// seconds between shots
		public bool is_rocket;
		[HideInInspector]
		public float last_fire = -100;
	}

	public Weapon[] WeaponLists;
	public int CurrentWeapon;

	public GUITexture fire_btn;
	public GUITexture weapon_change_btn;
	public Transform view;				// the camera whose ray aims the shots

	[HideInInspector]
	public bool play_anim;				// set by play_animation while a weapon opens
	[HideInInspector]
	public int rocket_remaining;

	private InGameGUI gui_script;
	private int shown_weapon = -1;

	void Start()
	{
		if(fire_btn == null)
		{
			return;
		}
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		rocket_remaining = enemy_spawner.max_rockets;
		gui_script.rocket_remaining = rocket_remaining;
		gui_script.should_show_crosshair = true;
	}

	void Update()
	{
		if(gui_script == null)
		{
			return;
		}
		// The weapon button or TankHUD's scroll wheel changes CurrentWeapon; only its model shows.
		if(CurrentWeapon != shown_weapon)
		{
			shown_weapon = CurrentWeapon;
			for(int i = 0; i < WeaponLists.Length; i++)
			{
				WeaponLists[i].model.SetActive(i == CurrentWeapon);
			}
		}
		if(gui_script.Mode != 0 || !gui_script.can_fire)
		{
			return;
		}
		foreach(Touch touch in Input.touches)
		{
			if(fire_btn.HitTest(touch.position))
			{
				LaunchWeapon(CurrentWeapon);
			}
			else if(touch.phase == TouchPhase.Began && weapon_change_btn.HitTest(touch.position))
			{
				CurrentWeapon = (CurrentWeapon + 1) % WeaponLists.Length;
			}
		}
		RaycastHit hit;
		gui_script.red_cross_hair = Physics.Raycast(view.position, view.forward, out hit, 1000)
			&& (hit.collider.CompareTag("Enemy") || hit.collider.CompareTag("enemy_soldier"));
		gui_script.rocket_remaining = rocket_remaining;
	}

	public void LaunchWeapon(int index)
	{
		Weapon weapon = WeaponLists[index];
		if(play_anim || Time.time < weapon.last_fire + weapon.fire_rate)
		{
			return;
		}
		if(weapon.is_rocket)
		{
			if(rocket_remaining <= 0)
			{
				return;
			}
			rocket_remaining--;
		}
		weapon.last_fire = Time.time;

		// Aimed at what the view's ray hits, else at a far point ahead of the weapon.
		Transform from = weapon.model.transform;
		Vector3 target = from.position + from.forward * 1000;
		RaycastHit hit;
		if(view != null && Physics.Raycast(view.position, view.forward, out hit, 1000))
		{
			target = hit.point;
		}
		GameObject shot = Instantiate(weapon.projectile, from.position, Quaternion.LookRotation(target - from.position)) as GameObject;
		player_bullet_mover mover = shot.GetComponent<player_bullet_mover>();
		if(mover != null)
		{
			mover.target = target;
		}
	}

	public void increase_rockets(int count)
	{
		rocket_remaining += count;
		if(gui_script != null)
		{
			gui_script.rocket_remaining = rocket_remaining;
		}
	}
}
