// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. The scene, the life cycle and the frames are run by UnityPlayer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		/// <summary>
		/// This stub destroys at once and calls neither OnDisable nor OnDestroy. Unity destroys at
		/// the end of the frame and calls both.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.Detach();
				go.DestroyTree();
				return;
			}
			if (obj is Component c && !(c is Transform))
				c.gameObject.m_components.Remove(c);
			if (!(obj is null))
				obj.m_destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			// A component passed here throws InvalidCastException. Unity also clones components.
			return Spawn((GameObject)original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Spawn((GameObject)original, true, position, rotation);
		}

		/// <summary>
		/// A deep copy of the hierarchy; references between its own objects are pointed at the copies,
		/// and the copy is put into the scene and woken like a loaded object.
		/// </summary>
		static GameObject Spawn(GameObject original, bool place, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = original.Copy(null, map);
			copy.name = original.name + "(Clone)";
			foreach (object o in map.Values)
			{
				if (o is Transform || !(o is Component))
					continue;
				for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(o);
						if (v != null && map.TryGetValue(v, out object mapped))
							f.SetValue(o, mapped);
					}
				}
			}
			if (place)
			{
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			if (!UnityPlayer.s_loading)
				copy.WakeTree();
			return copy;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_destroyed;
			bool bNull = b is null || b.m_destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return !(obj is null) && !obj.m_destroyed;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && m_destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_inScene;
		Transform m_transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, null) { }

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			m_inScene = parent is null ? !UnityPlayer.s_prefab : parent.gameObject.m_inScene;
			m_transform.Attach(parent);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				return !m_destroyed && m_inScene && m_active
					&& (m_transform.parent is null || m_transform.parent.gameObject.activeInHierarchy);
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T found)
					return found;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return m_components.Find(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// This object first, then its children depth first, inactive ones too.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			// Unity's GetComponentInChildren without arguments skips inactive objects.
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in m_transform.m_children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour b && !UnityPlayer.s_loading)
				b.Wake();
			return c;
		}

		public void SetActive(bool value)
		{
			if (m_destroyed || m_active == value)
				return;
			bool wasActive = activeInHierarchy;
			m_active = value;
			if (wasActive && !activeInHierarchy)
				SleepTree();
			else if (!wasActive && activeInHierarchy && !UnityPlayer.s_loading)
				WakeTree();
		}

		/// <summary>
		/// Calls the named method, private ones too, on every behaviour of this object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			// A method that no behaviour has is ignored here. With Unity's default options, that
			// logs an error.
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour b)
					b.Call(methodName, value);
		}

		/// <summary>
		/// The first active object of that name, depth first, roots in creation order; a name with
		/// '/' is a path from a root object.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				GameObject found = UnityPlayer.FindPath(name.TrimStart('/'));
				return found != null && found.activeInHierarchy ? found : null;
			}
			foreach (GameObject root in UnityPlayer.s_roots)
			{
				GameObject found = root.FindActive(name);
				if (found != null)
					return found;
			}
			return null;
		}

		GameObject FindActive(string name)
		{
			if (!activeInHierarchy)
				return null;
			if (this.name == name)
				return this;
			foreach (Transform child in m_transform.m_children)
			{
				GameObject found = child.gameObject.FindActive(name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Awake, then OnEnable, for each behaviour in hierarchy order, checking before each call that
		/// the object is still active; an object that is not woken yet waits until it is activated.
		/// </summary>
		internal void WakeTree()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour b && !b.Wake())
					return;
			}
			foreach (Transform child in m_transform.m_children.ToArray())
				child.gameObject.WakeTree();
		}

		internal void SleepTree()
		{
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour b && b.m_live)
				{
					b.m_live = false;
					b.Call("OnDisable", null);
				}
			}
			foreach (Transform child in m_transform.m_children.ToArray())
				if (child.gameObject.m_active)
					child.gameObject.SleepTree();
		}

		internal void DestroyTree()
		{
			m_destroyed = true;
			foreach (Component c in m_components)
				c.m_destroyed = true;
			foreach (Transform child in m_transform.m_children)
				child.gameObject.DestroyTree();
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name, parent);
			copy.tag = tag;
			copy.m_active = m_active;
			copy.transform.localPosition = m_transform.localPosition;
			copy.transform.localRotation = m_transform.localRotation;
			copy.transform.localScale = m_transform.localScale;
			map[this] = copy;
			map[m_transform] = copy.transform;
			foreach (Component c in m_components)
			{
				if (c is Transform)
					continue;
				Component k = (Component)c.MemberwiseCopy();
				k.m_gameObject = copy;
				if (k is MonoBehaviour b)
					b.m_awoken = b.m_live = b.m_started = false;
				copy.m_components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in m_transform.m_children)
				child.gameObject.Copy(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }

		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b is null || !b.m_awoken || !gameObject.activeInHierarchy || b.m_live == value)
					return;
				b.m_live = value;
				b.Call(value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool m_awoken, m_live, m_started;

		public void Invoke(string methodName, float time)
		{
			UnityPlayer.AddInvoke(this, methodName, time);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return UnityPlayer.StartRoutine(this, routine);
		}

		/// <summary>
		/// Awake if not woken yet, then OnEnable when enabled; false once the object is no longer
		/// active, which stops the rest of its calls.
		/// </summary>
		internal bool Wake()
		{
			if (!gameObject.activeInHierarchy)
				return false;
			if (!m_awoken)
			{
				m_awoken = true;
				Call("Awake", null);
				if (!gameObject.activeInHierarchy)
					return false;
			}
			if (enabled && !m_live)
			{
				m_live = true;
				Call("OnEnable", null);
			}
			return gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls the script's own method of that name, private ones included, with the value when it
		/// takes one; nothing happens when the script has no such method.
		/// </summary>
		internal void Call(string methodName, object value)
		{
			Type type = GetType();
			if (!s_methods.TryGetValue((type, methodName), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == methodName && m.GetParameters().Length <= 1);
				s_methods[(type, methodName)] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Coroutine
	{
	}

	/// <summary>
	/// Positions add up from the parents; rotation and scale are kept but not applied to positions.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				Detach();
				Attach(value);
				position = world;
			}
		}

		internal void Detach()
		{
			if (m_parent is null)
				UnityPlayer.s_roots.Remove(gameObject);
			else
				m_parent.m_children.Remove(this);
			m_parent = null;
		}

		internal void Attach(Transform parent)
		{
			m_parent = parent;
			if (!(parent is null))
				parent.m_children.Add(this);
			else if (gameObject.m_inScene)
				UnityPlayer.s_roots.Add(gameObject);
		}

		public Vector3 position
		{
			get { return m_parent is null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent is null ? value : value - m_parent.position; }
		}

		public Quaternion rotation
		{
			// Parents are ignored here. Unity's rotation is the world rotation.
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		/// <summary>
		/// Walks the children by path, inactive ones too.
		/// </summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.m_children.Find(t => t.name == part);
				if (current is null)
					return null;
			}
			return current;
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		/// <summary>
		/// The angle is in radians, as in the old engine call that the scripts use.
		/// </summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			localRotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * localRotation;
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}
	}
}
