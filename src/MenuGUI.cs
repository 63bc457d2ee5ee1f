using UnityEngine;

public class MenuGUI : MonoBehaviour {
	public Texture2D logo;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so a cursor lock set elsewhere is undone.
		Screen.lockCursor = false;
	}

}
