using System;
using UnityEngine;

/// <summary>
/// Shows a reward-ad button only while an incentivized ad is available. Pressing it registers a
/// listener that only logs the ad states it is told about, then plays the ad.
/// </summary>
public class CallingHeyzAp : MonoBehaviour {

	public GUIStyle rewardAdShow;
	public Rect rewardAdShowR;
	
	void Start(){
	}

	void Update () {
	
	}

	void OnGUI(){

		if (HZIncentivizedAd.isAvailable ()) {
			if (GUI.Button (rewardAdShowR, "Reward Ad", rewardAdShow)) {			
				// The state strings are compared exactly, so each callback matches at most one
				// branch.
				HZIncentivizedAd.AdDisplayListener myListener = (string adState, string adTag) => {
					if (adState.Equals ("show")) {
						Debug.Log ("HeyzapAds show");
					}
					if (adState.Equals ("hide")) {
						Debug.Log (" HeyzapAds hide");
					}
					if (adState.Equals ("click")) {
						//do something when user click the ad
					}
					if (adState.Equals ("failed")) {
						//do something when fetch ad failed
					}
					if (adState.Equals ("available")) {
						//do something when ad is available to show
					}
					if (adState.Equals ("fetched_failed")) { 
						//do something when fetched ad failed
						Debug.Log ("HeyzapAds fetched_failed");
					}
					if (adState.Equals ("incentivized_result_complete")) { 
						//do something when users watch the whole added
						Debug.Log ("HeyzapAds incentivized_result_complete");
					}
					if (adState.Equals ("incentivized_result_incomplete")) {
						//do something when users haven't watch the whole ad
					}
				};
				HZIncentivizedAd.setDisplayListener (myListener);
				HZIncentivizedAd.show ();
			}
		}
	}
}
