/*
 * Destroys its GameObject destroy_time seconds after Start, which is two seconds by default.
 */
using UnityEngine;

public class destroy_after : MonoBehaviour {
	
	public int destroy_time = 2 ;
	
	void Start (){
		Destroy (gameObject, destroy_time);
	}
	
	
}
