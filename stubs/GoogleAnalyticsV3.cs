// Stand-in for the Google Analytics v3 plug-in: it sends nothing; it logs each hit with its
// fields, and a hit repeated frame after frame once, with its count.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	string last_hit;
	int repeats;

	public void StartSession() { hit("session start"); }
	public void LogScreen(string title) { hit("screen " + title); }
	public void LogEvent(EventHitBuilder builder) { hit("event " + builder); }

	void hit(string text)
	{
		if (text == last_hit) { repeats++; return; }
		if (repeats > 0) Debug.Log("[analytics] (" + last_hit + ") x" + (repeats + 1));
		last_hit = text;
		repeats = 0;
		Debug.Log("[analytics] " + text);
	}
}

public class EventHitBuilder
{
	string category, action;
	long value;
	public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
	public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
	public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
	public override string ToString() { return "category=" + category + " action=" + action + " value=" + value; }
}
