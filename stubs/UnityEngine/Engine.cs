// Stand-in for UnityEngine (Unity 4.x engine API): the player loop (life cycle, frames, destroys, simulated time).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<Object> s_pendingDestroy = new List<Object>();

		internal static void AddRoot(GameObject g) { if (!s_roots.Contains(g)) s_roots.Add(g); }
		internal static void RemoveRoot(GameObject g) { s_roots.Remove(g); }
		internal static List<GameObject> Roots() { return s_roots.FindAll(g => !g.m_destroyed); }

		internal static IEnumerable<Component> AllLiveComponents()
		{
			foreach (GameObject r in Roots())
				foreach (Transform t in r.transform.AllBelow())
					foreach (Component c in t.gameObject.m_components.ToArray())
						if (!c.m_destroyed) yield return c;
		}
		static List<Behaviour> AllBehaviours()
		{
			List<Behaviour> r = new List<Behaviour>();
			foreach (Component c in AllLiveComponents())
				if (c is Behaviour) r.Add((Behaviour)c);
			return r;
		}
		static bool Running(Behaviour b)
		{
			return !b.m_destroyed && b.m_enabled && b.m_awoken && b.m_gameObject != null && !b.m_gameObject.m_destroyed && b.m_gameObject.activeInHierarchy;
		}

		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.m_components.ToArray())
			{
				if (!g.activeInHierarchy) return;
				Behaviour b = c as Behaviour;
				if (b == null || b.m_destroyed) continue;
				if (!b.m_awoken)
				{
					b.m_awoken = true;
					Messages.Call(b, "Awake");
				}
				if (b.m_enabled && !b.m_onEnableCalled && g.activeInHierarchy) CallEnable(b);
			}
			foreach (Transform ch in g.transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf && g.activeInHierarchy) Activate(ch.gameObject);
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (Component c in g.m_components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				if (b.m_onEnableCalled) CallDisable(b);
				if (b is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)b);
			}
			foreach (Transform ch in g.transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf) Deactivate(ch.gameObject);
		}
		internal static void CallEnable(Behaviour b)
		{
			b.m_onEnableCalled = true;
			Messages.Call(b, "OnEnable");
		}
		internal static void CallDisable(Behaviour b)
		{
			b.m_onEnableCalled = false;
			Messages.Call(b, "OnDisable");
		}
		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !c.m_gameObject.activeInHierarchy) return;
			b.m_awoken = true;
			Messages.Call(b, "Awake");
			if (b.m_enabled && !b.m_onEnableCalled && !b.m_destroyed && c.m_gameObject.activeInHierarchy) CallEnable(b);
		}

		internal static void ScheduleDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null)) s_pendingDestroy.Add(obj);
		}
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
			GameObject g = obj as GameObject;
			Component c = obj as Component;
			if (g != null)
			{
				if (g.IsLive && g.activeInHierarchy) Deactivate(g);
				List<Transform> all = new List<Transform>(g.transform.AllBelow());
				foreach (Transform t in all)
					foreach (Component k in t.gameObject.m_components.ToArray())
					{
						Behaviour b = k as Behaviour;
						if (b != null && b.m_awoken && !k.m_destroyed) Messages.Call(b, "OnDestroy");
						if (k is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)k);
					}
				if (g.transform.m_parent != null) g.transform.m_parent.m_children.Remove(g.transform);
				else RemoveRoot(g);
				foreach (Transform t in all)
				{
					t.gameObject.m_destroyed = true;
					foreach (Component k in t.gameObject.m_components) k.m_destroyed = true;
				}
			}
			else if (c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				Behaviour b = c as Behaviour;
				if (b != null && b.m_onEnableCalled) CallDisable(b);
				if (b != null && b.m_awoken) Messages.Call(b, "OnDestroy");
				if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
				c.m_gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else
			{
				obj.m_destroyed = true;
			}
		}

		internal static void Frame()
		{
			// Behaviours are visited in root order, then down each tree in component order; no
			// Script Execution Order setting is applied, unlike Unity.
			foreach (Behaviour b in AllBehaviours())
			{
				if (b.m_started || !Running(b)) continue;
				b.m_started = true;
				object r = Messages.Call(b, "Start");
				if (r is IEnumerator && b is MonoBehaviour) Coroutines.Start((MonoBehaviour)b, (IEnumerator)r, null);
			}
			List<Behaviour> list = AllBehaviours();
			foreach (Behaviour b in list) if (b.m_started && Running(b)) Messages.Call(b, "Update");
			Coroutines.Step();
			foreach (Behaviour b in list) if (b.m_started && Running(b)) Messages.Call(b, "LateUpdate");
			// Only Start, Update, LateUpdate and OnGUI run here, with no FixedUpdate, physics or
			// rendering step, and OnGUI runs once per frame, where Unity calls it once per GUI
			// event.
			foreach (Behaviour b in list) if (b.m_started && Running(b)) Messages.Call(b, "OnGUI");
			EndOfFrameDestroys();
			Application.EndOfFrame();
			Input.EndFrame();
			Time.Advance();
		}
		internal static void Reset()
		{
			foreach (GameObject g in Roots()) DestroyNow(g);
			s_roots.Clear();
			s_pendingDestroy.Clear();
			Coroutines.Clear();
		}
		internal static void EndOfFrameDestroys()
		{
			for (int guard = 0; guard < 10 && s_pendingDestroy.Count > 0; guard++)
			{
				Object[] due = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (Object o in due) DestroyNow(o);
			}
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_cache.TryGetValue(type, out byName)) s_cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] r;
			if (byName.TryGetValue(name, out r)) return r;
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
						&& !found.Exists(f => f.GetBaseDefinition() == m.GetBaseDefinition()))
						found.Add(m);
				if (found.Count > 0) break;
			}
			r = found.ToArray();
			byName[name] = r;
			return r;
		}
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo[] ms = FindMethods(type, name);
			return ms.Length == 0 ? null : ms[0];
		}
		static MethodInfo Pick(MethodInfo[] ms, object value)
		{
			MethodInfo zero = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { zero = m; continue; }
				Type pt = ps[0].ParameterType;
				if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return m;
			}
			if (zero != null) return zero;
			foreach (MethodInfo m in ms) if (value == null) return m;
			return null;
		}
		internal static object Invoke(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
		internal static object Call(Component c, string name)
		{
			MethodInfo m = Pick(FindMethods(c.GetType(), name), null);
			return m == null ? null : Invoke(c, m, null);
		}
		internal static bool Send(GameObject g, string name, object value, bool requireActive)
		{
			if (g == null || g.m_destroyed || (requireActive && !g.activeInHierarchy)) return false;
			bool got = false;
			foreach (Component c in g.m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed) continue;
				MethodInfo m = Pick(FindMethods(c.GetType(), name), value);
				if (m == null) continue;
				got = true;
				Invoke(c, m, value);
			}
			return got;
		}
	}

	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> s_cache = new Dictionary<string, Type>();
		// A class by full or simple name; a component class wins over others of the same simple name.
		internal static Type Find(string name)
		{
			Type r;
			if (s_cache.TryGetValue(name, out r)) return r;
			int best = 0;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
				foreach (Type t in types)
				{
					if (t.Name != name && t.FullName != name) continue;
					int score = (t.FullName == name ? 2 : 1) + (typeof(Component).IsAssignableFrom(t) ? 2 : 0);
					if (score > best) { best = score; r = t; }
				}
			}
			s_cache[name] = r;
			return r;
		}
	}
}
