// A plain stand-in for the Unity engine (not Unity itself): the host's side, which a real engine
// would keep to itself. The example program and the tests use it to register the scenes, load the
// first, step frames, inject input, read what the GUI drew, and set the seed, screen and prefs file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public class Scene { public string name; public int index; public Action build; }

		internal static List<Scene> scenes = new List<Scene>();
		public static List<GuiItem> drawn = new List<GuiItem>();
		public static List<string> lines = new List<string>();
		public static Action<string> output = Console.WriteLine;
		public static bool quit;
		public static int errors;
		public const float frame_time = 1 / 30f;

		public static int scenes_count { get { return scenes.Count; } }
		public static void Register(string name, int index, Action build) { scenes.Add(new Scene { name = name, index = index, build = build }); }

		/// <summary>Forgets every object and pending call, and starts time, randomness and prefs afresh.</summary>
		public static void Reset(string prefs_file, int seed)
		{
			Engine.objects.Clear(); Engine.destroys.Clear(); Engine.invokes.Clear(); Engine.coroutines.Clear(); Engine.touching.Clear();
			Engine.pending_load = null;
			Time.time = 0; Time.timeScale = 1;
			Random.rng = new System.Random(seed);
			PlayerPrefs.Open(prefs_file);
			Input.Clear(); Input.axes.Clear();
			drawn.Clear(); lines.Clear();
			quit = false; errors = 0;
		}

		public static void Load(object level) { Engine.pending_load = level; Engine.LoadNow(); }
		public static void Frames(int n) { for (int i = 0; i < n && !quit; i++) Engine.Frame(frame_time); }

		public static void Click(Vector2 point) { Input.click = point; Input.mouse_up = true; }
		public static void Touch(params Touch[] touches) { Input.touches = touches; }
		public static void Key(KeyCode key) { Input.keys_up.Add(key); }
		public static void Scroll(float d) { Input.scroll = d; }
		public static void Axis(string name, float v) { Input.axes[name] = v; }

		/// <summary>Takes an object and its children out of the scene: a prefab is never updated and outlives scene loads.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			Engine.objects.Remove(go);
			go.prefab = true;
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		public static List<GameObject> Objects() { return Engine.Active().ToList(); }
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.All; } }

		internal static void Write(string line)
		{
			lines.Add(line);
			output?.Invoke(line);
		}
	}
}
