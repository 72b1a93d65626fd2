// Stand-in for the game engine (Unity 3/4 API): the frame loop, messages, coroutines, scenes,
// time, device input and the screen. EngineHost is the host program's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the host program (the phone's player) does: runs frames, loads the scenes it was
	/// given builders for, passes on pause and quit, and resets everything for a test.
	/// </summary>
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<MonoBehaviour> loadingAwakes;
		internal static int frame = -1;
		static int pendingScene = -1;
		static AsyncOperation pendingLoad;

		public static string sceneName { get; private set; }
		public static IEnumerable<GameObject> sceneObjects { get { return objects.Where(o => o); } }

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float until;
		}

		/// <summary>Registers a scene's builder; scenes are numbered in the order given.</summary>
		public static void Scene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void HoldKey(KeyCode key, bool held)
		{
			if (held)
				keys.Add(key);
			else
				keys.Remove(key);
		}

		/// <summary>One frame: Start for new scripts, Update, coroutines, physics, LateUpdate, destroys, scene load.</summary>
		public static void Frame(float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b))
					Send(b, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.until)
					Advance(r);
			}
			// No FixedUpdate message is sent to scripts here, unlike Unity, which calls
			// FixedUpdate on enabled scripts at fixed time steps.
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b))
					Send(b, "LateUpdate");
			foreach (Object o in doomed.ToList())
				DestroyNow(o);
			doomed.Clear();
			if (pendingScene >= 0)
				LoadNow();
		}

		public static void Run(float seconds, float step = 1f / 60f)
		{
			for (float t = 0; t < seconds - step / 2; t += step)
				Frame(step);
		}

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>A tap: calls the method of that name on the scripts of the object.</summary>
		public static int Call(GameObject target, string method)
		{
			int called = 0;
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				if (FindMethod(b.GetType(), method) != null)
				{
					Send(b, method);
					called++;
				}
			return called;
		}

		/// <summary>Makes an object a prefab: kept out of the scene, it never runs; its copies do.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.MakePrefab();
			return go;
		}

		/// <summary>Forgets every object, coroutine, preference read, key, touch, plug-in state and the time.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				foreach (Component c in o.components)
					c.destroyed = true;
			}
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			keys.Clear();
			Debug.Forget();
			frame = -1;
			pendingScene = -1;
			sceneName = null;
			Application.loadedLevel = -1;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Screen.width = 800;
			Screen.height = 480;
			Screen.dpi = 240;
			AudioListener.volume = 1f;
			RenderSettings.fog = true;
			Random.source = new System.Random(1);
			PlayerPrefs.Forget();
			Physics.touching.Clear();
			EtceteraAndroid.Reset();
			AdMobAndroid.Reset();
			IABAndroidManager.Reset();
			TapjoyAndroid.Reset();
			OpenFeintFacade.Reset();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.gameObject.activeInHierarchy)
					Send(b, message, args);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; found == null && t != null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Sends a message by name, whatever its access; an exception is logged, as the engine does.</summary>
		internal static void Send(MonoBehaviour target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null)
				return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		// A script's exception is logged and the engine goes on.
		static void Report(Exception e)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + (e.StackTrace ?? "").Split('\n')[0]);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b.gameObject.prefab)
				return;
			// Awake is sent here even when the object is inactive, and no OnEnable follows it.
			// Unity holds Awake until the object is first active and sends OnEnable after Awake
			// for an enabled script.
			if (loadingAwakes != null)
				loadingAwakes.Add(b);
			else
				Send(b, "Awake");
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			r.frame = frame;
			try
			{
				if (r.steps.MoveNext())
				{
					WaitForSeconds wait = r.steps.Current as WaitForSeconds;
					r.until = wait == null ? 0f : Time.time + wait.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
			routines.Remove(r);
		}

		static void DestroyNow(Object o)
		{
			if (!o)
				return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList())
					DestroyNow(c);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else
			{
				Component c = (Component)o;
				// Only OnDestroy is sent here. Unity first sends OnDisable to a script that is
				// enabled on an active object, and then sends OnDestroy.
				if (c is MonoBehaviour m)
					Send(m, "OnDestroy");
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Load(string name, int index, AsyncOperation op)
		{
			if (name != null)
				index = scenes.FindIndex(s => s.Key == name);
			if (index < 0 || index >= scenes.Count)
			{
				Debug.Log(string.Format("Level '{0}' (-1) couldn't be loaded because it has not been added to the build settings.", name ?? index.ToString()));
				return;
			}
			pendingScene = index;
			pendingLoad = op;
		}

		static void LoadNow()
		{
			int index = pendingScene;
			AsyncOperation op = pendingLoad;
			pendingScene = -1;
			pendingLoad = null;
			foreach (GameObject o in objects.ToList())
				if (o && o.transform.parent == null && !o.kept)
					DestroyNow(o);
			Physics.touching.Clear();
			Application.loadedLevel = index;
			sceneName = scenes[index].Key;
			Debug.Log("Scene: " + sceneName);
			loadingAwakes = new List<MonoBehaviour>();
			scenes[index].Value();
			List<MonoBehaviour> awakes = loadingAwakes;
			loadingAwakes = null;
			foreach (MonoBehaviour b in awakes)
				Send(b, "Awake");
			if (op != null)
			{
				op.isDone = true;
				op.progress = 1f;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		/// <summary>
		/// This is always false here, as on a device build, whereas Unity gives true when the game
		/// runs inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool runInBackground { get; set; }
		public static void LoadLevel(string name) { EngineHost.Load(name, -1, null); }
		public static void LoadLevel(int index) { EngineHost.Load(null, index, null); }
		/// <summary>
		/// The load finishes at the end of the frame of the call, where isDone turns true. In Unity
		/// an asynchronous load runs over later frames, and its progress rises gradually.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.Load(name, -1, op);
			return op;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		static string last;
		static int repeats;

		/// <summary>Prints a message; repeats of the same line are collapsed, as the engine's console can.</summary>
		public static void Log(object message)
		{
			string text = Convert.ToString(message);
			if (text == last)
			{
				repeats++;
				return;
			}
			if (repeats > 0)
				Console.WriteLine("(the line above {0} more times)", repeats);
			last = text;
			repeats = 0;
			Console.WriteLine(text);
		}

		internal static void Forget() { last = null; repeats = 0; }
	}

	public enum KeyCode { None, Space, A, D }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>Keys, touches and tilt as the host last set them.</summary>
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return EngineHost.keys.Contains(key); }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 acceleration { get; set; }
	}

	/// <summary>The device's screen; a phone unless the host says otherwise.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static float dpi { get; set; } = 240;
	}
}
