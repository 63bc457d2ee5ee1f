/*
 * Controls one enemy soldier: Start picks a destination from the tagged dest_positions holder and
 * either sends the soldier walking on the NavMesh, drops it straight down as a paratrooper, or
 * leaves it standing in place. Update runs only while the soldier is alive and the InGameGUI Mode
 * is 0; it checks for arrival every fifth frame and then starts the firing cycle, in which Fire
 * and FireAgain schedule each other through Invoke as bursts and pauses. Several damage entry
 * points lower health_value and share the same death steps, with is_soldier_dead making sure each
 * kill is counted once.
 */
using UnityEngine;

public class enemy_controller : MonoBehaviour {
   
  GameObject player;
  Vector3 player_pos;
  dest_positions dest_script;
  NavMeshAgent agent;
  bool is_running;
  bool is_dead;
  Vector3 target_point;
  int counter;
  bool is_soldier_dead;
  bool FireCheck;
  bool BulletFire;
  bool HiddenEnemy;
  public Animator Anim;
  public GameObject bullet_prefab;
  public Transform bullet_fire_pos;		 
  public GameObject blood_prefab;
  public Transform blood_ins_pos;
  public AudioClip FireSound;
  int Fired;
  int bullet_count;
  int health_value = 100;
  public GameObject air_strike_explosion;
  public bool is_para_trooper;
  public GameObject parashoot;
  [HideInInspector]
  public int my_pos_id = -1;
  public bool should_not_move;
  InGameGUI gui_script;

  // Use this for initialization
  void Start () 
  {
   Fired = 0;
   FireCheck = true;
   BulletFire = false;
   Anim = gameObject.GetComponent<Animator>();	   
   Anim.speed = 0.8f;	   
   player = GameObject.FindGameObjectWithTag("Player");
   player_pos = player.transform.position;
   agent = GetComponent<NavMeshAgent>();
   dest_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
   // An unassigned or out-of-range id falls back to a random destination index.
   if(my_pos_id == -1 || my_pos_id >= dest_script.dest_pos.Length)
    my_pos_id = Random.Range(0, dest_script.dest_pos.Length);
   if(!is_para_trooper && !should_not_move)
   {
    // Random.Range(0, 2) on ints yields 0 or 1, so soldiers sent to the same point spread out by
    // up to one unit on x and z.
    target_point = new Vector3(dest_script.dest_pos[my_pos_id].position.x + Random.Range(0, 2), dest_script.dest_pos[my_pos_id].position.y, dest_script.dest_pos[my_pos_id].position.z + Random.Range(0, 2));
    // Only objects tagged enemy_soldier walk; the others start shooting at once from where they
    // stand.
    if(gameObject.tag == "enemy_soldier")
     agent.SetDestination(target_point);
    else
    {
     Fire();
     Anim.SetBool("Reached",true);
     Anim.SetBool("Fire",true);
    }
    agent.speed = Random.Range(7.0f, 9.0f);
    is_running = true;
   }
   else if(is_para_trooper)
   {
    target_point = dest_script.dest_pos[my_pos_id].position;
    is_running = true;
    // Paratroopers are moved directly in Update, so their agent is switched off.
    agent.enabled = false;
   }
   else if(should_not_move)
   {
    if(FireCheck) 
     Anim.SetBool("Reached",true);
    agent.enabled = false; 
   }

   gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();

   // If the chosen destination object has one of these three names, the soldier sits between
   // bursts instead of lowering its weapon.
   switch(dest_script.dest_pos[my_pos_id].gameObject.name)
   {
    case "0":
     HiddenEnemy = true;
     break;
    case "5":
     HiddenEnemy = true;
     break;
    case "4":
     HiddenEnemy = true;
     break;
   }
  }


 void Update()
 {
  if(is_dead)
   return;
  if(gui_script.Mode != 0)
   return;
  if(is_running && !should_not_move)
  {
   if(is_para_trooper)
   {
    // Descends straight toward the destination point at 10 units per second.
    transform.position = Vector3.MoveTowards(transform.position, target_point, 10 * Time.deltaTime);	
   }
   counter++;
   if(counter >= 5)
   {
    counter = 0;
    float dist = Vector3.Distance(target_point, transform.position);
    // Walkers stop within 4 units; the Fire animation and the BulletFire flag are only set if the
    // agent still had a path.
    if(dist <= 4 && !is_para_trooper)
    {
     is_running = false;
     if(FireCheck) 
      Anim.SetBool("Reached",true);
     if(agent.hasPath)
     {
      agent.ResetPath();
      agent.Stop();
      BulletFire = true;
      Anim.SetBool("Fire",true);
      agent.enabled = false;	
     }
    }
   else if(dist <= 1 && is_para_trooper)
    {
     is_running = false;
     if(FireCheck) 
      Anim.SetBool("Reached",true);
     // Places the landed paratrooper at a fixed height and hides the parachute.
     transform.position = new Vector3(transform.position.x, 0.09f, transform.position.z);
     parashoot.SetActive(false);
    }
   }
  }
  else
  {
   // player_pos is only refreshed inside Fire, so the soldier turns toward the last position
   // cached there.
   transform.LookAt(player_pos);
  }	  

  // BulletFire starts the firing cycle once on arrival; after that, Fire keeps itself going
  // through Invoke.
  if(Anim.GetBool("Reached")&&  BulletFire)
  {
   Fire();   
   BulletFire=false;
  }
 }
   
 public void Fire()
 {
  if(FireCheck)
  {
   player_pos = player.transform.position;
   transform.LookAt(player_pos);
   GameObject go = Instantiate(bullet_prefab, bullet_fire_pos.position,Quaternion.identity) as GameObject;
   audio.Play();
   enemy_bullet_mover bm = go.GetComponent<enemy_bullet_mover>();
   // Most shots aim 12 to 19 units off on x and 6 to 11 units up; bullet_count is kept for the
   // soldier's whole life, so every fifth shot (5th, 10th, ...) goes straight at the player.
   bm.target = new Vector3(player_pos.x + Random.Range(12, 20), player_pos.y + Random.Range(6,12), player_pos.z);
   bullet_count++;
   if(bullet_count%5 == 0)
   {
    bm.target = player_pos;
   }
   // Scheduled before FireCheck can turn false, so the call after a burst's last shot lands in the
   // else branch and starts the pause.
   Invoke("Fire",0.5f);
   Fired++;
   // The threshold is re-rolled every shot as 3 or 4, so a burst is 3 or 4 bullets long: with
   // Fired at 3, a roll of 3 ends it, and otherwise the fourth shot always does.
   if(Fired >= Random.Range(3,5))
   {
    FireCheck = false;
   }
  }
  else
  {
   if(HiddenEnemy)
   {
    player_pos = player.transform.position;
    transform.LookAt(player_pos);
    Anim.SetBool("Sit", true);
   }
   else
   {
    player_pos = player.transform.position;
    transform.LookAt(player_pos);
    Anim.SetBool("Reached",false);
   }   
   // Waits 2.5 to 4.5 s before FireAgain starts the next burst.
   Invoke("FireAgain", Random.Range(2.5f, 4.5f));
  }
 }

 void FireAgain()
 {
  // Returning here ends the Fire/FireAgain loop, and nothing in this class restarts it.
  if(is_dead)
   return;
  if(gui_script.Mode != 0)
   return;
  if(HiddenEnemy)
   Anim.SetBool("Sit", false);
  else
  { 
    Anim.SetBool("Fire",true);
  }
  Fired = 0;
  FireCheck = true;
  Fire();
 }
 
 void OnTriggerEnter(Collider other)
 {
  if(other.CompareTag("Bullet"))
  {
   // Bullets that carry a Damage component subtract its value; bullets without one take a flat 20.
   Damage dmg_script = other.gameObject.GetComponent<Damage>();
   if(dmg_script != null)
   {
    health_value -= dmg_script.Damage;
    // A hit stronger than 80 also sends explode, with this soldier's position, to every other
    // enemy_soldier; each one within 15 units loses 100 health.
    if(dmg_script.Damage > 80)
    {
					GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
					if(enemies.Length > 0)
					{
						foreach(GameObject obj in enemies)
						{
							if(obj != null && obj != gameObject)
								obj.SendMessage("explode", transform.position);
						}
					}
    }
   }
   else
   {
    health_value -= 20;
   }
   Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
   // is_soldier_dead stops a later hit from counting the same kill again.
   if(health_value <= 0 && !is_soldier_dead)
   {
    is_dead = true;
    if(agent.hasPath)
    {
     agent.Stop();
    }


    if(is_para_trooper && is_running)
    {
     parashoot.SetActive(false);
    }
    Anim.SetBool("Death2",true);	
    BoxCollider bc = gameObject.GetComponent<BoxCollider>();
    bc.enabled = false;
    is_soldier_dead = true;
    GameManager.soldier_killed++;
    if(should_not_move)
    {
     // A soldier that does not move passes its death on to the root of its hierarchy through
     // explode, instead of being destroyed on its own after 4 s.
     gameObject.transform.root.gameObject.SendMessage("explode");
    }
    else
    {
     Destroy(gameObject, 4);
    }
    // The bullet that made the kill is sent Active.
    other.gameObject.SendMessage("Active");
   }
  }
 } 
   		
 public void damage()
 {
  if(!is_soldier_dead)
  {
   // Each call costs 20, so a soldier at full health dies on the fifth call.
   health_value -= 20;
   Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
   if(health_value <= 0)
   {
    is_dead = true;
    if(agent.hasPath)
    {
     agent.Stop();
    }
    if(is_para_trooper && is_running)
    {
     parashoot.SetActive(false);
    }
    Anim.SetBool("Death",true);	
    BoxCollider bc = gameObject.GetComponent<BoxCollider>();
    bc.enabled = false;
    is_soldier_dead = true;
    GameManager.soldier_killed++;
    if(should_not_move)
    {
     gameObject.transform.root.gameObject.SendMessage("explode");
    }
    else
    {
     Destroy(gameObject, 4);
    }
   }
  }
 }
   
 public void explode(Vector3 point)
 {
  if(!is_soldier_dead)
  {
   float dist = Vector3.Distance(transform.position, point);
   // Within 15 units the blast takes 100 health, enough to kill a full-health soldier in one hit.
   if(dist <= 15)
   {  
    health_value -= 100;
    Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);  
    if(health_value <= 0)
    {
     is_dead = true;
     if(agent.hasPath)
     {
      agent.Stop();
     }
     if(is_para_trooper && is_running)
     {
      parashoot.SetActive(false);
     }
     Anim.SetBool("Death",true);	
     BoxCollider bc = gameObject.GetComponent<BoxCollider>();
     bc.enabled = false;
     GameManager.soldier_killed++;
    
     is_soldier_dead = true;
     
     if(should_not_move)
     {
      gameObject.transform.root.gameObject.SendMessage("explode");
     }
     else
     {
      Destroy(gameObject, 4);
     }
    
    }
   }
  }
 }
   
	public void die_viaBarel()
	{
		if(!is_soldier_dead)
		{
			// 1000 is far more than the starting 100, so this always kills at once; this path
			// destroys the soldier after 4 s even when should_not_move is set.
			health_value	-=	1000;
			
			Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);  
			if(health_value	<=	0)
			{
				is_dead		=	true;
				if(agent.hasPath)
				{
					agent.Stop();
					BulletFire	=	true;
				}
				if(is_para_trooper && is_running)
				{
					parashoot.SetActive(false);
				}
				Anim.SetBool("Death2",true);	
				BoxCollider bc	=	gameObject.GetComponent<BoxCollider>();
				bc.enabled		=	false;
				is_soldier_dead	=	true;
				GameManager.soldier_killed++;
				Destroy(gameObject, 4);
			}
		}
	}
	
	public void die_with_air_strike()
	{
		if(!is_soldier_dead)
		{
			health_value	-=	1000;
			Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);  
			if(health_value <= 0)
			{
				is_dead		=	true;
				if(agent.hasPath)
				{
					agent.Stop();
					BulletFire	=	true;
				}
				if(is_para_trooper && is_running)
				{
					parashoot.SetActive(false);
				}
				Anim.SetBool("Death2",true);	
				BoxCollider bc	=	gameObject.GetComponent<BoxCollider>();
				bc.enabled = false;
				is_soldier_dead = true;
				GameManager.soldier_killed++;
				if(air_strike_explosion != null)
				{
					// Spawned at the soldier's position only when a prefab is assigned.
					Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
				}
				if(should_not_move)
				{
					gameObject.transform.root.gameObject.SendMessage("explode");
				}
				else
				{
				 Destroy(gameObject, 4);
				}
			}
			
		}
	}
	
 /// <summary>
 /// Only takes effect if called before Start runs, for example in the same frame as Instantiate.
 /// </summary>
 public void my_spawn_id(int id)
 {
  my_pos_id = id;
 }
		   	   	  
	public void start_firing()
	{
		// Only sets Reached while a burst is allowed; setting it does not call Fire by itself.
		if(FireCheck) 
			Anim.SetBool("Reached",true);
	}
}
