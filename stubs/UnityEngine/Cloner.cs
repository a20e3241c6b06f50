// Stand-in for UnityEngine (Unity 4.x engine API): Instantiate's deep copy of an object tree with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcRoot == null) return CloneAsset(original);
			Dictionary<object, object> map = new Dictionary<object, object>(new RefEq());
			GameObject copy = CopyTree(srcRoot, null, map);
			copy.name = srcRoot.name + "(Clone)";
			copy.transform.localPosition = srcRoot.transform.position;
			copy.transform.localRotation = srcRoot.transform.rotation;
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			Engine.AddRoot(copy);
			if (copy.activeInHierarchy) Engine.Activate(copy);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static Object CloneAsset(Object o)
		{
			Object c = (Object)Activator.CreateInstance(o.GetType(), true);
			CopyFields(o, c, new Dictionary<object, object>(new RefEq()));
			c.name = o.name + "(Clone)";
			return c;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, true);
			g.m_activeSelf = src.m_activeSelf;
			g.m_fromIndex = src.m_fromIndex;
			g.m_placeholder = src.m_placeholder;
			g.m_absent = src.m_absent;
			g.layer = src.layer;
			g.hideFlags = src.hideFlags;
			map[src] = g;
			map[src.transform] = g.transform;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = g;
				if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				g.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.m_children)
				if (!ch.m_destroyed) CopyTree(ch.gameObject, t, map);
			g.m_template = false;
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) break;
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral || !Serialized(f)) continue;
					object v;
					if (TryCopy(f.GetValue(src), f.FieldType, map, out v)) f.SetValue(dst, v);
				}
			}
		}

		// Unity's rule for the game's classes: public fields and [SerializeField] ones; the stand-ins' own fields
		// (NGUI, plugins) stand for their serialized state, so all of them.
		static bool Serialized(FieldInfo f)
		{
			return f.IsPublic || f.DeclaringType.Assembly == typeof(Cloner).Assembly || f.IsDefined(typeof(SerializeField), false);
		}

		// Unity-like serialisation: values, Object refs (remapped inside the copied tree), arrays/lists, [Serializable] classes.
		static bool TryCopy(object v, Type declared, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (typeof(Delegate).IsAssignableFrom(declared)) return false;
			// A null reference stays null in the copy; Unity's serializer gives a null
			// [Serializable] class field a fresh instance instead.
			if (v == null) return !declared.IsValueType;
			Type vt = v.GetType();
			if (vt.IsPrimitive || vt.IsEnum || v is string || v is decimal) return true;
			if (v is Object)
			{
				object m;
				if (map.TryGetValue(v, out m)) result = m;
				return true;
			}
			if (vt.IsValueType)
			{
				object copy = v;
				if (vt.Namespace != "UnityEngine" && vt.IsSerializable) CopyPlain(v, copy = Activator.CreateInstance(vt), map);
				result = copy;
				return true;
			}
			if (vt.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1) return false;
				Array n = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (TryCopy(a.GetValue(i), vt.GetElementType(), map, out e)) n.SetValue(e, i);
				}
				result = n;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = vt.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v)
				{
					object e;
					if (TryCopy(item, et, map, out e)) n.Add(e);
				}
				result = n;
				return true;
			}
			if (vt.IsSerializable && !(v is IEnumerable) && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				// The copy keeps the value's runtime class; Unity's serializer rebuilds such a
				// value as the field's declared class.
				object n = Activator.CreateInstance(vt);
				CopyPlain(v, n, map);
				result = n;
				return true;
			}
			return false;
		}

		static void CopyPlain(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsNotSerialized || f.IsLiteral || !Serialized(f)) continue;
					object v;
					if (TryCopy(f.GetValue(src), f.FieldType, map, out v)) f.SetValue(dst, v);
				}
		}

		internal sealed class RefEq : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
