using UnityEngine;

/// <summary>
/// Holds the amount a projectile deals. A class cannot have a member of its own name, so Damage
/// takes its Damage field from here.
/// </summary>
public class DamageBase : MonoBehaviour {
	public int Damage = 20;
}

/// <summary>
/// A player projectile's hit: deals its amount to a vehicle or heli it hits, and on Active shows its
/// effect where it is and removes the projectile.
/// </summary>
public class Damage : DamageBase {

	public GameObject Effect;

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			other.SendMessage("damage", Damage);
		}
		other.SendMessage("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
	}

	public void Active()
	{
		if(Effect != null)
		{
			Instantiate(Effect, transform.position, transform.rotation);
		}
		Destroy(gameObject);
	}
}
