/*
 * Tracks hit points and plays a random hit sound on each hit while alive; at zero it spawns the
 * effect under the object named parent, if found, and destroys itself.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {
	public int HP = 100;
	public GameObject parent;
	public AudioClip[] HitSound;
	public GameObject Effect;
	
	// Use this for initialization
	void Start () {
	parent = GameObject.Find("parent");
	}
	
	public void ApplyDamage(int damage)
	{
		// Hits after death are ignored, so Dead runs once.
		if(HP <= 0) 
			return;
		
		if(HitSound.Length > 0) 
			AudioSource.PlayClipAtPoint(HitSound[Random.Range(0,HitSound.Length)],transform.position);
			
			
		HP -= damage;
		if( HP  <= 0) 
			Dead();
	}
	
	private void Dead() 
	{
		if(Effect)
		{
			GameObject clone = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
			if(parent != null)
				clone.transform.parent = parent.transform;
		}

		Destroy(gameObject);
	}
}
