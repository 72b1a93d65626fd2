// Stand-in for the game engine (Unity 3/4 API): objects, game objects, components and scripts.
// A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		// The game object itself, or the one that a component is on.
		static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		public static void Destroy(Object obj) { EngineHost.doomed.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = GameObjectOf(target);
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			// Only game objects and components can be copied here. Any other Object, such as a
			// Material, makes the cast in GameObjectOf throw, while Unity's Instantiate clones any
			// Object.
			GameObject source = GameObjectOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component comp)
					comp.Remap(map);
			foreach (Object o in map.Values)
				if (o is MonoBehaviour m)
					EngineHost.Awaken(m);
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = GameObjectOf(o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		internal Object Clone()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, prefab, kept;
		internal readonly int born = EngineHost.frame;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {}
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			// OnDisable goes only to this object's own enabled scripts here, and activating sends
			// no OnEnable. Unity sends OnDisable to every enabled script in the deactivated
			// hierarchy, including children, and sends OnEnable when it is activated again.
			if (!value)
				foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
					if (m.enabled)
						EngineHost.Send(m, "OnDisable");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			c.Attached();
			if (c is MonoBehaviour m)
				EngineHost.Awaken(m);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}
		void Collect<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.objects.FirstOrDefault(o => o && o.tag == tag && o.activeInHierarchy);
		}

		// Makes this object and its children a prefab: kept out of the scene, it never runs.
		internal void MakePrefab()
		{
			prefab = true;
			EngineHost.objects.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.MakePrefab();
		}

		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component clone = (Component)c.Clone();
				clone.go = copy;
				if (clone is MonoBehaviour m)
					m.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }

		internal virtual void Attached() {}

		// After Instantiate: a field that pointed into the copied tree points at the copy.
		internal virtual void Remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(this, mapped);
					else if (v is Object[] array && array.Any(e => e is object && map.ContainsKey(e)))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] is object && map.TryGetValue(array[i], out Object m))
								copy.SetValue(m, i);
						f.SetValue(this, copy);
					}
				}
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				// Disabling sends OnDisable here even when the game object is inactive, and
				// enabling sends no OnEnable. Unity sends OnDisable only for a script on an active
				// object and sends OnEnable when the script is enabled again.
				if (isEnabled && !value && this is MonoBehaviour m)
					EngineHost.Send(m, "OnDisable");
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { EngineHost.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {}
}
