using UnityEngine;

public class dest_positions : MonoBehaviour 
{

	/// <summary>
	/// A list of destination transforms set in the inspector.
	/// </summary>
	public Transform[] dest_pos;

	// Use this for initialization
	void Start () 
	{
	
	}
}
