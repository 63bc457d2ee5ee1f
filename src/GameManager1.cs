using UnityEngine;

/// <summary>
/// Holds the sound and music settings for the main camera of either scene: plays the menu click and
/// keeps the music on this object silent while music is muted.
/// </summary>
public class GameManager1 : MonoBehaviour {

	public static bool isSoundMute;
	public static bool isMusicMute;

	public AudioClip click_clip;

	void Awake()
	{
		// "yes" means muted, as main_menu saves it.
		isSoundMute = PlayerPrefs.GetString("Sound") == "yes";
		isMusicMute = PlayerPrefs.GetString("Music") == "yes";
	}

	void Update()
	{
		if(audio != null)
		{
			audio.mute = isMusicMute;
		}
	}

	public void Click()
	{
		if(!isSoundMute)
		{
			AudioSource.PlayClipAtPoint(click_clip, transform.position);
		}
	}
}
