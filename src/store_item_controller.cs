/*
 * Keeps the player's stock of air strikes, medic packs and shields in PlayerPrefs, copies the
 * counts into the InGameGUI, and spends them: an air strike spawns the jet prefab near the player,
 * and a medic pack sends use_medic_kit to the player. Awake writes the default counts before Start
 * loads them, so a first run starts with one air strike, one medic pack and no shields.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour
{
 GameObject player;
 InGameGUI gui_script;
 int air_strike_count;
 bool can_bombar;
 int medic_pack_count;
 int shield_count;
 public GameObject jet;

 void Awake()
 {
  set_player_prefs();
 }
 
 // Use this for initialization
 void Start()
 {
  calculate_variable_values();
  // gui_script is still null while calculate_variable_values runs above, so the GUI is filled in
  // here once it has been found.
  gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
  set_gui_values();
  can_bombar = true;
  // The player is looked up only once; if it is missing now, use_medic_kit does nothing for the
  // life of this object.
  if(GameObject.FindGameObjectWithTag("Player"))
  {
   player = GameObject.FindGameObjectWithTag("Player");
  }
 }
 
 public void set_player_prefs()
 {
  if(!PlayerPrefs.HasKey("air_strike_count"))
  {
   PlayerPrefs.SetInt("air_strike_count", 1);
  }
  if(!PlayerPrefs.HasKey("medic_pack_count"))
  {
   PlayerPrefs.SetInt("medic_pack_count", 1);
  }
  if(!PlayerPrefs.HasKey("shield_count"))
  {
   PlayerPrefs.SetInt("shield_count", 0);
  }
 }
 
 public void calculate_variable_values()
 {
  air_strike_count = PlayerPrefs.GetInt("air_strike_count");
  medic_pack_count = PlayerPrefs.GetInt("medic_pack_count");
  shield_count = PlayerPrefs.GetInt("shield_count");
  
  if(gui_script != null)
  {
   set_gui_values();
  }
 }
 
 public void set_gui_values()
 {
  gui_script.set_items_gui_values(air_strike_count, medic_pack_count, shield_count);
 }

 public void bombard_enemies()
 {
  if(air_strike_count > 0)
  {
   Vector3 player_pos = Vector3.zero;

   // Falls back to the main camera, and to the world origin if neither exists.
   if(GameObject.FindGameObjectWithTag("Player") != null)
    player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
   else if(Camera.main != null)
    player_pos = Camera.main.transform.position;

   // The jet starts 10 units along -x and 2 units below that position.
   GameObject jet_obj = Instantiate(jet, new Vector3(player_pos.x-10, player_pos.y-2, player_pos.z), Quaternion.identity) as GameObject;
   jet_obj.transform.LookAt(player_pos);

   consume_air_strike();
  }
 }
 
 public void consume_air_strike()
 {
  if(air_strike_count > 0)
  {
   air_strike_count -= 1;
   // Saved right away so the lower count is kept across restarts.
   PlayerPrefs.SetInt("air_strike_count", air_strike_count);
  }
  // The GUI is refreshed even when there was no strike left to spend.
  set_gui_values();
 }
 
 public void use_medic_kit()
 {
  if(player != null)
  {
   if(medic_pack_count > 0)
   {
    player.SendMessage("use_medic_kit");
    medic_pack_count -= 1;
    PlayerPrefs.SetInt("medic_pack_count", medic_pack_count);
    set_gui_values();
   }
  }
 }
}
