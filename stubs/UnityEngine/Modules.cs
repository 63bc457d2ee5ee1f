// A plain stand-in for the Unity engine (not Unity itself): box triggers and rays, straight-line
// navigation, animation flags, audio state, cameras, IMGUI recording, input, screen and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Vector3? last;
		internal virtual Vector3 half { get { return Vector3.zero; } }
		internal virtual Vector3 center_at(Vector3 pos) { return pos; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 half { get { return size / 2; } }
		internal override Vector3 center_at(Vector3 pos) { return pos + center; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// Only moves the object by velocity each frame; Unity's Rigidbody also applies gravity,
		/// drag and collisions.
		/// </summary>
		internal override void EngineUpdate(float dt) { transform.position += velocity * dt; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 2;
		static List<Collider> Live() { return Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList(); }

		static bool Overlap(Vector3 a, Vector3 ha, Vector3 b, Vector3 hb)
		{
			return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y && Math.Abs(a.z - b.z) <= ha.z + hb.z;
		}

		// Each pair is tested along the paths both colliders moved since the last step.
		internal static void Step()
		{
			List<Collider> all = Live();
			var now = all.ToDictionary(c => c, c => c.center_at(c.transform.position));
			var smallest = all.ToDictionary(c => c, c => Math.Min(c.half.x, Math.Min(c.half.y, c.half.z)));
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Unlike Unity, a trigger pair here needs no Rigidbody on either object.
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
					Vector3 a0 = a.last ?? now[a], b0 = b.last ?? now[b];
					float step = Math.Max(0.05f, Math.Min(smallest[a], smallest[b]));
					int n = Math.Min(40, 1 + (int)(Math.Max((now[a] - a0).magnitude, (now[b] - b0).magnitude) / step));
					bool hit = false;
					for (int s = 1; s <= n && !hit; s++)
						hit = Overlap(Vector3.Lerp(a0, now[a], (float)s / n), a.half, Vector3.Lerp(b0, now[b], (float)s / n), b.half);
					// A pair that stops overlapping is just forgotten: no OnTriggerExit or
					// OnTriggerStay is sent, as Unity would send.
					if (!hit) { Engine.touching.Remove((a, b)); continue; }
					if (!Engine.touching.Add((a, b))) continue;
					foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Message(m, "OnTriggerEnter", b);
					foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Message(m, "OnTriggerEnter", a);
				}
			foreach (Collider c in all) c.last = c.center_at(c.transform.position);
			Engine.touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Live().Where(c => c.gameObject.layer != IgnoreRaycastLayer))
			{
				Vector3 lo = c.center_at(c.transform.position) - c.half, hi = c.center_at(c.transform.position) + c.half;
				float near = 0, far = distance;
				float[] o = { origin.x, origin.y, origin.z }, dd = { d.x, d.y, d.z }, l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
				bool inside = true;
				for (int k = 0; k < 3 && near <= far; k++)
				{
					inside &= o[k] >= l[k] && o[k] <= h[k];
					if (Math.Abs(dd[k]) < 1e-6f) { if (o[k] < l[k] || o[k] > h[k]) near = far + 1; continue; }
					float t1 = (l[k] - o[k]) / dd[k], t2 = (h[k] - o[k]) / dd[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hit.distance)
					hit = new RaycastHit { distance = near, point = origin + d * near, collider = c };
			}
			return hit.collider != null;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;
		bool stopped;
		public bool hasPath { get { return destination.HasValue; } }
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			stopped = false;
			// Turns to face the target at once and always returns true; Unity's agent turns
			// gradually and paths around obstacles.
			if (target != transform.position) transform.rotation = Quaternion.LookRotation(target - transform.position);
			return true;
		}
		public void Stop() { stopped = true; }
		public void ResetPath() { destination = null; }
		internal override void EngineUpdate(float dt)
		{
			// It walks on the ground the destination stands on.
			Vector3 p = transform.position, d = destination ?? p;
			if (enabled && !stopped && destination.HasValue) transform.position = Vector3.MoveTowards(new Vector3(p.x, d.y, p.z), d, speed * dt);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Only stores the flags; unlike Unity's Animator, no states or clips play.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class Animation : Behaviour
	{
		public float clip_length = 0.5f;
		string playing;
		float left;
		/// <summary>
		/// The fade time is ignored and every clip lasts clip_length seconds, whatever its name.
		/// </summary>
		public void CrossFade(string clip, float fade) { playing = clip; left = clip_length; }
		public bool IsPlaying(string clip) { return playing == clip && left > 0; }
		internal override void EngineUpdate(float dt) { left -= dt; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only a flag: no sound plays, and isPlaying stays true until Stop, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("[sound] " + clip?.name); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Unlike Unity, the camera need not be enabled to be returned.
			get { return Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Rect pixelInset;
		public Rect screen_rect { get { return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height); } }
		public bool HitTest(Vector3 screen_position) { return enabled && gameObject.activeInHierarchy && screen_rect.Contains(screen_position); }
	}

	public class GUIStyleState { public Texture2D background; public Color textColor; }

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public int fontSize;
	}

	public class GUISkin : ScriptableObject { public GUIStyle[] customStyles = new GUIStyle[0]; }

	/// <summary>What one GUI call drew, in screen pixels.</summary>
	public class GuiItem
	{
		public string kind, name, text, look;
		public Rect rect;
		public override string ToString() { return kind + " " + name + (look == null ? "" : " [" + look + "]") + " \"" + text + "\" " + rect; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static void Begin() { Host.drawn = new List<GuiItem>(); }
		static Rect Screen_(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}
		static GuiItem Record(string kind, string name, string text, Rect r, string look = null)
		{
			GuiItem item = new GuiItem { kind = kind, name = name, text = text, rect = Screen_(r), look = look };
			Host.drawn.Add(item);
			return item;
		}
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			GuiItem item = Record("button", style?.name, text, r, style?.normal?.background?.name);
			if (Input.click.HasValue && item.rect.Contains(Input.click.Value)) { Input.click = null; return true; }
			return false;
		}
		public static void Label(Rect r, string text, GUIStyle style) { Record("label", style?.name, text, r); }
		public static void DrawTexture(Rect r, Texture texture) { Record("texture", texture?.name, "", r); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, Menu }

	public static class Input
	{
		internal static Vector2? click;
		internal static bool mouse_up;
		internal static HashSet<KeyCode> keys_up = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static float scroll;
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouse_up; }
		public static bool GetKeyUp(KeyCode key) { return keys_up.Contains(key); }
		/// <summary>
		/// An axis with no value set reads 0 here; Unity throws for an axis missing from its input
		/// settings.
		/// </summary>
		public static float GetAxis(string name) { return name == "Mouse ScrollWheel" ? scroll : axes.TryGetValue(name, out float v) ? v : 0; }
		internal static void Clear() { click = null; mouse_up = false; keys_up.Clear(); scroll = 0; touches = new Touch[0]; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
		public static bool lockCursor;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in a tab-separated file and rewritten on every SetInt or SetString, unlike Unity,
		/// which writes on Save or quit.
		/// </summary>
		static SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string path;
		internal static IDictionary<string, object> All { get { return values; } }

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] p = line.Split('\t');
					if (p.Length == 3) values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : (object)p[2];
				}
		}
		static void Save()
		{
			if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value));
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
	}
}
