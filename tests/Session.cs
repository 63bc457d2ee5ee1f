using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the example program: a fresh prefs file, a fixed seed, typed commands.</summary>
public class Session
{
	public Session(int seed = 1, string prefs = null)
	{
		Host.output = null;
		Game.Start(prefs ?? Path.GetTempFileName(), seed);
	}

	/// <summary>Runs the commands; the game must log no error or exception on the way.</summary>
	public string Run(params string[] commands)
	{
		string output = string.Join("\n", commands.Select(Game.Run));
		Xunit.Assert.Equal(0, Host.errors);
		return output;
	}

	public string Screen() { return Game.Run("screen"); }

	public bool Drawn(string name) { return Host.drawn.Any(d => d.name == name); }

	public string Log() { return string.Join("\n", Host.lines); }

	/// <summary>Picks the level from the menu, plays it from the store and taps through the briefing.</summary>
	public Session Play(int level)
	{
		if (Application.loadedLevel != 0 || PlayerPrefs.GetInt("levels_unlocked") < level)
			Restart(() => PlayerPrefs.SetInt("levels_unlocked", System.Math.Max(level, PlayerPrefs.GetInt("levels_unlocked"))));
		Run("click play_btn", "click mission_selection_btn[" + (level - 1) / 10 + "]", "click level_btn " + ((level - 1) % 10 + 1), "frames 1", "click play_btn", "frames 2", "click touch_to_start", "frames 2");
		return this;
	}

	/// <summary>Starts the program again on the same prefs file, after changing what is saved in it.</summary>
	public void Restart(System.Action change = null)
	{
		change?.Invoke();
		Host.Load(0);
		Host.Frames(1);
	}

	/// <summary>The text of the k-th label drawn in that style in the last frame.</summary>
	public string Label(string style, int k = 0) { return Host.drawn.Where(d => d.kind == "label" && d.name == style).Select(d => d.text).ElementAtOrDefault(k); }

	public InGameGUI Gui { get { return GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>(); } }

	/// <summary>Runs frames, a step at a time, until the condition holds or the frames run out.</summary>
	public bool Until(System.Func<bool> done, int frames, int step = 10)
	{
		for (int i = 0; i < frames && !done(); i += step) Game.Run("frames " + step);
		return done();
	}

	/// <summary>Drags the view, as a finger would, until it faces the object.</summary>
	public void Aim(GameObject target)
	{
		Transform view = GameObject.Find("FPSCamera").transform;
		MouseLook look = view.GetComponent<MouseLook>();
		float Yaw(Vector3 d) { return (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI); }
		float yaw = Yaw(target.transform.position - view.position);
		Run(System.FormattableString.Invariant($"drag {(yaw - look.rotationXtemp) / look.sensitivityX} 0"));
		for (int i = 0; i < 120 && System.Math.Abs(Yaw(view.forward) - yaw) > 0.3f; i++) Run("drag 0 0");
	}

	/// <summary>Aims at the nearest enemy on the ground and holds the fire button, until the level ends.</summary>
	public void FireUntilEnd()
	{
		Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		for (int i = 0; i < 100 && Gui.Mode != 2; i++)
		{
			GameObject enemy = Tagged("enemy_soldier").Concat(Tagged("Enemy")).Where(e => e.GetComponent<BoxCollider>().enabled && e.transform.position.y < 2)
				.OrderBy(e => Vector3.Distance(e.transform.position, player)).FirstOrDefault();
			if (enemy != null) Aim(enemy);
			Run("hold fire_btn 30");
		}
		Run("frames 10");
	}

	/// <summary>The first active object of that name.</summary>
	public static GameObject Named(string name) { return Host.Objects().FirstOrDefault(o => o.name == name); }

	public GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
}
