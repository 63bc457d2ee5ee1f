/*
 * Tracks the player's accumulated damage, shows it as a fading GUITexture flash and sends it to
 * the in-game GUI, and reports death. Start sets the starting total from the selected armour,
 * spends one of its shields and sets the recovery time from the level. make_damage counts a hit
 * only while can_damage is true. It then starts healed, which reopens can_damage after
 * healed_time, and Cam_Shake. Update fades the flash during that window, and a total of 100 or
 * more sends player_dead once.
 */
using UnityEngine;
using System.Collections;

public class player_damage_controller : MonoBehaviour
{
	private float overall_damage;
	private bool	can_damage;
	private bool	is_player_dead;

	private float	r;
	private float	g;
	private float	b;

	private GameObject gui_obj;
	
	public GameObject Cam;

	private int level_no;

	private float healed_time;

	private IEnumerator healed_routine;

	public GUITexture damage_shower_texture;

	void Start ()
	{
		// An armour_selected of -1 means no armour. After use the value is reset to -1, so the
		// armour applies to this start only.
		int selected_armour = PlayerPrefs.GetInt ("armour_selected");
		
		if (selected_armour != -1) {
			// For example, armour 2 starts the total at -(100 + 2*20) = -140, so 240 damage is
			// needed to reach 100.
			overall_damage = -(100 + selected_armour * 20);
			
			int shield = PlayerPrefs.GetInt ("shield_" + selected_armour.ToString ());
			// One shield of this armour is spent; a count that would drop below zero is stored as
			// 0.
			shield--;
			
			if (shield >= 0) {
				PlayerPrefs.SetInt ("shield_" + selected_armour.ToString (), shield);
			} else {
				PlayerPrefs.SetInt ("shield_" + selected_armour.ToString (), 0);
			}
			
			PlayerPrefs.SetInt ("armour_selected", -1);
		} else {
			overall_damage = 0;
		}
		
		can_damage = true;

		if (damage_shower_texture != null) {
			damage_shower_texture.enabled = false;
		
			// The base colour is kept so that later alpha changes can rebuild the colour from it.
			r = damage_shower_texture.color.r ;
			g = damage_shower_texture.color.g ;
			b = damage_shower_texture.color.b ;
		}

		if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
			gui_obj = GameObject.FindGameObjectWithTag ("ingamegui");
		}

		level_no = GameManager.level_no;

		// Level 4 gives 1.2 - 0.2 = 1.0 seconds. From level 10 on, the clamp holds the time at
		// 0.7, and a negative level is held at 1.2.
		healed_time = 1.2f - level_no * 0.05f;

		healed_time = Mathf.Clamp (healed_time, 0.7f, 1.2f);

		show_damage ();
	}


	void Update ()
	{
		// During the recovery window the flash alpha moves 5% of the way to zero each frame; after
		// death it no longer fades.
		if (!can_damage && (damage_shower_texture != null) && !is_player_dead) {
			damage_shower_texture.color = new Vector4 (r, g, b, Mathf.Lerp (damage_shower_texture.color.a, 0, 0.05f));
		}
	}

	public void make_damage (float current_damage)
	{
		if (!GameManager1.isSoundMute) {
			audio.Play ();
		}

		// A hit of 12 or more ends an earlier hit's recovery window, so it is counted at once, and
		// the flash restarts at full alpha.
		if (current_damage >= 12) {
			StopCoroutine (healed_routine);
			can_damage = true;
			if (damage_shower_texture != null) {
				damage_shower_texture.enabled = false;
				damage_shower_texture.color = new Vector4 (r, g, b, 1);
			}

		}

		// A hit that arrives while can_damage is false only plays the sound.
		if (can_damage && !is_player_dead) {
			
			can_damage = false;
			overall_damage += current_damage;

			// Setting is_player_dead blocks all later hits, so player_dead is sent once.
			if (overall_damage >= 100) {
				is_player_dead = true;
				if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
					GameObject gui = GameObject.FindGameObjectWithTag ("ingamegui");
					
					gui.SendMessage ("player_dead");
				}
			}

			if (damage_shower_texture != null) {
				damage_shower_texture.enabled = true;
			}
			
			show_damage ();
			// The routine is stored so that a heavy hit can stop it.
			healed_routine = healed ();
			StartCoroutine (healed_routine);
			StartCoroutine (Cam_Shake ());
		}
	}

	/// <summary>
	/// Ends the recovery window after healed_time, hides the flash and sets its alpha to 0.7 for
	/// the next hit.
	/// </summary>
	public IEnumerator healed ()
	{
		yield return new WaitForSeconds (healed_time);
		
		can_damage = true;

		if (damage_shower_texture != null) {
			damage_shower_texture.enabled = false;
			damage_shower_texture.color = new Vector4 (r, g, b, 0.7f);
		}
	}

	public void show_damage ()
	{
		if (gui_obj != null) {
			// The total is truncated to int, and it can be negative while armour remains.
			gui_obj.SendMessage ("health_changes", (int)overall_damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void use_medic_kit ()
	{
		// A total below zero is armour left, with health already full; it stays.
		if (overall_damage > 0) {
			overall_damage = 0;
		}
		show_damage ();
	}

	/// <summary>
	/// Moves the camera up, right, left and down over 0.46 seconds in all, for a net offset of
	/// zero; overlapping shakes add together.
	/// </summary>
	IEnumerator Cam_Shake ()
	{
		yield return new WaitForSeconds (0.1f);
		Cam.transform.position += new Vector3 (0, 1, 0);
		yield return new WaitForSeconds (0.11f);
		Cam.transform.position += new Vector3 (1, 0, 0);
		yield return new WaitForSeconds (0.12f);
		Cam.transform.position -= new Vector3 (1, 0, 0);
		yield return new WaitForSeconds (0.13f);
		Cam.transform.position -= new Vector3 (0, 1, 0);
	
	}
}
