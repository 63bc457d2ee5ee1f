// The host's part: starts the game on the stand-in engine and plays a player's typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns text commands into input for a game run. Start resets the host with a prefs file and seed,
/// clears two game statics, registers the scenes once and loads scene 0. Run feeds clicks, touches,
/// keys, scroll and axis values to the host, stepping frames so the game reacts, or returns the
/// drawn GUI, prefs or objects as text.
/// </summary>
public static class Game
{
	/// <summary>Starts a run as a fresh program would: new prefs file, seed and statics, then the menu.</summary>
	public static void Start(string prefs_file, int seed)
	{
		Host.Reset(prefs_file, seed);
		GameManager.level_no = 0;
		main_menu.isSessionStart = false;
		// scenes_count stays above zero after the first Start, so later Starts reuse the
		// registered builders.
		if (Host.scenes_count == 0) Scenes.Register();
		Host.Load(0);
		Host.Frames(1);
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public static string Run(string line)
	{
		// Runs of spaces collapse, so a blank line prints nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// Invariant culture makes 1.5 parse the same on every locale.
		float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
		switch (w[0])
		{
			case "frames":
				Host.Frames(int.Parse(w[1]));
				return "";
			case "screen":
				return string.Join("\n", Host.drawn);
			case "click":
				// An optional third word picks the nth match counted from 1: "click play 2" skips
				// one and takes the second.
				GuiItem button = Host.drawn.Where(d => d.kind == "button" && d.name == w[1]).Skip(w.Length > 2 ? int.Parse(w[2]) - 1 : 0).FirstOrDefault();
				if (button == null) return "no button " + w[1] + " on the screen";
				Host.Click(button.rect.center);
				Host.Frames(1);
				return "";
			case "tap":
				Vector2 at = new Vector2(F(1), F(2));
				Host.Touch(new Touch { position = at, phase = TouchPhase.Began });
				Host.Frames(1);
				Host.Touch(new Touch { position = at, phase = TouchPhase.Ended });
				Host.Frames(1);
				return "";
			case "drag":
				Host.Touch(new Touch { position = new Vector2(Screen.width / 2, Screen.height / 2), deltaPosition = new Vector2(F(1), F(2)), phase = TouchPhase.Moved });
				Host.Frames(1);
				return "";
			case "hold":
				GUITexture pad = Host.Objects().Where(o => o.name == w[1]).Select(o => o.GetComponent<GUITexture>()).FirstOrDefault(t => t != null);
				if (pad == null) return "no touch button " + w[1];
				for (int i = 0; i < int.Parse(w[2]); i++)
				{
					// The first frame reports Began and later ones Stationary: "hold fire_btn 3"
					// sends Began, Stationary, Stationary, and a count of 0 sends nothing.
					Host.Touch(new Touch { position = pad.screen_rect.center, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
					Host.Frames(1);
				}
				return "";
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Host.Frames(1);
				return "";
			case "scroll":
				Host.Scroll(F(1));
				Host.Frames(1);
				return "";
			case "axis":
				// No frame is stepped here; the value is read on later frames.
				Host.Axis(w[1], F(2));
				return "";
			case "prefs":
				return string.Join("\n", Host.Prefs.Select(kv => kv.Key + " = " + kv.Value));
			case "kit":
				Scenes.Kit();
				return "";
			case "objects":
				return string.Join("\n", Host.Objects().Where(o => w.Length < 2 || o.tag == w[1]).Select(Describe));
			default:
				return "unknown command " + w[0];
		}
	}

	static string Describe(GameObject o)
	{
		AudioSource a = o.GetComponent<AudioSource>();
		string sound = a == null ? "" : " audio " + a.clip?.name + (a.isPlaying ? " playing" : " stopped") + (a.mute ? " muted" : "");
		return o.name + " [" + o.tag + "] " + o.transform.position + " facing " + o.transform.forward + sound;
	}
}
