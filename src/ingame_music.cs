/*
 * Plays the attached AudioSource on Start and can switch it between two clips.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class ingame_music : MonoBehaviour
{
	public AudioClip clip1;
	public AudioClip clip2;

	void Start ()
	{
		audio.Play ();
	} //END: Start ()
	
	/// <summary>
	/// Any value other than 1 selects clip2; playback stops before the clip changes and restarts
	/// after.
	/// </summary>
	public void change_music (int i)
	{
		audio.Stop ();
		
		if (i == 1) {
			audio.clip = clip1;
		} else {
			audio.clip = clip2;
		}
		
		audio.Play ();
		
	}

} //END: ingame_music
