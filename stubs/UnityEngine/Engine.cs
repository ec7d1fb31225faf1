// Stand-in for the engine's player loop and its static services (namespace UnityEngine): the
// frame loop with the scripts' messages and coroutines, level loading through builders that the
// host registers, Time, Application, Input, Screen, Debug, PlayerPrefs and Handheld. The log is
// standard output, one line an event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: it registers a builder for each level, starts a run and
	/// steps the frames.
	/// </summary>
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int wakeFrame;
			public float wakeTime;
		}

		private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<GameObject> doomed = new List<GameObject>();
		private static int pendingLevel = -1;
		private static int frameCount;

		public static TextWriter Out = Console.Out;

		public static void Log(string line)
		{
			Out.WriteLine(line);
		}

		public static void SetBuilder(int level, Action builder)
		{
			builders[level] = builder;
		}

		/// <summary>
		/// A new run: time, input and PlayerPrefs start over and level is built. Statics of the
		/// scripts live on, as in the engine.
		/// </summary>
		public static void Start(int level)
		{
			Unload();
			frameCount = 0;
			Time.time = 0f;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Load(level);
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines, OnGUI, then the destroys and the level
		/// load that the frame asked for.
		/// </summary>
		public static void Frame()
		{
			Time.time = frameCount / 60f;
			MonoBehaviour[] current = scripts.ToArray();
			foreach (MonoBehaviour script in current)
			{
				if (script.started || script.gameObject.destroyed)
					continue;
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in current)
				if (script.started && !script.gameObject.destroyed)
					Call(script, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.owner.gameObject.destroyed)
					routines.Remove(routine);
				else if (frameCount >= routine.wakeFrame && Time.time >= routine.wakeTime - 1e-4f && !Advance(routine))
					routines.Remove(routine);
			}
			GUI.draws.Clear();
			foreach (MonoBehaviour script in scripts.ToArray())
				if (!script.gameObject.destroyed)
					Call(script, "OnGUI");
			Input.EndFrame();
			foreach (GameObject gameObject in doomed.ToArray())
			{
				gameObject.transform.parent = null;
				Remove(gameObject);
			}
			doomed.Clear();
			frameCount++;
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Unload();
				Load(level);
			}
		}

		internal static void RequestLevel(int level)
		{
			pendingLevel = level;
		}

		private static void Load(int level)
		{
			Log("load level " + level);
			Application.loadedLevel = level;
			builders[level]();
		}

		private static void Unload()
		{
			foreach (GameObject gameObject in objects.ToArray())
				if (gameObject.transform.parent == null)
					Remove(gameObject);
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			doomed.Clear();
			pendingLevel = -1;
		}

		internal static void Register(GameObject gameObject)
		{
			objects.Add(gameObject);
		}

		/// <summary>
		/// Awake, then OnEnable, as a script joins the scene.
		/// </summary>
		internal static void Attach(MonoBehaviour script)
		{
			scripts.Add(script);
			Call(script, "Awake");
			Call(script, "OnEnable");
		}

		internal static void Destroy(GameObject gameObject)
		{
			if (!doomed.Contains(gameObject))
				doomed.Add(gameObject);
		}

		private static void Remove(GameObject gameObject)
		{
			if (gameObject.destroyed)
				return;
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null)
				{
					Call(script, "OnDisable");
					scripts.Remove(script);
				}
			}
			objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform)
				Remove(child.gameObject);
		}

		internal static GameObject Find(string name)
		{
			foreach (GameObject gameObject in objects)
				if (gameObject.name == name && !gameObject.destroyed)
					return gameObject;
			return null;
		}

		/// <summary>
		/// Calls a message found by name on the script's class, whatever its visibility; a Start
		/// that returns IEnumerator runs as a coroutine. False when the class has no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string methodName)
		{
			Type type = script.GetType();
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null)
				return false;
			object result;
			try
			{
				result = method.Invoke(script, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(script, routine);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine();
			routine.owner = owner;
			routine.body = body;
			if (Advance(routine))
				routines.Add(routine);
		}

		private static bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wakeFrame = frameCount + 1;
			routine.wakeTime = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}

		internal static IEnumerable<T> All<T>() where T : Component
		{
			foreach (GameObject gameObject in objects.ToArray())
				if (!gameObject.destroyed)
					foreach (Component component in gameObject.components)
						if (component is T)
							yield return (T)component;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Seconds since the start, in fixed steps of 1/60.
		/// </summary>
		public static float time { get; internal set; }

		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Acts at the end of the frame: the scene is destroyed and the host's builder for level
		/// makes the new one.
		/// </summary>
		public static void LoadLevel(int level)
		{
			Engine.RequestLevel(level);
		}

		public static void OpenURL(string url)
		{
			Engine.Log("open " + url);
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Set by the host between frames; a click and the touches last one frame.
	/// </summary>
	public static class Input
	{
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static bool mouseButtonDown;
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseButtonDown;
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void EndFrame()
		{
			mouseButtonDown = false;
			touches = new Touch[0];
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(message == null ? "Null" : message.ToString());
		}
	}

	/// <summary>
	/// Kept for the run; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static float GetFloat(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		internal static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum FullScreenMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	public static class Handheld
	{
		/// <summary>
		/// No screen plays it: the movie's file name is logged.
		/// </summary>
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Engine.Log("movie " + path);
		}
	}
}
