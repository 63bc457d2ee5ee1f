/*
 * Turns toward a target found by tag, fires a randomly picked weapon slot while roughly facing it,
 * and drops the target three seconds after picking it so that a new nearest one is searched for.
 */
using UnityEngine;

public class AILook : MonoBehaviour { 
	public string[] TargetTag = new string[]{"Enemy"};
	private int indexWeapon;
	private GameObject target;
	private WeaponController weapon;
	
	private float timeAIattack;
	// Use this for initialization
	void Start () {
		weapon = GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(null != target)
		{	Quaternion rotation = Quaternion.LookRotation(target.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime*3);
						
			Vector3 directionToTarget = (target.transform.position - transform.position).normalized;
			float dot = Vector3.Dot(directionToTarget, transform.forward);
			// A dot above 0.9 means the target lies within about 26 degrees of the forward axis.
			if(dot > 0.9f && weapon)
			{
				weapon.LaunchWeapon(indexWeapon);
			}
			if(Time.time > timeAIattack + 3.0f )
			{
				target = null;
			}
		}
		else
		{
			for(int i=0; i < TargetTag.Length; i++)
			{
				if (GameObject.FindGameObjectsWithTag(TargetTag[i]).Length > 0 )
				{
					GameObject[] gos;
					gos = GameObject.FindGameObjectsWithTag(TargetTag[i]);
					// Distance restarts for each tag, so the nearest object of the last tag that
					// has any objects becomes the target.
					float distance = int.MaxValue;
					for (int j = 0; j < gos.Length; j++) {
						float curDistance = Vector3.Distance(gos[j].transform.position, transform.position);
						if (distance > curDistance) {
							distance = curDistance;
							target = gos[j];
							if(weapon)
								indexWeapon = Random.Range(0,weapon.WeaponLists.Length);
							timeAIattack = Time.time;
						}	
					}
				}			
			}
			
		}
		
	}
}
