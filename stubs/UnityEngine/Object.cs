// Stand-in for UnityEngine (Unity 3.x), not the engine: the object tree, components, scripts, their messages and
// coroutines, enough for the project's own scripts to run. The loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		static int _ids;
		readonly int _id = ++_ids;
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return _id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ToDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.Live())
			{
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return result;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return copy;
		}

		// Copies the object tree with its components' serialized fields; references inside the tree point at the copy.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> added = new List<Component>();
			GameObject root = CloneTree(source, null, map, added);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Host.Awaken(added);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> added)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			go.transform.parentInternal = parent;
			if (parent != null) parent.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = go.AddComponentRaw(c.GetType());
				map[c] = copy;
				added.Add(copy);
			}
			foreach (Transform child in source.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map, added);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabledInternal = ((Behaviour)from).enabledInternal;
			to.OnCloned();
		}

		internal static bool Serializable(Type type)
		{
			if (type.IsArray) return Serializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType || typeof(Object).IsAssignableFrom(type)
				|| type.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool engine)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map, engine), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, engine));
				return list;
			}
			if (!engine && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(value), map, engine));
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool activeSelf = true;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponentRaw(typeof(Transform));
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		// Unity 3's active: this object only, not its children.
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (value == activeSelf) return;
				activeSelf = value;
				foreach (Component c in components.ToArray())
					if (c is Behaviour && ((Behaviour)c).enabledInternal && Host.IsAwake(c)) c.CallMessage(value ? "OnEnable" : "OnDisable", null, false);
				if (value) Host.Awaken(new List<Component>(components));
				else Host.StopRoutines(this, null);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Live()) if (go.active && go.name == name) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.Live()) if (go.active && go.tag == tag) found.Add(go);
			return found.ToArray();
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectInternal = this;
			components.Add(c);
			SerializedDefaults(c);
			return c;
		}

		// As Unity's serialization leaves a script: a serialized field that is null holds an empty array, an empty
		// string or a new instance of its serializable class.
		static void SerializedDefaults(Component c)
		{
			if (c.GetType().Assembly == typeof(Object).Assembly) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType;
					if (f.GetValue(c) != null || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (type == typeof(object) || type.IsInterface || type.IsAbstract || typeof(Object).IsAssignableFrom(type) || !Serializable(type) || !type.IsValueType && !type.IsArray && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) == null) continue;
					f.SetValue(c, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : type == typeof(string) ? "" : Activator.CreateInstance(type));
				}
		}

		// Awake and OnEnable when added, or once the scene being built is complete; required components come first.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = AddComponentRaw(type);
			Host.Awaken(new List<Component> { c });
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (active && GetComponent(type) != null) return GetComponent(type);
			foreach (Transform child in transform.children)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Host.Deliver(new[] { this }, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Host.Deliver(chain, methodName, value, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(this, tree);
			Host.Deliver(tree, methodName, value, options);
		}
		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectInternal;

		public GameObject gameObject { get { return gameObjectInternal; } }
		public Transform transform { get { return gameObjectInternal.transform; } }
		public override string name { get { return gameObjectInternal.name; } set { gameObjectInternal.name = value; } }
		public string tag { get { return gameObjectInternal.tag; } set { gameObjectInternal.tag = value; } }
		public Animation animation { get { return gameObjectInternal.animation; } }
		public AudioSource audio { get { return gameObjectInternal.audio; } }
		public Camera camera { get { return gameObjectInternal.camera; } }
		public Collider collider { get { return gameObjectInternal.collider; } }
		public GUITexture guiTexture { get { return gameObjectInternal.guiTexture; } }
		public Renderer renderer { get { return gameObjectInternal.renderer; } }
		public Rigidbody rigidbody { get { return gameObjectInternal.rigidbody; } }
		public Light light { get { return gameObjectInternal.light; } }

		public Component GetComponent(Type type) { return gameObjectInternal.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObjectInternal.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObjectInternal.GetComponent(type); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectInternal.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObjectInternal.SendMessage(methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObjectInternal.SendMessageUpwards(methodName, value, options);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObjectInternal.BroadcastMessage(methodName, value, options);
		}

		// Engine parts that change with the frames (animation, sound) override this; scripts use Update.
		internal virtual void Tick(float deltaTime) { }
		internal virtual void EngineAwake() { }
		internal virtual void OnCloned() { }

		// Calls a script's message (public or private, zero or one argument); a returned IEnumerator runs as a coroutine.
		internal bool CallMessage(string methodName, object value, bool hasValue)
		{
			MonoBehaviour script = this as MonoBehaviour;
			if (script == null) return false;
			MethodInfo method = Host.FindMethod(GetType(), methodName, hasValue ? value : null, hasValue);
			if (method == null) return false;
			object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { hasValue ? value : null };
			if (args.Length == 1 && hasValue && value != null && !method.GetParameters()[0].ParameterType.IsInstanceOfType(value))
			{
				Debug.LogError("Failed to call function " + methodName + " of class " + GetType().Name + ": the argument is a " + value.GetType().Name);
				return true;
			}
			try
			{
				object result = method.Invoke(this, args);
				if (result is IEnumerator) script.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledInternal = true;
		public bool enabled
		{
			get { return enabledInternal; }
			set
			{
				if (value == enabledInternal) return;
				enabledInternal = value;
				if (gameObjectInternal.active && Host.IsAwake(this)) CallMessage(value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Host.FindMethod(GetType(), methodName, value, value != null);
			if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			return Host.StartRoutine(this, (IEnumerator)method.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { Host.StopRoutines(gameObject, this, methodName); }
		public void StopAllCoroutines() { Host.StopRoutines(gameObject, this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal int steppedFrame = -1;

		// Runs to the next yield: null waits a frame, WaitForSeconds scaled time, a Coroutine or IEnumerator its end.
		internal void Advance()
		{
			steppedFrame = Time.frameCount;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object current = top.Current;
				if (current is WaitForSeconds) { resumeAt = Time.time + ((WaitForSeconds)current).seconds; return; }
				if (current is Coroutine) { waitFor = (Coroutine)current; if (waitFor.done) continue; return; }
				if (current is IEnumerator) { stack.Push((IEnumerator)current); continue; }
				return;
			}
			done = true;
		}

		internal void Step()
		{
			if (done || steppedFrame == Time.frameCount || Time.time < resumeAt) return;
			if (waitFor != null && !waitFor.done) return;
			waitFor = null;
			Advance();
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction { }

	public sealed class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
}
