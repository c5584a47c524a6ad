// A plain stand-in for the Unity engine: its loop, which the start drives. A level is built by the
// code that the start registers for it; a frame runs a pending level load, then Start, Update,
// physics, OnGUI and destruction. Physics is boxes in x and y: bodies move by their velocity,
// touching pairs get OnCollisionEnter, and a body that runs into a wall (a collider without a
// Rigidbody) steps back and bounces; one that was already inside moves freely, so it can come
// out. Input, Application and PlayerPrefs are here too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<GameObject, float>> dying = new List<KeyValuePair<GameObject, float>>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static string pending;

		// The GUI.Box texts of the last OnGUI pass.
		public static readonly List<string> boxes = new List<string>();
		public static bool quit;
		// Where PlayerPrefs keep their values; in memory only when null.
		public static string prefsFile;

		public static void Register(int index, string name, Action build) {
			names[index] = name;
			levels[name] = build;
		}

		// Starts anew with the named level: no objects, frame 0, 1/60 s a frame, prefs read again.
		public static void Open(string level) {
			foreach (GameObject o in objects.ToList())
				Kill(o);
			dying.Clear();
			kept.Clear();
			touching.Clear();
			boxes.Clear();
			quit = false;
			pending = null;
			Time.deltaTime = 1f / 60;
			Time.frameCount = 0;
			PlayerPrefs.Load();
			Load(level);
		}

		static void Load(string level) {
			Application.loadedLevelName = level;
			levels[level]();
		}

		// One frame; a press is the frame in which the button goes down. A level load asked for in a
		// frame happens after it, before the next one starts.
		public static void Frame(bool held = false, bool pressed = false, bool escape = false) {
			if (pending != null) {
				string level = pending;
				pending = null;
				foreach (GameObject o in objects.ToList()) {
					if (o.transform.parentTransform is null && !kept.Contains(o))
						Kill(o);
				}
				Load(level);
			}
			Input.held = held;
			Input.pressed = pressed;
			Input.escape = escape;
			Time.frameCount++;
			foreach (MonoBehaviour s in Live<MonoBehaviour>()) {
				if (!s.started && s.enabled) {
					s.started = true;
					Send(s, "Start", null);
				}
			}
			foreach (MonoBehaviour s in Live<MonoBehaviour>()) {
				if (s.started && s.enabled)
					Send(s, "Update", null);
			}
			Physics();
			boxes.Clear();
			foreach (MonoBehaviour s in Live<MonoBehaviour>()) {
				if (s.started && s.enabled)
					Send(s, "OnGUI", null);
			}
			List<KeyValuePair<GameObject, float>> waiting = dying.ToList();
			dying.Clear();
			foreach (KeyValuePair<GameObject, float> d in waiting) {
				if (d.Value - Time.deltaTime <= 0)
					Kill(d.Key);
				else
					dying.Add(new KeyValuePair<GameObject, float>(d.Key, d.Value - Time.deltaTime));
			}
		}

		internal static List<T> Live<T>() where T : Object {
			return objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static void Kill(GameObject go) {
			if (go.destroyed)
				return;
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Kill(child.gameObject);
		}

		// Messages are found by name on the script's class, private ones too.
		static void Send(MonoBehaviour s, string message, object arg) {
			MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		// Objects made during a frame take part from the next one, after their Start.
		static void Physics() {
			Dictionary<Rigidbody, Vector3> before = new Dictionary<Rigidbody, Vector3>();
			foreach (Rigidbody b in Live<Rigidbody>()) {
				if (b.gameObject.born < Time.frameCount) {
					before[b] = b.transform.position;
					b.transform.position += b.velocity * Time.deltaTime;
				}
			}
			List<Collider> colliders = Live<Collider>().FindAll(c => c.enabled && c.gameObject.born < Time.frameCount);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> starts = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.rigidbody, rb = b.rigidbody;
					float ox, oy;
					if ((ra == null && rb == null) || !Overlap(a.transform.position, a, b, out ox, out oy))
						continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
						starts.Add(pair);
					Rigidbody body = rb == null ? ra : ra == null ? rb : null;
					if (body != null && before.ContainsKey(body)
						&& !(body == ra ? Overlap(before[body], a, b, out _, out _) : Overlap(before[body], b, a, out _, out _))) {
						body.transform.position = before[body];
						if (ox < oy)
							body.velocity.x = -body.velocity.x;
						else
							body.velocity.y = -body.velocity.y;
					}
				}
			}
			touching = now;
			foreach (Tuple<Collider, Collider> pair in starts) {
				Collide(pair.Item1.gameObject, pair.Item2.gameObject);
				Collide(pair.Item2.gameObject, pair.Item1.gameObject);
			}
		}

		// Whether collider a, were it at position, overlaps b, and by how much on each axis.
		static bool Overlap(Vector3 position, Collider a, Collider b, out float ox, out float oy) {
			Vector3 d = position - b.transform.position;
			Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
			ox = (Math.Abs(sa.x) + Math.Abs(sb.x)) / 2 - Math.Abs(d.x);
			oy = (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2 - Math.Abs(d.y);
			return ox > 0 && oy > 0;
		}

		static void Collide(GameObject go, GameObject other) {
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList())
				Send(s, "OnCollisionEnter", new Collision { gameObject = other });
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		internal static bool held, pressed, escape;
		public static Vector3 mousePosition;

		public static bool GetButton(string buttonName) {
			return buttonName == "Fire1" && held;
		}

		public static bool GetButtonDown(string buttonName) {
			return buttonName == "Fire1" && pressed;
		}

		public static bool GetKeyDown(KeyCode key) {
			return key == KeyCode.Escape && escape;
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(int index) {
			Engine.pending = Engine.names[index];
		}

		public static void LoadLevel(string name) {
			Engine.pending = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	// Lines of key=value in the start's file, read when a level is opened.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
			if (Engine.prefsFile != null)
				File.WriteAllLines(Engine.prefsFile, values.Select(p => p.Key + "=" + p.Value));
		}

		internal static void Load() {
			values.Clear();
			if (Engine.prefsFile == null || !File.Exists(Engine.prefsFile))
				return;
			foreach (string line in File.ReadAllLines(Engine.prefsFile)) {
				string[] kv = line.Split('=');
				values[kv[0]] = int.Parse(kv[1]);
			}
		}
	}
}
