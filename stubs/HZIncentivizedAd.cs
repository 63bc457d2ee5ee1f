// Stand-in for the Heyzap rewarded-video SDK: no ad network and no video. fetch makes one video
// available; show plays it at once, telling the listener each state, and uses it up.
using UnityEngine;

public class HZIncentivizedAd
{
	public delegate void AdDisplayListener(string adState, string adTag);

	static bool available;
	static AdDisplayListener listener;

	public static void fetch() { available = true; }
	public static bool isAvailable() { return available; }
	public static void setDisplayListener(AdDisplayListener display_listener) { listener = display_listener; }

	public static void show()
	{
		if (!available)
		{
			tell("failed");
			return;
		}
		available = false;
		Debug.Log("[rewarded video] played to the end");
		tell("show");
		tell("incentivized_result_complete");
		tell("hide");
	}

	static void tell(string state)
	{
		if (listener != null) listener(state, "");
	}
}
