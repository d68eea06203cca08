// Stand-in for the Unity engine: the player loop that the host drives (scene loading, frames, messages,
// Invoke and coroutines), with Time, Input, PlayerPrefs, Application, Debug and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The engine's side that the host uses: it names the levels, builds them and runs frames.</summary>
	public static class Engine {
		public const float step = 0.02f;
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static List<GameObject> objects = new List<GameObject>();
		public static string[] levels = new string[0];
		public static Action<string> build;
		public static bool building, quit;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cargame-prefs");
		internal static double time, levelStart, fixedTime;
		internal static string pending;
		internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; }
		internal static List<Routine> routines = new List<Routine>();
		static Dictionary<Renderer, bool> seen = new Dictionary<Renderer, bool>();

		public static void Reset () {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); invokes.Clear(); routines.Clear(); seen.Clear();
			time = levelStart = fixedTime = 0; Time.timeScale = 1; pending = null; quit = false;
			AudioListener.pause = false; axes.Clear();
		}

		/// <summary>Drops the old scene's objects (not those kept by DontDestroyOnLoad), builds the level, wakes and starts it.</summary>
		public static void Load (string level) {
			foreach (GameObject g in objects.Where(g => !Root(g).keep).ToList()) { g.destroyed = true; objects.Remove(g); }
			seen.Clear();
			Application.loadedLevelName = level;
			levelStart = time;
			building = true;
			build(level);
			building = false;
			foreach (GameObject g in objects.ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (!b.awoken && g.activeInHierarchy) Wake(b);
			Starts();
		}

		static GameObject Root (GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

		internal static IEnumerable<T> Active<T> () => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();
		static List<MonoBehaviour> Live () => Active<MonoBehaviour>().ToList();

		static void Each (string method) {
			foreach (MonoBehaviour b in Live()) if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, method);
		}

		static void Starts () {
			// A Start may wake other behaviours; they start in the same pass.
			List<MonoBehaviour> todo;
			while ((todo = Live().Where(b => !b.started && b.enabled && b.awoken).ToList()).Count > 0)
				foreach (MonoBehaviour b in todo) if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
		}

		/// <summary>One frame: fixed steps with physics, Update, timers and coroutines, LateUpdate, visibility, then a pending load.</summary>
		public static void Frame () {
			// Each frame lasts exactly step times Time.timeScale, unlike Unity, where frame length
			// follows real time: at timeScale 0.5, dt is 0.01 and a fixed step runs every second
			// frame.
			float dt = step * Time.timeScale;
			Starts();
			for (fixedTime += dt; fixedTime >= step - 1e-6; fixedTime -= step) {
				Time.deltaTime = step;
				Each("FixedUpdate");
				foreach (Rigidbody r in Active<Rigidbody>())
					if (!r.isKinematic) r.transform.position += r.velocity * step;
			}
			time += dt;
			Time.deltaTime = dt;
			Starts();
			Each("Update");
			foreach (var i in invokes.Where(i => i.at <= time).ToList()) {
				invokes.Remove(i);
				if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
			}
			foreach (Routine r in routines.ToList()) if (r.until <= time) Step(r);
			Starts();
			Each("LateUpdate");
			foreach (Renderer r in objects.SelectMany(g => g.components).OfType<Renderer>().ToList()) {
				bool visible = r.isVisible;
				if (seen.TryGetValue(r, out bool was) ? was != visible : visible) Send(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null, false, SendMessageOptions.DontRequireReceiver, true);
				seen[r] = visible;
			}
			keysDown.Clear(); keysUp.Clear();
			if (pending != null) { string level = pending; pending = null; Load(level); }
		}

		internal static void Step (Routine r) {
			if (!r.owner.gameObject.activeInHierarchy || !r.body.MoveNext()) { routines.Remove(r); return; }
			// Only WaitForSeconds delays the routine; any other value, a nested IEnumerator too,
			// lets it go on at the next pass, where Unity waits for the nested routine to end.
			r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
		}

		internal static void Wake (MonoBehaviour b) {
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		/// <summary>Wakes or puts to sleep the objects under g whose activeInHierarchy has just changed.</summary>
		internal static void Activated (GameObject g, bool on) {
			if (building) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
				if (on && !b.awoken) Wake(b);
				else if (b.awoken && b.enabled) Call(b, on ? "OnEnable" : "OnDisable");
				if (!on) routines.RemoveAll(r => r.owner == b);
			}
			foreach (Transform t in g.transform.children.ToList()) if (t.gameObject.active) Activated(t.gameObject, on);
		}

		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo Find (Type type, string name, object arg, bool hasArg) {
			if (!methods.TryGetValue((type, name), out MethodInfo[] found)) {
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(Members | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(type, name)] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => hasArg && m.GetParameters().Length == 1 && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		internal static bool Call (MonoBehaviour b, string name, object arg = null, bool hasArg = false) {
			MethodInfo m = Find(b.GetType(), name, arg, hasArg);
			if (m == null) return false;
			try {
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name);
			}
			return true;
		}

		/// <summary>SendMessage: every MonoBehaviour of an active object (any object when force is set, as the engine's own callbacks).</summary>
		public static void Send (GameObject g, string name, object arg, bool hasArg, SendMessageOptions options, bool force = false) {
			bool received = false;
			if (force || g.activeInHierarchy)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) received |= Call(b, name, arg, hasArg);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.time;
		public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
	}

	/// <summary>
	/// Unity defines far more keys and also the Stationary, Ended and Canceled phases.
	/// </summary>
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved }
	public struct Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.keysDown.Contains(key);
		public static bool GetKeyUp (KeyCode key) => Engine.keysUp.Contains(key);
		public static int touchCount => Engine.touches.Length;
		public static Touch GetTouch (int index) => Engine.touches[index];
		public static float GetAxis (string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	/// <summary>Kept in one file (Engine.prefsFile), so a later run sees what an earlier one saved.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values () {
			if (values == null || loadedFrom != Engine.prefsFile) {
				loadedFrom = Engine.prefsFile;
				values = File.Exists(loadedFrom)
					? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>();
			}
			return values;
		}

		/// <summary>
		/// Every Set rewrites the file at once; Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set (string key, string value) { Values()[key] = value; Save(); }
		public static void Save () => File.WriteAllLines(Engine.prefsFile, Values().Select(p => p.Key + "\t" + p.Value));
		public static bool HasKey (string key) => Values().ContainsKey(key);
		public static void DeleteAll () { Values().Clear(); Save(); }
		/// <summary>
		/// Values are text, so GetInt reads a number saved by SetString ("5" gives 5); Unity keeps
		/// the types apart and returns defaultValue.
		/// </summary>
		public static int GetInt (string key, int defaultValue = 0) => Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt (string key, int value) => Set(key, value.ToString());
		public static string GetString (string key, string defaultValue = "") => Values().TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString (string key, string value) => Set(key, value);
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel => Array.IndexOf(Engine.levels, loadedLevelName);
		public static void LoadLevel (string name) => Engine.pending = name;
		public static void LoadLevel (int index) => Engine.pending = Engine.levels[index];
		/// <summary>
		/// Only sets the flag and logs; Unity closes the player.
		/// </summary>
		public static void Quit () { Engine.quit = true; Debug.Log("Application quit"); }
		/// <summary>
		/// Only logs; Unity opens the address.
		/// </summary>
		public static void OpenURL (string url) => Debug.Log("Open URL: " + url);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
		public static void LogError (object message) => Console.WriteLine("Error: " + message);
	}

	public static class Resources {
		/// <summary>
		/// Always null; Unity returns the asset found at that path in a Resources folder.
		/// </summary>
		public static Object Load (string path) => null;
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
}
