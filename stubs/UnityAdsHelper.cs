// Stand-in for the Unity Ads helper: no ad network; it logs what would be shown.
using UnityEngine;

public static class UnityAdsHelper
{
	static bool initialized;

	public static void Initialize()
	{
		initialized = true;
		Debug.Log("[unity ads] initialized");
	}

	public static void ShowAd(string zone)
	{
		Debug.Log(initialized ? "[unity ads] ad shown, zone \"" + zone + "\"" : "[unity ads] not initialized: nothing shown");
	}
}
