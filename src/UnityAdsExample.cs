using UnityEngine;

public class UnityAdsExample : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Ads are initialised once, when this object starts in the scene.
		UnityAdsHelper.Initialize();
	}
	
}
