// Stand-in for the Unity engine: the frame loop that the host steps, time, input, the screen,
// PlayerPrefs and Random. Unity itself does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: it builds the scene, steps it a frame at a time and ends it.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();
		internal static List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(MonoBehaviour b, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static List<Action> nextFrame = new List<Action>();

		/// <summary>
		/// The live objects of the running scene, in the order they were made.
		/// </summary>
		public static IEnumerable<GameObject> Objects => objects.ToList();

		public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

		/// <summary>
		/// Takes the object and its children out of the scene: a prefab never runs, only its copies.
		/// </summary>
		public static void Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// Runs the action at the start of the next frame, as a service that answers later does.
		/// </summary>
		internal static void NextFrame(Action action) => nextFrame.Add(action);

		/// <summary>
		/// One frame of dt seconds: what was handed on to it; Start where due; while time runs,
		/// FixedUpdate and the physics step; the host's events; Update; due Invoke calls and
		/// coroutines; then due destroys.
		/// </summary>
		public static void Frame(float dt, Action events = null)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> due = nextFrame;
			nextFrame = new List<Action>();
			due.ForEach(Guard);
			foreach (MonoBehaviour b in Running())
				if (!b.started && b)
				{
					b.started = true;
					Send(b, "Start");
				}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Guard(events);
			Each("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.b)
					Send(i.b, i.method);
			}
			foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
			{
				routines.Remove(r);
				if (r.b && r.b.gameObject.activeInHierarchy)
					Resume(r.b, r.routine);
			}
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Kill(d.go);
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Ends the running scene: every object is destroyed now, with its OnDestroy.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject o in objects.ToList())
				Kill(o);
			destroys.Clear();
			invokes.Clear();
			routines.Clear();
		}

		/// <summary>
		/// Back to the state at the start of the process: no scene, time zero, nothing held.
		/// </summary>
		public static void Reset()
		{
			Clear();
			nextFrame.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.finger = null;
			Input.mouseHeld = false;
			Input.EndFrame();
		}

		/// <summary>
		/// Runs the action, writing an exception to standard error as Unity logs it.
		/// </summary>
		public static void Guard(Action action)
		{
			try
			{
				action?.Invoke();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e);
			}
		}

		/// <summary>
		/// Calls the message method of that name, private or public, where the behaviour has one.
		/// </summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
				messages[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				Guard(() => m.Invoke(b, args));
		}

		internal static void Resume(MonoBehaviour b, IEnumerator routine)
		{
			bool more = false;
			Guard(() => more = routine.MoveNext());
			if (more)
				routines.Add((b, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		static List<MonoBehaviour> Running() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send(b, message);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform)
				Kill(child.gameObject);
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				Send(b, "OnDestroy");
			go.destroyed = go.transform.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		/// <summary>
		/// Scaled seconds since the start.
		/// </summary>
		public static float time { get; internal set; }

		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets where a finger is down and whether the left mouse button is held; the phases
	/// and the Down and Up frames follow from the last frame's state.
	/// </summary>
	public static class Input
	{
		public static Vector2? finger;
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		public static bool simulateMouseWithTouches;
		static Vector2? lastFinger;
		static bool lastHeld;

		public static int touchCount => finger != null || lastFinger != null ? 1 : 0;

		public static Touch GetTouch(int index) => new Touch
		{
			position = finger ?? lastFinger.Value,
			phase = finger == null ? TouchPhase.Ended : lastFinger == null ? TouchPhase.Began : finger == lastFinger ? TouchPhase.Stationary : TouchPhase.Moved
		};

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !lastHeld;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && lastHeld;

		internal static void EndFrame()
		{
			lastFinger = finger;
			lastHeld = mouseHeld;
		}
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) ? (float)v : defaultValue;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static float value => (float)random.NextDouble();
	}
}
