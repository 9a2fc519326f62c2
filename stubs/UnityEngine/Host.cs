// Stand-in for UnityEngine (Unity 3.x): the host's part. Host is what the engine's player does around the scripts:
// it keeps the live objects, steps frames and fixed steps, runs the script lifecycle and coroutines, loads the
// scenes the host (the start program, a test) describes, and takes the input the host sets. Time, Application,
// Input and Debug read it. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<Component> awake = new HashSet<Component>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static List<Component> pendingAwake;
		static int pendingLevel = -1;
		static float fixedClock;
		static GameObject mouseDownOn;

		/// <summary>The scenes of the build, in order: a name and what creates its objects (the host's part).</summary>
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static float FrameTime = 0.02f;
		public static string DataPath = ".";
		public static bool QuitRequested;
		public static Action<string> Echo;
		public static readonly List<string> Logged = new List<string>();
		/// <summary>The clips the audio sources were asked to play, in order.</summary>
		public static readonly List<string> Played = new List<string>();

		// Input the host sets; Input reads it.
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), previousKeys = new HashSet<KeyCode>();
		internal static readonly bool[] mouse = new bool[3], previousMouse = new bool[3];
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static Vector3 MousePosition;
		public static void Press(KeyCode key) { keys.Add(key); }
		public static void Release(KeyCode key) { keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { mouse[button] = down; }

		public static void AddScene(string name, Action build) { Scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Builds objects outside any scene, as a prefab asset: no lifecycle until instantiated.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			List<Component> saved = pendingAwake;
			pendingAwake = new List<Component>();
			GameObject go = build();
			foreach (Transform t in go.GetComponentsInTree()) objects.Remove(t.gameObject);
			pendingAwake = saved;
			return go;
		}

		/// <summary>A new play session: no objects, time and input at zero.</summary>
		public static void Reset()
		{
			objects.Clear(); awake.Clear(); started.Clear(); routines.Clear(); doomed.Clear(); Scenes.Clear(); Logged.Clear(); Played.Clear();
			keys.Clear(); previousKeys.Clear(); Axes.Clear(); Array.Clear(mouse, 0, 3); Array.Clear(previousMouse, 0, 3);
			MousePosition = Vector3.zero; mouseDownOn = null; pendingAwake = null; pendingLevel = -1; fixedClock = 0f; QuitRequested = false;
			Time.time = Time.realtimeSinceStartup = 0f; Time.timeScale = 1f; Time.frameCount = 0; Time.deltaTime = 0f;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Random.generator = new System.Random(0);
			Physics.touching.Clear(); Physics.ignored.Clear(); Physics.colliding.Clear(); Physics.gravity = new Vector3(0, -9.81f, 0);
			QualitySettings.currentLevel = QualityLevel.Good; Screen.showCursor = true;
			RenderSettings.Defaults();
			Screen.width = 1024; Screen.height = 768;
		}

		public static void Run(float seconds) { for (float t = 0f; t < seconds - 1e-4f; t += FrameTime) Step(); }
		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		// One frame: Start, fixed steps with physics, Update, coroutines, engine parts, LateUpdate, OnGUI, then
		// the destroys and the level load asked for during the frame.
		public static void Step()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Component c in Scripts()) if (!started.Contains(c) && awake.Contains(c)) { started.Add(c); c.CallMessage("Start", null, false); }
			while (fixedClock + Time.fixedDeltaTime <= Time.time + 1e-6f)
			{
				fixedClock += Time.fixedDeltaTime;
				float delta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				ForEachScript("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.deltaTime = delta;
			}
			MouseEvents();
			ForEachScript("Update");
			foreach (Coroutine routine in routines.ToArray())
			{
				if (routine.owner == null || !routine.owner.gameObject.active) routine.done = true;
				routine.Step();
			}
			routines.RemoveAll(r => r.done);
			foreach (GameObject go in Live()) if (go.active) foreach (Component c in go.components.ToArray()) c.Tick(Time.deltaTime);
			ForEachScript("LateUpdate");
			Camera.RenderFrame();
			Event.current = new Event { keyCode = keys.Except(previousKeys).FirstOrDefault() };
			ForEachScript("OnGUI");
			foreach (KeyValuePair<Object, float> pair in doomed.ToArray())
				if (pair.Value <= Time.time) { doomed.Remove(pair); DestroyNow(pair.Key); }
			if (pendingLevel >= 0) LoadNow();
			previousKeys.Clear(); previousKeys.UnionWith(keys);
			Array.Copy(mouse, previousMouse, 3);
		}

		// OnMouseDown to the collider under the mouse in the main camera when the left button goes down, OnMouseUp to
		// the same one when it goes up.
		static void MouseEvents()
		{
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(MousePosition), out hit))
			{
				mouseDownOn = hit.collider.gameObject;
				mouseDownOn.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetMouseButtonUp(0) && mouseDownOn != null)
			{
				mouseDownOn.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				mouseDownOn = null;
			}
		}

		static IEnumerable<Component> Scripts()
		{
			foreach (GameObject go in Live())
				if (go.active) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && ((Behaviour)c).enabled && !c.destroyed) yield return c;
		}
		static void ForEachScript(string message) { foreach (Component c in Scripts()) if (started.Contains(c)) c.CallMessage(message, null, false); }

		internal static GameObject[] Live() { return objects.ToArray(); }
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static bool IsAwake(Component c) { return awake.Contains(c); }

		internal static void Awaken(List<Component> added)
		{
			if (pendingAwake != null) { pendingAwake.AddRange(added); return; }
			foreach (Component c in added)
			{
				if (awake.Contains(c) || c.destroyed || !c.gameObject.active) continue;
				awake.Add(c);
				c.CallMessage("Awake", null, false);
				if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) c.CallMessage("OnEnable", null, false);
				c.EngineAwake();
			}
		}

		internal static void ToDestroy(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				Transform parent = go.transform.parentInternal;
				if (parent != null) parent.children.Remove(go.transform);
				objects.Remove(go);
				go.transform.destroyed = true;
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject.active && awake.Contains(c)) c.CallMessage("OnDisable", null, false);
				if (awake.Contains(c)) c.CallMessage("OnDestroy", null, false);
				c.gameObject.components.Remove(c);
				StopRoutines(c.gameObject, c as MonoBehaviour);
			}
			obj.destroyed = true;
		}

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= Scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			pendingLevel = index;
		}

		static void LoadNow()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in Live()) if (!go.destroyed && go.transform.parentInternal == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].Key;
			pendingAwake = new List<Component>();
			List<Component> built = pendingAwake;
			try { Scenes[index].Value(); }
			finally { pendingAwake = null; }
			Awaken(built);
			foreach (GameObject go in Live()) if (go.active) foreach (Component c in go.components.ToArray()) c.CallMessage("OnLevelWasLoaded", index, true);
		}

		internal static bool IsLoading { get { return pendingLevel >= 0; } }

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			c.Advance();
			if (!c.done) routines.Add(c);
			return c;
		}

		internal static void StopRoutines(GameObject go, MonoBehaviour owner, string name = null)
		{
			foreach (Coroutine c in routines)
				if (c.owner != null && c.owner.gameObject == go && (owner == null || c.owner == owner) && (name == null || c.methodName == name)) c.done = true;
		}

		internal static void Deliver(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets.ToArray())
				if (go.active && !go.destroyed) foreach (Component c in go.components.ToArray()) received |= c.CallMessage(methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// A script's method by name, public or private, up its class chain; the one taking the argument when one is given.
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			MethodInfo[] found;
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) list.Add(m);
				methods[key] = found = list.ToArray();
			}
			MethodInfo best = null;
			foreach (MethodInfo m in found)
			{
				int count = m.GetParameters().Length;
				if (hasValue && count == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) return m;
				if (!hasValue && count == 0) return m;
				if (best == null) best = m;
			}
			return best;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
		}

		internal static IEnumerable<Transform> GetComponentsInTree(this GameObject go)
		{
			yield return go.transform;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (Transform t in child.gameObject.GetComponentsInTree()) yield return t;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static string dataPath { get { return Host.DataPath; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return Host.IsLoading; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		public static void LoadLevel(string name) { Host.LoadLevel(Host.Scenes.FindIndex(s => s.Key == name)); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static bool anyKeyDown { get { return Host.keys.Except(Host.previousKeys).Any() || GetMouseButtonDown(0) || GetMouseButtonDown(1); } }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.previousKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !Host.keys.Contains(key) && Host.previousKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return Host.mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return Host.mouse[button] && !Host.previousMouse[button]; }
		public static bool GetMouseButtonUp(int button) { return !Host.mouse[button] && Host.previousMouse[button]; }
		public static float GetAxis(string axisName)
		{
			float value;
			return Host.Axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class Debug
	{
		static void Write(string line) { Host.Logged.Add(line); if (Host.Echo != null) Host.Echo(line); }
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
		JoystickButton18, JoystickButton19,
		Joystick3Button7 = 397
	}
}
