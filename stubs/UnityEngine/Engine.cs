// A plain stand-in for the Unity engine (not Unity itself): the frame loop, lifecycle messages,
// Invoke, coroutines, cloning, destroying and scene loading, plus Time, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool building;
		internal static object pending_load;
		internal static int load_delay;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }
		static List<Behaviour> Behaviours() { return Active().SelectMany(g => g.components.OfType<Behaviour>()).ToList(); }

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Message(Component c, string name, params object[] args)
		{
			foreach (MethodInfo m in Methods(c.GetType(), name))
				if (m.GetParameters().Length == args.Length) { Call(c, m, args.Length == 0 ? null : args); return; }
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is AudioSource a && a.playOnAwake && a.clip != null) a.Play();
				Message(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToList()) Wake(c);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf_) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>())
				if (b.enabled && b.awoken) Message(b, "OnDisable");
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToList()) Deactivate(child.gameObject);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			if (copy.activeSelf_) Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf_ = src.activeSelf_ };
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				objects.Remove(cc);
				objects.Insert(objects.IndexOf(copy) + 1, cc);
				cc.transform.parent = copy.transform;
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out Object m)) return m;
			if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			return v is Array p ? p.Clone() : v;
		}

		internal static bool Step(Coroutine co)
		{
			try { if (!co.routine.MoveNext()) return false; }
			catch (Exception e) { Debug.LogException(e); return false; }
			co.waiting = co.routine.Current;
			if (co.waiting is WaitForSeconds w) co.until = Time.time + w.seconds;
			return true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.waiting is WaitForSeconds) return Time.time >= co.until;
			if (co.waiting is AsyncOperation op) return op.isDone;
			return true;
		}

		internal static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.Begin();
			for (int round = 0; round < 10; round++)
			{
				List<Behaviour> fresh = Behaviours().Where(b => b.enabled && b.awoken && !b.started).ToList();
				if (fresh.Count == 0) break;
				foreach (Behaviour b in fresh) if (!b.destroyed && !b.started) { b.started = true; Message(b, "Start"); }
			}
			foreach (Behaviour b in Behaviours()) if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "Update");
			foreach (Component c in Active().SelectMany(g => g.components).ToList()) c.EngineUpdate(Time.deltaTime);
			foreach (Invocation inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				invokes.Remove(inv);
				if (inv.target != null) foreach (MethodInfo m in Methods(inv.target.GetType(), inv.method).Take(1)) Call(inv.target, m, null);
			}
			foreach (Coroutine co in coroutines.ToList())
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
				else if (Ready(co) && !Step(co)) coroutines.Remove(co);
			Physics.Step();
			foreach (Behaviour b in Behaviours()) if (b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { GUI.matrix = Matrix4x4.identity; Message(b, "OnGUI"); }
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				if (d.Key is GameObject go) Remove(go);
				else if (d.Key is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			Input.Clear();
			if (pending_load != null && load_delay-- <= 0) LoadNow();
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
		}

		internal static void LoadNow()
		{
			object level = pending_load;
			pending_load = null;
			Host.Scene scene = Host.scenes.First(s => level is int i ? s.index == i : s.name == (string)level);
			foreach (GameObject go in objects.ToList()) if (go.transform.root.gameObject.kept == false) Remove(go);
			int before = objects.Count;
			Application.loadedLevel = scene.index;
			Application.loadedLevelName = scene.name;
			building = true;
			try { scene.build(); } finally { building = false; }
			foreach (GameObject go in objects.Skip(before).ToList())
				if (go.transform.parent == null && go.activeSelf_ && !go.prefab) Activate(go);
			foreach (Behaviour b in Behaviours()) Message(b, "OnLevelWasLoaded", scene.index);
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	/// <summary>
	/// LoadLevelAsync leaves isDone false, and a coroutine that yields this operation waits while
	/// it stays false; in Unity, isDone turns true once the scene has loaded.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// A fixed value: Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void LoadLevel(string name) { Engine.pending_load = name; Engine.load_delay = 0; }
		public static void LoadLevel(int index) { Engine.pending_load = index; Engine.load_delay = 0; }
		// An asynchronous load takes effect a frame later.
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); Engine.load_delay = 1; return new AsyncOperation(); }
		/// <summary>
		/// Only logs the address; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
		/// <summary>
		/// Logs and sets Host.quit, which stops Host.Frames from stepping further frames; Unity's
		/// Quit closes the player and is ignored in the editor.
		/// </summary>
		public static void Quit() { Debug.Log("[Quit]"); Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Unlike Unity, errors and exceptions are also counted in Host.errors, which Host.Reset
		/// sets back to zero.
		/// </summary>
		public static void LogError(object message) { Host.errors++; Host.Write("Error: " + message); }
		public static void LogException(Exception e) { Host.errors++; Host.Write("Exception: " + e); }
	}
}
