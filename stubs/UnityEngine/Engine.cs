// Stand-in for the Unity engine: time, input, GUI, levels and the frame loop that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return Engine.stepping ? fixedDeltaTime : Engine.FrameTime; } }
		/// <summary>
		/// This is game time here, whereas Unity's realtimeSinceStartup is wall-clock time.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Input {

		public static float GetAxis(string name) {
			return Engine.axes.GetValueOrDefault(name);
		}

		public static bool GetKeyDown(KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public static class GUI {

		/// <summary>
		/// The rectangle is ignored: a queued click is true once, for the first Button call with
		/// that text in the frame, where Unity tests the mouse against the rectangle.
		/// </summary>
		public static bool Button(Rect position, string text) {
			return Engine.clicks.Remove(text);
		}
	}

	public static class Application {

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	/// <summary>
	/// The engine's part, driven by the host: levels, input for the next frame and the frame loop.
	/// </summary>
	public static class Engine {

		public static float FrameTime = 0.02f;
		public static List<AudioClip> played = new List<AudioClip>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<string> clicks = new HashSet<string>();
		internal static string pendingLevel;
		internal static bool stepping;
		private static float unstepped;
		private static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Register(string level, Action build) {
			levels[level] = build;
		}

		public static void Load(string level) {
			pendingLevel = null;
			scene.Clear();
			started.Clear();
			touching.Clear();
			unstepped = 0;
			Application.loadedLevelName = level;
			levels[level]();
		}

		public static void SetAxis(string name, float value) {
			axes[name] = value;
		}

		public static void Press(KeyCode key) {
			keys.Add(key);
		}

		public static void Click(string label) {
			clicks.Add(label);
		}

		public static List<T> Parts<T>() where T : Component {
			return scene.SelectMany(thing => thing.components).OfType<T>().ToList();
		}

		public static void Frame() {
			foreach (MonoBehaviour behaviour in Parts<MonoBehaviour>())
				if (Receives(behaviour) && started.Add(behaviour))
					Send(behaviour, "Start");
			for (unstepped += FrameTime; unstepped >= Time.fixedDeltaTime; unstepped -= Time.fixedDeltaTime)
				Step();
			Broadcast("Update");
			// OnGUI runs once a frame here, while Unity calls it once per GUI event, often several
			// times a frame.
			Broadcast("OnGUI");
			Time.time += FrameTime;
			keys.Clear();
			clicks.Clear();
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		private static void Step() {
			stepping = true;
			Broadcast("FixedUpdate");
			foreach (Rigidbody2D body in Parts<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
			Triggers();
			stepping = false;
		}

		/// <summary>
		/// Any two enabled colliders in reach count as a trigger, without the trigger flag Unity
		/// needs, and no exit or stay messages are sent.
		/// </summary>
		private static void Triggers() {
			List<Collider2D> colliders = Parts<Collider2D>().Where(collider => collider.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j]))
						now.Add((colliders[i], colliders[j]));
			foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)).ToList()) {
				Trigger(a.gameObject, b);
				Trigger(b.gameObject, a);
			}
			touching = now;
		}

		private static bool Overlap(Collider2D a, Collider2D b) {
			Vector3 apart = a.transform.position - b.transform.position;
			float reach = a.radius + b.radius;
			return a.gameObject != b.gameObject && apart.x * apart.x + apart.y * apart.y <= reach * reach;
		}

		private static void Trigger(GameObject thing, Collider2D other) {
			foreach (MonoBehaviour behaviour in thing.components.OfType<MonoBehaviour>().ToList())
				Send(behaviour, "OnTriggerEnter2D", other);
		}

		private static void Broadcast(string message) {
			foreach (MonoBehaviour behaviour in Parts<MonoBehaviour>())
				if (Receives(behaviour) && started.Contains(behaviour))
					Send(behaviour, message);
		}

		private static bool Receives(MonoBehaviour behaviour) {
			return behaviour.enabled && scene.Contains(behaviour.gameObject) && behaviour.gameObject.components.Contains(behaviour);
		}

		private static void Send(MonoBehaviour behaviour, string message, params object[] arguments) {
			const BindingFlags own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, own);
				if (method != null) {
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
					return;
				}
			}
		}
	}
}
