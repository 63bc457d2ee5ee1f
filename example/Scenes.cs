// The host's part: the game's two scenes, built in code as the inspector and the scene files would
// hold them. Art and sound are blank placeholders named after their fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's menu and level scenes in code for the host. Register gives the host one
/// builder per scene index, and each builder calls Begin to reset the layout counter and the shared
/// skin before creating objects. Add attaches a component and fills its public GUI fields by
/// reflection, taking array lengths from the sizes table and one grid rect per Rect. Small helpers
/// make named objects, trigger boxes, audio sources, point holders and prefabs. BuildLevel wires
/// projectiles, enemies, spawner data, the player and its weapons together, and Kit adds extra
/// objects to whatever scene is loaded.
/// </summary>
public static class Scenes
{
	// The length of each array field the screens index, by field name.
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
	{
		{"hot_games_btn", 3}, {"hot_games_btnR", 3}, {"level_btnR", 11}, {"mission_selection_btn", 3}, {"mission_selection_btnR", 3},
		{"shield_btn", 5}, {"shield_btnR", 5}, {"win_label_R", 4}, {"final_buttonsR", 3}, {"failure_store_help", 4}, {"rewards_bg", 6},
		{"buy_btn", 4}, {"buy_btnR", 4}, {"count_labelR", 4}, {"deal_btn", 4}, {"deal_btnR", 4},
	};

	/// <summary>
	/// Counts rects handed out since Begin; NextRect reads and advances it, so the order of Add
	/// calls decides where each rect lands.
	/// </summary>
	static int cell;
	/// <summary>
	/// Made by Begin and given to every GUISkin field filled while one scene is built.
	/// </summary>
	static GUISkin skin;

	public static void Register()
	{
		// Index 0 is the scene Game.Start loads; the level builder sits at index 1 under the name
		// "1".
		Host.Register("main_menu", 0, BuildMenu);
		Host.Register("1", 1, BuildLevel);
	}

	static GUIStyle Style(string name)
	{
		// Each state gets its own named texture, so a field buy_btn yields buy_btn.normal,
		// buy_btn.active and buy_btn.focused.
		GUIStyle s = new GUIStyle { name = name };
		s.normal.background = new Texture2D { name = name + ".normal" };
		s.active.background = new Texture2D { name = name + ".active" };
		s.focused.background = new Texture2D { name = name + ".focused" };
		return s;
	}

	// Every button and label gets its own 80x40 cell of the 1280x800 layout.
	static Rect NextRect() { int c = cell++; return new Rect(c % 16 * 80, c / 16 * 40, 76, 36); }

	/// <summary>Adds a component and gives each of its GUI fields a named placeholder or a distinct rect.</summary>
	static T Add<T>(GameObject go) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		// DeclaredOnly leaves fields inherited from a base class untouched; only the type's own
		// public instance fields are filled, and fields of other types keep their defaults.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			// A field missing from sizes leaves n at 0, so its array is empty rather than null;
			// rewards_bg gets six entries, level_btnR eleven.
			sizes.TryGetValue(f.Name, out int n);
			if (f.FieldType == typeof(GUISkin)) f.SetValue(c, skin);
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, Style(f.Name));
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D { name = f.Name });
			else if (f.FieldType == typeof(Rect)) f.SetValue(c, NextRect());
			else if (f.FieldType == typeof(GUIStyle[])) f.SetValue(c, Array(n, i => Style(f.Name + "[" + i + "]")));
			else if (f.FieldType == typeof(Texture2D[])) f.SetValue(c, Array(n, i => new Texture2D { name = f.Name + "[" + i + "]" }));
			else if (f.FieldType == typeof(Rect[])) f.SetValue(c, Array(n, i => NextRect()));
		}
		return c;
	}

	static T[] Array<T>(int n, Func<int, T> make)
	{
		T[] a = new T[n];
		// make runs once per index in order, which matters when it has side effects such as
		// NextRect.
		for (int i = 0; i < n; i++) a[i] = make(i);
		return a;
	}

	static GameObject Obj(string name, string tag = null, Vector3 position = default, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		// Parenting happens before localPosition is set, so the position is relative to the parent
		// when one is given and a world position otherwise.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center = default)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.center = center;
		// Every box starts as a trigger; BuildLevel turns the player's box solid afterwards.
		b.isTrigger = true;
		return b;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		// The clip is a blank carrying only a name, which Describe prints for the object.
		a.clip = new AudioClip { name = clip };
		return a;
	}

	static Transform[] Points(GameObject holder, params Vector3[] points)
	{
		// Each point becomes a child named by its index (0, 1, 2 ...) at that point relative to
		// holder.
		return Array(points.Length, i => Obj(i.ToString(), null, points[i], holder).transform);
	}

	static void Begin()
	{
		// Each scene's layout starts again at the top-left cell.
		cell = 0;
		// store reads customStyles 4, 6 and 13 from this skin.
		skin = new GUISkin { customStyles = Array(20, i => Style("customStyles[" + i + "]")) };
	}

	static void BuildMenu()
	{
		Begin();
		GameObject cam = Obj("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		Sound(cam, "menu_music");
		// Add order on the camera fixes the cells: main_menu's rects come first, then store's,
		// then the others in turn.
		main_menu menu = Add<main_menu>(cam);
		Add<store>(cam);
		Add<GameManager1>(cam).click_clip = new AudioClip { name = "click" };
		Add<MenuGUI>(cam).logo = new Texture2D { name = "logo" };

		GameObject ads = Obj("ads", "ads_obj");
		Add<purchase_succeeded>(ads);
		Add<GoogleMobileAdsImplement>(ads);
		Add<UnityAdsExample>(ads);
		Add<CallingHeyzAp>(ads);

		Add<GoogleAnalyticsV3>(Obj("analytics", "ana_obj"));

		Share share = Add<Share>(Obj("share"));
		share.text = "Fight the war at sea!";
		share.link = "https://play.google.com/store/apps/details?id=com.ixrorel.Stormfall.Seawars.google";
		// The menu gets the share component through this field, not by a search.
		menu.share_script = share;
	}

	static GameObject Prefab(GameObject go) { return Host.MakePrefab(go); }

	static GameObject Effect(string name, int seconds)
	{
		GameObject go = Obj(name);
		// destroy_after removes each effect after its seconds: explosion 2, blood 1, the wreck 10,
		// the bomb 5.
		go.AddComponent<destroy_after>().destroy_time = seconds;
		return Prefab(go);
	}

	static GameObject Projectile(string name, string tag, float size)
	{
		GameObject go = Obj(name, tag);
		// The ignore-raycast layer keeps projectiles in flight out of WeaponController's aim rays,
		// which use the default layer mask.
		go.layer = Physics.IgnoreRaycastLayer;
		Box(go, Vector3.one * size);
		// Not yet a prefab: callers add movers and damage first, then call Prefab themselves.
		return go;
	}

	static GameObject Soldier(string name, GameObject bullet, GameObject blood, GameObject explosion, bool para)
	{
		// The enemy_soldier tag is what BarelExplosion searches for and one of the two tags that
		// turn the crosshair red.
		GameObject go = Obj(name, "enemy_soldier");
		// A box 2 high centred at 1 spans from the object's feet to head height.
		Box(go, new Vector3(1.2f, 2, 1.2f), new Vector3(0, 1, 0));
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Animator>();
		// playOnAwake is off, so the rifle makes no sound as a soldier appears.
		Sound(go, "rifle").playOnAwake = false;
		enemy_controller e = go.AddComponent<enemy_controller>();
		e.bullet_prefab = bullet;
		e.bullet_fire_pos = Obj("fire_pos", null, new Vector3(0, 1.5f, 1), go).transform;
		e.blood_prefab = blood;
		e.blood_ins_pos = Obj("blood_pos", null, new Vector3(0, 1.2f, 0), go).transform;
		e.air_strike_explosion = explosion;
		e.is_para_trooper = para;
		// Only paratroopers get a parachute child, 3 above the body.
		if (para) e.parashoot = Obj("parachute", null, new Vector3(0, 3, 0), go);
		return Prefab(go);
	}

	static GameObject Vehicle(string name, Vector3 size, float gun_height, GameObject bullet, GameObject rocket)
	{
		// The Enemy tag is the one Damage checks before sending damage, and it also reddens the
		// crosshair.
		GameObject go = Obj(name, "Enemy");
		// The centre is raised by half the height so the box rests on the ground: Humvee1's 3x2x5
		// box is centred at height 1.
		Box(go, size, new Vector3(0, size.y / 2, 0));
		GameObject gun = Obj("gun", null, new Vector3(0, gun_height, 0), go);
		enemy_weapon_controller w = gun.AddComponent<enemy_weapon_controller>();
		w.fire_rate = 0.5f;
		w.bullet_prefab = bullet;
		// The muzzle sits 1 past the box's front: for the 5-long humvee that is z 3.5 from the
		// gun.
		w.bullet_pos = Obj("muzzle", null, new Vector3(0, 0, size.z / 2 + 1), gun).transform;
		w.min_distance = 100;
		// has_rocket follows whether a rocket prefab was passed: the humvee gets none, the boat
		// and heli get enemy_rocket.
		w.has_rocket = rocket != null;
		w.rocket_prefab = rocket;
		return go;
	}

	static void BuildLevel()
	{
		Begin();
		// level_no is read while the scene is built, so it has to be set before the level loads;
		// it picks the vehicle below.
		int level = GameManager.level_no;
		GameObject starter_obj = Obj("game_starter");
		GameObject gui = Obj("ingamegui", "ingamegui");
		GameObject spawner_obj = Obj("enemy_spawner", "enemy_spawner");

		// effects and projectiles
		GameObject explosion = Effect("explosion", 2);
		GameObject blood = Effect("blood", 1);
		GameObject enemy_bullet = Projectile("enemy_bullet_normal", "enemy_bullet", 0.3f);
		enemy_bullet.AddComponent<enemy_bullet_mover>();
		Prefab(enemy_bullet);
		GameObject enemy_rocket = Projectile("enemy_rocket", "enemy_bullet", 0.5f);
		enemy_rocket.AddComponent<enemy_bullet_mover>().is_rocket = true;
		enemy_rocket.GetComponent<enemy_bullet_mover>().damage = 10;
		Damage enemy_rocket_blast = enemy_rocket.AddComponent<Damage>();
		// This Damage deals 0 on contact and carries the explosion for Active; the rocket's hit
		// strength is the mover's damage of 10.
		enemy_rocket_blast.Damage = 0;
		enemy_rocket_blast.Effect = explosion;
		Prefab(enemy_rocket);
		GameObject bullet = Projectile("player_bullet", "Bullet", 0.3f);
		bullet.AddComponent<player_bullet_mover>();
		// A player bullet deals 20 per hit; a rocket deals 150 and carries the explosion.
		bullet.AddComponent<Damage>().Damage = 20;
		Prefab(bullet);
		GameObject rocket = Projectile("player_rocket", "Bullet", 0.5f);
		rocket.AddComponent<player_bullet_mover>();
		Damage blast = rocket.AddComponent<Damage>();
		blast.Damage = 150;
		blast.Effect = explosion;
		Prefab(rocket);

		// enemies
		GameObject soldier = Soldier("enemy_soldier", enemy_bullet, blood, explosion, false);
		GameObject para = Soldier("para_trooper", enemy_bullet, blood, explosion, true);
		GameObject barrel = Obj("barel", "barel");
		Box(barrel, new Vector3(1, 1.2f, 1), new Vector3(0, 0.6f, 0));
		BarelExplosion barrel_blast = barrel.AddComponent<BarelExplosion>();
		// Disabled so Start does not run while the barrel waits; enabling it runs Start once,
		// which kills soldiers within 10 and removes the barrel.
		barrel_blast.enabled = false;
		barrel_blast.radius = 10;
		barrel_blast.Effect = explosion;
		Prefab(barrel);
		GameObject wreck = Effect("destroyed_car", 10);

		GameObject humvee = Vehicle("Humvee1", new Vector3(3, 2, 5), 2.2f, enemy_bullet, null);
		humvee.AddComponent<NavMeshAgent>();
		humvee_controller hc = humvee.AddComponent<humvee_controller>();
		hc.weapon = humvee.transform.Find_("gun");
		hc.destroyed_car = wreck;
		hc.air_strike_explosion = explosion;
		Prefab(humvee);

		GameObject boat = Vehicle("Boat1", new Vector3(4, 2, 8), 2.5f, enemy_bullet, enemy_rocket);
		boat.AddComponent<NavMeshAgent>();
		boat_mover bm = boat.AddComponent<boat_mover>();
		bm.weapon = boat.transform.Find_("gun");
		bm.weapon.AddComponent<boat_enemy_firing>();
		bm.air_strike_explosion = explosion;
		Prefab(boat);

		GameObject heli = Vehicle("Heli1", new Vector3(4, 3, 6), 0, enemy_bullet, enemy_rocket);
		// The heli's box is recentred on its origin, while the other vehicles' boxes rest on the
		// ground.
		heli.GetComponent<BoxCollider>().center = Vector3.zero;
		// The heli's gun gets min_distance 0, against 100 for the ground vehicles.
		heli.transform.Find_("gun").GetComponent<enemy_weapon_controller>().min_distance = 0;
		heli_controller hl = heli.AddComponent<heli_controller>();
		hl.weapon = heli.transform.Find_("gun");
		hl.air_strike_explosion = explosion;
		Prefab(heli);

		// the environment: spawn points, pre-placed paratrooper (a drop from high up) and barrel
		GameObject env = Obj("env_1", "env");
		array_start_pos asp = env.AddComponent<array_start_pos>();
		asp.array_enemy_pos = Points(env, new Vector3(-0.5f, 25, 75), new Vector3(-0.5f, 0, 36), new Vector3(-0.5f, 0, 100), new Vector3(-0.5f, 0, 110));
		asp.level_elements = new[] { 1, 2 };
		Prefab(env);

		// the level's scripts
		GameObject origin = Obj("origin");
		game_starter starter = Add<game_starter>(starter_obj);
		starter.prefabs_enemy_objs = new[] { soldier, para, barrel };
		// Slot 0 is null and slots 1 to 15 all share the same env template.
		starter.env_array = Array(16, i => i == 0 ? null : env);
		starter.env_array_pos = Array(16, i => origin.transform);

		Add<GameManager>(gui);
		InGameGUI igui = Add<InGameGUI>(gui);
		Add<store>(gui);
		Sound(gui, "ingame_music1");
		ingame_music music = gui.AddComponent<ingame_music>();
		// clip1 reuses the clip Sound gave this object's AudioSource.
		music.clip1 = gui.audio.clip;
		music.clip2 = new AudioClip { name = "ingame_music2" };
		// The in-game music source is on gui, so GameManager1 here mutes it while music is muted.
		Add<GameManager1>(gui).click_clip = new AudioClip { name = "click" };

		// Per-level data, index = level: small, so a level is won in a short run.
		enemy_spawner spawner = Add<enemy_spawner>(spawner_obj);
		// Each array is indexed by level 0 to 15: level 3 has 2 waves, 1 humvee and 1 heli; level
		// 4 has 2 waves, no humvee and 1 heli.
		spawner.number_of_waves = new[] { 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };
		spawner.max_number_of_waves = Array(16, i => 7);
		spawner.number_of_humvees = new[] { 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		spawner.number_of_helis = new[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		spawner.enemy_soldier_prefab = soldier;
		spawner.para_trooper_prefab = para;
		// From level 10 the humvee slot holds the boat instead.
		spawner.humvee_prefab = level >= 10 ? boat : humvee;
		spawner.heli_prefab = heli;

		// Each Spots call makes one object carrying the tag, holding its points as children.
		Spots("humvee_spawn_pos", new Vector3(0.5f, 0, 150), new Vector3(0.5f, 0, 160));
		Spots("humvee_end_pos", new Vector3(0.5f, 0, 80), new Vector3(0.5f, 0, 90));
		Spots("heli_spawn_pos", new Vector3(0, 1, 170));
		Spots("heli_dest_pos", new Vector3(0, 1, 95));
		Spots("para_trooper_start", new Vector3(-0.5f, 25, 60));
		GameObject dest = Obj("dest_pos", "dest_pos");
		dest.AddComponent<dest_positions>().dest_pos = Points(dest, new Vector3(-20, 0, 45), new Vector3(-8, 0, 40), new Vector3(8, 0, 42), new Vector3(20, 0, 46));

		GameObject jet = Obj("jet");
		jet.AddComponent<air_strike_movement>();
		Add<store_item_controller>(Obj("air_strike_controller", "air_strike_controller")).jet = Prefab(jet);

		// the touch buttons, in screen pixels from the bottom left
		GameObject buttons = Obj("gui_buttons", "gui_buttons");
		GUITexture fire = Obj("fire_btn", null, default, buttons).AddComponent<GUITexture>();
		// In the 1280x800 layout from the bottom left, fire covers x 1080 to 1240 and y 80 to 240;
		// the weapon pad covers x 1100 to 1220 and y 300 to 420. The hold command finds these pads
		// by their object names.
		fire.pixelInset = new Rect(1080, 80, 160, 160);
		GUITexture change = Obj("weapon_btn", null, default, buttons).AddComponent<GUITexture>();
		change.pixelInset = new Rect(1100, 300, 120, 120);
		starter.gui_btns = buttons;

		// the player, its view and its weapons
		GameObject player = Obj("Player", "Player");
		// The player's box is the only one made solid.
		Box(player, new Vector3(1, 2, 1), new Vector3(0, 1, 0)).isTrigger = false;
		Sound(player, "hit").playOnAwake = false;
		// The camera is a child 1 above the player's feet and carries the MainCamera tag.
		GameObject cam = Obj("FPSCamera", "MainCamera", new Vector3(0, 1, 0), player);
		cam.AddComponent<Camera>();
		MouseLook look = cam.AddComponent<MouseLook>();
		look.fire_btn = fire;
		look.weapon_change_btn = change;
		GameObject flash = Obj("damage_shower");
		GUITexture flash_tex = flash.AddComponent<GUITexture>();
		flash_tex.color = new Color(1, 0, 0, 0.7f);
		player_damage_controller pdc = player.AddComponent<player_damage_controller>();
		pdc.Cam = cam;
		pdc.damage_shower_texture = flash_tex;
		GameObject start = Obj("player_start_pos", null, new Vector3(0, 0, -5));
		// Every one of the 16 mission starts points at the same transform, 5 behind the origin.
		player.AddComponent<player_start>().mission_start_transform = Array(16, i => start.transform);

		// The weapon holder is a child of the camera, offset right, down and forward, so the
		// weapons follow the view.
		GameObject weapons = Obj("weapon_controller", "weapon_controller", new Vector3(0.3f, -0.3f, 1.2f), cam);
		WeaponController wc = weapons.AddComponent<WeaponController>();
		weapons.AddComponent<TankHUD>();
		wc.fire_btn = fire;
		wc.weapon_change_btn = change;
		// WeaponController casts its aim ray from this camera.
		wc.view = cam.transform;
		// The machine gun fires every 0.1 s; the launcher fires every 1 s and spends the rocket
		// count.
		wc.WeaponLists = new[]
		{
			new WeaponController.Weapon { model = Obj("machine_gun", null, default, weapons), projectile = bullet, fire_rate = 0.1f },
			new WeaponController.Weapon { model = Obj("rocket_launcher", null, default, weapons), projectile = rocket, fire_rate = 1, is_rocket = true },
		};
		foreach (WeaponController.Weapon w in wc.WeaponLists)
		{
			play_animation anim = w.model.AddComponent<play_animation>();
			anim.start_angle = new Vector3(30, 0, 0);
		}
		GameObject launcher = wc.WeaponLists[1].model;
		// Only the launcher gets an Animation component, handed to its play_animation.
		launcher.GetComponent<play_animation>().anim = launcher.AddComponent<Animation>();
		// WeaponController's first Update shows only CurrentWeapon's model, 0 by default, so the
		// launcher stays hidden until selected.
		launcher.SetActive(false);
		igui.rocket_launcher_obj = weapons;

		GameObject ads = Obj("ads", "ads_obj");
		Add<purchase_succeeded>(ads);
		Add<GoogleMobileAdsImplement>(ads);

		// scenery
		GameObject bomb = Effect("bomb", 5);
		GameObject ship = Obj("ship", null, new Vector3(100, 0, 300));
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<Ship_Movement>().Bomb = bomb;
		GameObject ship2 = Obj("ship2", null, new Vector3(0, 0, 280));
		ship2.AddComponent<Rigidbody>();
		ship2.AddComponent<Ship2_Movement>().Bomb = bomb;
		GameObject hover = Obj("hovering_heli", null, new Vector3(-40, 20, 200));
		hover.AddComponent<Heli>();
		hover.AddComponent<look_at_player>();
		Obj("radar", null, new Vector3(30, 5, 120)).AddComponent<rotate>();
	}

	/// <summary>The kit no scene of the game holds, placed as another scene's setup would: a tank the
	/// axes drive, a turret that turns to the crate and fires shells at it, and the crate.</summary>
	public static void Kit()
	{
		// Kit calls neither Begin nor a scene load, so it adds to the loaded scene; calling it
		// twice places a second set.
		Obj("tank", null, new Vector3(-10, 0, 0)).AddComponent<TankMover>();
		GameObject shell = Projectile("shell", "Bullet", 0.3f);
		shell.AddComponent<player_bullet_mover>();
		shell.AddComponent<Damage>().Damage = 25;
		GameObject turret = Obj("turret", null, new Vector3(10, 0, 0));
		// The turret's controller has no fire_btn, so its Start returns early, gui_script stays
		// null and Update does nothing; it fires only through LaunchWeapon.
		turret.AddComponent<WeaponController>().WeaponLists = new[] { new WeaponController.Weapon { model = Obj("barrel", null, new Vector3(0, 0.5f, 1), turret), projectile = Prefab(shell), fire_rate = 0.5f } };
		// TargetTag names the tag the crate below carries.
		turret.AddComponent<AILook>().TargetTag = new[] { "crate" };
		GameObject crate = Obj("crate", "crate", new Vector3(16, 0, 0));
		Box(crate, Vector3.one, new Vector3(0, 0.5f, 0));
		// The crate is not tagged Enemy, so a shell's Damage sends it only ApplyDamage, 25 per
		// hit.
		DamageManager manager = crate.AddComponent<DamageManager>();
		manager.HitSound = new[] { new AudioClip { name = "crash" } };
		manager.Effect = Prefab(Obj("debris"));
	}

	static void Spots(string tag, params Vector3[] points)
	{
		GameObject go = Obj(tag, tag);
		go.AddComponent<class_of_trans>().trasn = Points(go, points);
	}

	/// <summary>
	/// Searches direct children only, by exact name, and returns null when none match.
	/// </summary>
	static GameObject Find_(this Transform t, string name)
	{
		foreach (Transform child in t) if (child.gameObject.name == name) return child.gameObject;
		return null;
	}
}
