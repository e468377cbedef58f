// A stand-in for the Unity engine (not Unity itself): the player's frame, scene loading, time, input,
// screen, saved prefs and log. Engine is the host's side: the start and the tests call it. Its state is
// static, as Unity's is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		// The last frame's picture: one line a GUI draw, from the Repaint pass.
		public static readonly List<string> picture = new List<string>();
		// Input for the next frame: Fire1 held, and the keys pressed in it.
		public static bool fire1;
		public static readonly List<KeyCode> keys = new List<KeyCode>();
		internal static bool fire1Before, repaint;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int levelToLoad = -1;
		static (string name, Action build)[] scenes;
		static int frame;
		static readonly List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float time;
		}

		// Forgets every object and loads scene 0 of these, in build order.
		public static void Boot(params (string name, Action build)[] buildOrder) {
			foreach (GameObject g in objects.ToArray()) Remove(g);
			routines.Clear();
			keys.Clear();
			fire1 = fire1Before = false;
			Time.time = 0;
			Time.timeScale = 1;
			scenes = buildOrder;
			Application.LoadLevel(0);
			Load();
		}

		// Takes the hierarchy out of the scene: a prefab, which only Instantiate copies.
		public static GameObject Prefab(GameObject root) {
			foreach (Transform child in root.transform) Prefab(child.gameObject);
			objects.Remove(root);
			return root;
		}

		public static string sceneName { get { return scenes[Application.loadedLevel].name; } }
		internal static int SceneIndex(string name) { return Array.FindIndex(scenes, s => s.name == name); }

		public static void Frame(float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Live(b))) {
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in behaviours.Where(Live)) Call(b, "Update", null);
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.gameObject.destroyed) routines.Remove(r);
				else if (r.frame < frame && r.time <= Time.time) Step(r);
			}
			foreach (GameObject g in objects.Where(g => g.active)) {
				Rigidbody body = g.rigidbody;
				if (body != null && !body.isKinematic) g.transform.position += body.velocity * Time.deltaTime;
			}
			// OnGUI twice, as Unity's Layout and Repaint events do.
			picture.Clear();
			foreach (bool pass in new[] { false, true }) {
				repaint = pass;
				foreach (MonoBehaviour b in Behaviours().Where(b => b.started && Live(b))) Call(b, "OnGUI", null);
			}
			fire1Before = fire1;
			keys.Clear();
			foreach (GameObject g in doomed.ToArray()) Remove(g);
			doomed.Clear();
			Load();
		}

		// Two objects touch: OnTriggerEnter where either collider is a trigger, else OnCollisionEnter.
		public static void Touch(GameObject a, GameObject b) {
			Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
			if (colliderA.isTrigger || colliderB.isTrigger) {
				Send(a, "OnTriggerEnter", colliderB);
				Send(b, "OnTriggerEnter", colliderA);
			} else {
				Send(a, "OnCollisionEnter", new Collision { collider = colliderB });
				Send(b, "OnCollisionEnter", new Collision { collider = colliderA });
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Step(new Routine { owner = owner, steps = steps });
		}

		static void Step(Routine r) {
			routines.Remove(r);
			if (!r.steps.MoveNext()) return;
			r.frame = frame;
			r.time = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			routines.Add(r);
		}

		static void Load() {
			if (levelToLoad < 0) return;
			foreach (GameObject g in objects.ToArray()) {
				Transform root = g.transform;
				while (root.parent is not null) root = root.parent;
				if (!root.gameObject.kept) Remove(g);
			}
			Application.loadedLevel = levelToLoad;
			levelToLoad = -1;
			Time.timeSinceLevelLoad = 0;
			scenes[Application.loadedLevel].build();
		}

		static void Remove(GameObject g) {
			foreach (Transform child in g.transform) Remove(child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.active && !b.gameObject.destroyed; }

		// Calls the method, public or not, on each component that has it; false where none has.
		internal static bool Send(GameObject g, string method, object value) {
			bool found = false;
			foreach (Component c in g.components.ToArray()) found |= Call(c, method, value);
			return found;
		}

		static bool Call(Component c, string method, object value) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				// Unity logs a script's exception and goes on with the frame.
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}

	public static class Application {
		public static int loadedLevel;

		// The load is done at the end of the frame.
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void LoadLevel(string name) { LoadLevel(Engine.SceneIndex(name)); }
	}

	public static class Time {
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
		internal static float time;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Input {
		// Unity's: pixels, origin bottom-left.
		public static Vector3 mousePosition;

		public static bool GetButtonDown(string buttonName) { return Engine.fire1 && !Engine.fire1Before; }
		public static bool GetButton(string buttonName) { return Engine.fire1; }
		public static bool GetButtonUp(string buttonName) { return !Engine.fire1 && Engine.fire1Before; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Kept in a plain file, one key a line, so that saved data lasts from one run to the next.
	public static class PlayerPrefs {
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "playerprefs");

		public static string GetString(string key, string defaultValue) {
			string line = Lines().FirstOrDefault(l => l.StartsWith(key + "\t"));
			return line == null ? defaultValue : line.Substring(key.Length + 1);
		}

		public static void SetString(string key, string value) {
			string[] lines = Lines().Where(l => !l.StartsWith(key + "\t")).Append(key + "\t" + value).ToArray();
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, lines);
		}

		static string[] Lines() { return File.Exists(path) ? File.ReadAllLines(path) : new string[0]; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}
}
