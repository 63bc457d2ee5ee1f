// Stand-in for the native share plug-in: there is no share sheet here, so it logs what would be
// shared.
using UnityEngine;

public class Share : MonoBehaviour
{
	public string text;
	public string link;

	public void CallToShare()
	{
		Debug.Log("[share] " + text + " " + link);
	}
}
