// Stand-in of the Unity engine: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool inScene;
		internal bool keepOnLoad;
		Transform m_transform;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			inScene = Engine.AddObject(this);
			if (components != null)
				foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag here, while Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		/// <summary>
		/// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
		/// others.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string tag) { return m_tag == tag; }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = m_transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_activeSelf) return false;
					if (t.parent == null) return t.gameObject.inScene;
				}
				return false;
			}
		}
		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (now && !was) Engine.Activate(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return Collect(type, false, false, false).ToArray(); }
		public T[] GetComponents<T>() { return Cast<T>(Collect(typeof(T), false, false, false)); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = Collect(type, true, false, false);
			return found.Count > 0 ? found[0] : null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<Component> found = Collect(typeof(T), true, includeInactive, false);
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive, false).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), true, includeInactive, false)); }
		public T GetComponentInParent<T>()
		{
			List<Component> found = Collect(typeof(T), false, false, true);
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}
		public T[] GetComponentsInParent<T>() { return Cast<T>(Collect(typeof(T), false, false, true)); }

		List<Component> Collect(Type type, bool children, bool includeInactive, bool parents)
		{
			List<Component> found = new List<Component>();
			if (children) CollectDown(this, type, includeInactive, found);
			else if (parents)
			{
				for (Transform t = m_transform; t != null; t = t.parent)
					if (t.gameObject.activeInHierarchy)
						foreach (Component c in t.gameObject.components)
							if (type.IsInstanceOfType(c)) found.Add(c);
			}
			else
				foreach (Component c in components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			return found;
		}
		static void CollectDown(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in go.m_transform.children)
				CollectDown(child.gameObject, type, includeInactive, found);
		}
		static T[] Cast<T>(List<Component> list)
		{
			T[] result = new T[list.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)(object)list[i];
			return result;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (Messages.Send(this, methodName, value) == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			int received = 0;
			foreach (Transform t in m_transform.Hierarchy())
				received += Messages.Send(t.gameObject, methodName, value);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			int received = 0;
			for (Transform t = m_transform; t != null; t = t.parent)
				received += Messages.Send(t.gameObject, methodName, value);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// Finds an active object by name, or by path when the name holds '/'.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// An undefined tag simply matches nothing in this stub and gives null, unlike Unity, which
		/// throws for a tag not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// An undefined tag gives an empty array here, while Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
