using UnityEngine;

/// <summary>
/// Spawn points for one environment. level_elements gives, in order, the prefab index for each
/// point.
/// </summary>
public class array_start_pos : MonoBehaviour 
{

	public Transform[] array_enemy_pos;
	public int[] level_elements;



	
	// Use this for initialization
	void Start () 
	{
	
	}


}
