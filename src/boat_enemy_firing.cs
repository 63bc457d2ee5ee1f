using UnityEngine;

public class boat_enemy_firing: MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}


	/// <summary>
	/// Public so other game scripts can call it on this boat.
	/// </summary>
	public void start_firing(){

	}
}
