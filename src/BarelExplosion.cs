using UnityEngine;

/// <summary>
/// Starts disabled on a barrel. A bullet enables it, and it then explodes once, killing the soldiers
/// within radius, and removes the barrel.
/// </summary>
public class BarelExplosion : MonoBehaviour {

	public float radius = 15;
	public GameObject Effect;

	// Start runs once, on the first frame the component is enabled.
	void Start()
	{
		if(Effect != null)
		{
			Instantiate(Effect, transform.position, Quaternion.identity);
		}
		foreach(GameObject soldier in GameObject.FindGameObjectsWithTag("enemy_soldier"))
		{
			if(Vector3.Distance(soldier.transform.position, transform.position) <= radius)
			{
				soldier.SendMessage("die_viaBarel");
			}
		}
		Destroy(gameObject);
	}
}
