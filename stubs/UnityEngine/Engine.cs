// Stand-in for the Unity engine's player loop and services: a plain replacement that runs the game's scripts
// frame by frame, driven by the host program or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Pending {
			public MonoBehaviour owner;
			public float at;
			public string method;
			public IEnumerator routine;
		}

		public class Drawing {
			public string kind, name;
			public Rect rect;
			public override string ToString() { return kind + " " + name + " " + rect; }
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<Pending> pending = new List<Pending>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int level = -1, next = -1;
		static float fixedTime;
		/// <summary>What OnGUI drew in the last frame, in screen pixels.</summary>
		public static List<Drawing> drawn = new List<Drawing>();
		internal static List<Drawing> drawing = new List<Drawing>();

		/// <summary>Starts afresh: no scenes, objects, saved values or time.</summary>
		public static void Reset() {
			objects.Clear();
			pending.Clear();
			destroying.Clear();
			scenes.Clear();
			drawn.Clear();
			PlayerPrefs.values.Clear();
			level = next = -1;
			Time.time = fixedTime = 0;
			Time.timeScale = 1;
		}

		/// <summary>Registers a scene in build order; build creates its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static string SceneName(int index) { return scenes[index].Key; }

		/// <summary>Every object of the old scene goes; the new one is built and its active components get Awake.</summary>
		public static void Load(int index) {
			foreach (GameObject g in objects) {
				Gone(g);
			}
			objects.Clear();
			pending.Clear();
			level = index;
			scenes[index].Value();
			foreach (GameObject g in objects.ToArray()) {
				if (g.activeInHierarchy) Awake(g);
			}
		}

		/// <summary>Keeps a built object out of the scene, as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject g) {
			objects.Remove(g);
			return g;
		}

		public static IEnumerable<GameObject> Objects() {
			return objects.FindAll(g => !g.destroyed && g.activeInHierarchy);
		}

		internal static void Awake(GameObject g) {
			foreach (Component c in g.components.ToArray()) {
				Send(c, "Awake");
			}
		}

		/// <summary>Calls a message by name, private ones too; an exception is printed and the frame goes on.</summary>
		internal static object Send(Component c, string message, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine("error: " + e.InnerException);
				return null;
			}
		}

		static List<Behaviour> Live() {
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject g in Objects()) {
				foreach (Component c in g.components) {
					if (c is Behaviour b && b.enabled && !b.destroyed) live.Add(b);
				}
			}
			return live;
		}

		static void Each(string message) {
			foreach (Behaviour b in Live()) {
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
					if (message == "OnGUI") GUI.matrix = Matrix4x4.identity;
					Send(b, message);
				}
			}
		}

		/// <summary>One frame at 60 a second.</summary>
		public static void Frame() {
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			foreach (Pending p in pending.ToArray()) {
				if (p.owner.destroyed) pending.Remove(p);
				else if (p.at <= Time.time && p.owner.gameObject.activeInHierarchy) {
					pending.Remove(p);
					if (p.method != null) Send(p.owner, p.method);
					else Step(p);
				}
			}
			drawing = new List<Drawing>();
			GUI.used = false;
			Each("OnGUI");
			drawn = drawing;
			Input.Next();
			foreach (Object o in destroying) {
				if (o is GameObject g) Gone(g);
				else if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroying.Clear();
			objects.RemoveAll(g => g.destroyed);
			if (next >= 0) {
				Load(next);
				next = -1;
			}
		}

		static void Gone(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
		}

		internal static void Step(Pending p) {
			if (!p.routine.MoveNext()) return;
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			p.at = Time.time + (wait != null ? wait.seconds : 0);
			pending.Add(p);
		}

		internal static Rect Draw(string kind, string name, Rect r) {
			Vector3 a = GUI.matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = GUI.matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect screen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			drawing.Add(new Drawing { kind = kind, name = name, rect = screen });
			return screen;
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
		public const float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public const int width = 1280, height = 800;
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.level; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.level); } }
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.next = index; }
		public static void LoadLevel(string name) { Engine.next = Engine.SceneIndex(name); }
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public enum AndroidActivityIndicatorStyle { Large, Small }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { Console.WriteLine("spinner: start"); }
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>A click is button 0 down and up in one frame; a touch begins in one frame and ends in the next.</summary>
	public static class Input {
		/// <summary>Where this frame's click is, in GUI pixels from the top left.</summary>
		public static Vector2? click;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && click != null; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && click != null; }

		internal static void Next() {
			click = null;
			touches = Array.FindAll(touches, t => t.phase == TouchPhase.Began);
			for (int i = 0; i < touches.Length; i++) touches[i].phase = TouchPhase.Ended;
		}
	}
}
