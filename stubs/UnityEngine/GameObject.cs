// Stand-in for UnityEngine (Unity 4.x engine API): GameObject (components, activation, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		internal bool m_template;      // prefab template: never live (no Awake/Update)
		internal bool m_fromIndex;     // built from the scene/prefab index: stands for prefab art
		internal bool m_placeholder;   // created on demand as a missing piece of prefab art
		internal HashSet<string> m_absent; // children the prefab art does not have: no placeholder is made for them
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool template)
		{
			this.name = name;
			m_template = template;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!template) Engine.AddRoot(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf) return false;
				return true;
			}
		}
		internal bool IsLive { get { return !m_template && !m_destroyed; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool parentActive = m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy;
			m_activeSelf = value;
			if (!parentActive || !IsLive) return;
			if (value) Engine.Activate(this);
			else Engine.Deactivate(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is Transform) return c;
			if (IsLive) Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// Unity's GetComponent returns null when no component of the type is attached. Here,
			// an object built from the scene or prefab index instead gets a new component of that
			// type added on demand, provided CanAutoAdd accepts the type.
			if (c == null && m_fromIndex && CanAutoAdd(type)) c = AddComponent(type);
			return c;
		}
		static bool CanAutoAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour)
				&& type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) r.Add(c);
			return r.ToArray();
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }
		public Component GetComponentInChildren(Type type)
		{
			if (activeInHierarchy)
			{
				Component c = FindComponent(type);
				if (c != null) return c;
			}
			foreach (Transform ch in m_transform.m_children)
			{
				Component c = ch.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(type, includeInactive, r);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		void Collect(Type type, bool includeInactive, List<Component> r)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) r.Add(c);
			foreach (Transform ch in m_transform.m_children) ch.gameObject.Collect(type, includeInactive, r);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool got = Messages.Send(this, methodName, value, true);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool got = Broadcast(methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}
		bool Broadcast(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool got = Messages.Send(this, methodName, value, true);
			foreach (Transform ch in m_transform.m_children.ToArray()) got |= ch.gameObject.Broadcast(methodName, value);
			return got;
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.StartsWith("/"))
			{
				string[] parts = name.Substring(1).Split(new[] { '/' }, 2);
				foreach (GameObject r in Engine.Roots())
					if (r.name == parts[0] && r.activeSelf)
					{
						if (parts.Length == 1) return r;
						Transform t = r.transform.FindExisting(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			if (name.Contains("/"))
			{
				foreach (GameObject r in Engine.Roots())
				{
					GameObject g = FindPathBelow(r, name);
					if (g != null) return g;
				}
				return null;
			}
			foreach (GameObject r in Engine.Roots())
			{
				GameObject g = FindNamedBelow(r, name);
				if (g != null) return g;
			}
			return null;
		}
		static GameObject FindNamedBelow(GameObject g, string name)
		{
			if (!g.m_activeSelf) return null;
			if (g.name == name) return g;
			foreach (Transform ch in g.m_transform.m_children)
			{
				GameObject r = FindNamedBelow(ch.gameObject, name);
				if (r != null) return r;
			}
			return null;
		}
		static GameObject FindPathBelow(GameObject g, string path)
		{
			if (!g.m_activeSelf) return null;
			Transform t = g.transform.FindExisting(path);
			if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			foreach (Transform ch in g.m_transform.m_children)
			{
				GameObject r = FindPathBelow(ch.gameObject, path);
				if (r != null) return r;
			}
			return null;
		}
	}
}
