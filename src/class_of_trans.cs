/*
 * Holds an array of Transforms set in the inspector; Start does nothing.
 */
using UnityEngine;

public class class_of_trans : MonoBehaviour
{
	public Transform[] trasn;
	
	void Start ()
	{
	
	}
}
