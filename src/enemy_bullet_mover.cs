/*
 * Moves an enemy projectile toward an assigned target at 100 units per second and damages the
 * player on contact; any trigger contact removes it, and otherwise it removes itself 5 s after
 * spawning.
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour
{
	[HideInInspector]public Vector3 target;
	public bool is_rocket;
	public float damage = 2.0f;
	
	// Use this for initialization
	void Start()
	{
		if(!is_rocket)
		{
			define_damage();
		}
		Invoke("DestroyBullet", 5);
	}
	
	// Update is called once per frame
	void Update()
	{
		// A zero target means no destination, so the bullet stays where it is until one is
		// assigned.
		if(target != Vector3.zero)
		{
			if (transform.position == target)
			{
				if(is_rocket)
				{
					gameObject.SendMessage("Active");
				}
				Invoke("DestroyBullet", 5);
				target = Vector3.zero;
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, target, 100 * Time.deltaTime);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			other.SendMessage("make_damage", damage);
			if(is_rocket)
			{
				gameObject.SendMessage("Active");
			}
			DestroyBullet();
		}
		else
		{
			DestroyBullet();
		}
	}
	
	public void define_damage()
	{
		int x = GameManager.level_no;
		// Integer division, then clamping: level 1 gives 0, raised to 2; level 7 gives 3; level 10
		// gives 5, capped at 4.
		damage = Mathf.Clamp(x/2, 2, 4);
	}
	
	public void DestroyBullet()
	{
		Destroy(gameObject);
	}
}
