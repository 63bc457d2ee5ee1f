/*
 * Spins the object 10 degrees about Y each frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
		transform.Rotate(0, 10, 0);
	}
}
