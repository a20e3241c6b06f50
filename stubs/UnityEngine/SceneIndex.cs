// Stand-in for UnityEngine (Unity 4.x engine API): builds scenes and prefab templates from the plain-text index.
//
// Index format (UTF-8, one statement a line; blank lines and lines starting with '#' are ignored; leading spaces are ignored):
//   scene NAME            starts a scene block (Application.LoadLevel(NAME))
//   prefab PATH           starts a prefab block, loaded by Resources.Load(PATH), e.g. "prefab Prefabs/Screen/Screen_Title"
//   object PATH           selects (creating when missing) the object at PATH, segments split by '/', e.g. "UI Root/Camera/Panel";
//                         in a prefab block the first segment is the prefab's root object
//   inactive              the selected object starts inactive (SetActive(false))
//   layer N               the selected object's layer
//   absent NAME           the selected object has no child NAME: Transform.Find makes no placeholder for it
//   component TYPE        adds a component to the selected object; TYPE is a class name (simple or namespace-qualified),
//                         found by reflection over all loaded assemblies; "component TYPE disabled" adds it with enabled = false
//   field NAME = VALUE    sets a field (any access, base classes included) or a settable property of the last component
// VALUE is read according to the member's type:
//   GameObject / Transform / a component type:  PATH of an object in the same block (created when missing); for a component
//                         type, that object's component of the member's type; "PATH:TYPE" picks the component named TYPE
//   any Object type:      "res:RESOURCE_PATH" loads it with Resources.Load (e.g. a prefab "res:Prefabs/Dialog/Dialog_OK")
//   string:               the rest of the line; in double quotes it may use \" \\ \n \t escapes ("" is the empty string)
//   int, long, float, double, bool, enum (by name):  the literal
//   Vector2 / Vector3 / Vector4 / Color:  numbers separated by commas, e.g. "0, 120, 0"
//   T[] or List<T>:       elements of T separated by " ; " (an empty value gives an empty array)
//   null                  null
// Objects built from the index stand for prefab art: Transform.Find on them creates a missing child as a placeholder,
// and GetComponent<T>() on them adds a missing concrete T.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class SceneIndex
	{
		sealed class Block
		{
			public string kind, name;
			public readonly List<KeyValuePair<int, string>> lines = new List<KeyValuePair<int, string>>();
		}

		static string s_path;
		static List<Block> s_blocks;
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly HashSet<string> s_building = new HashSet<string>();

		internal static string Path
		{
			get { return s_path ?? (Environment.GetEnvironmentVariable("UNITY_INDEX") ?? System.IO.Path.Combine(Resources.Root, "index.txt")); }
			set { s_path = value; s_blocks = null; s_prefabs.Clear(); }
		}

		static List<Block> Blocks
		{
			get
			{
				if (s_blocks != null) return s_blocks;
				s_blocks = new List<Block>();
				string p = Path;
				if (!File.Exists(p)) { Debug.LogWarning("scene index not found: " + p); return s_blocks; }
				Block cur = null;
				string[] lines = File.ReadAllLines(p, Encoding.UTF8);
				for (int i = 0; i < lines.Length; i++)
				{
					string l = lines[i].Trim();
					if (l.Length == 0 || l.StartsWith("#")) continue;
					string word = FirstWord(l), rest = l.Substring(word.Length).Trim();
					if (word == "scene" || word == "prefab")
					{
						cur = new Block { kind = word, name = rest };
						s_blocks.Add(cur);
					}
					else if (cur == null) throw new FormatException(p + ":" + (i + 1) + ": statement outside a scene/prefab block");
					else cur.lines.Add(new KeyValuePair<int, string>(i + 1, l));
				}
				return s_blocks;
			}
		}
		static string FirstWord(string l) { int s = l.IndexOf(' '); return s < 0 ? l : l.Substring(0, s); }
		static Block Find(string kind, string name) { return Blocks.Find(b => b.kind == kind && b.name == name); }


		internal static GameObject Prefab(string path)
		{
			GameObject g;
			if (s_prefabs.TryGetValue(path, out g) && !g.m_destroyed) return g;
			Block b = Find("prefab", path);
			if (b == null || s_building.Contains(path)) return null;
			s_building.Add(path);
			try
			{
				List<GameObject> roots = Build(b);
				g = roots.Count > 0 ? roots[0] : null;
			}
			finally { s_building.Remove(path); }
			if (g != null) s_prefabs[path] = g;
			return g;
		}

		internal static void BuildScene(string name)
		{
			Block b = Find("scene", name);
			if (b == null) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the scene index " + Path); return; }
			List<GameObject> roots = Build(b);
			foreach (GameObject r in roots)
				foreach (Transform t in r.transform.AllBelow()) t.gameObject.m_template = false;
			foreach (GameObject r in roots) Engine.AddRoot(r);
			foreach (GameObject r in roots)
				if (r.m_activeSelf && !r.m_destroyed) Engine.Activate(r);
		}

		// Builds the block's objects as templates (not live); fields are set once every object and component exists.
		static List<GameObject> Build(Block b)
		{
			List<GameObject> roots = new List<GameObject>();
			GameObject cur = null;
			Component comp = null;
			List<KeyValuePair<Component, KeyValuePair<int, string>>> fields = new List<KeyValuePair<Component, KeyValuePair<int, string>>>();
			foreach (KeyValuePair<int, string> line in b.lines)
			{
				string l = line.Value, word = FirstWord(l), rest = l.Substring(word.Length).Trim();
				string where = Path + ":" + line.Key + ": ";
				switch (word)
				{
					case "object":
						cur = Resolve(roots, rest);
						comp = null;
						break;
					case "inactive":
						Need(cur, where).m_activeSelf = false;
						break;
					case "absent":
						{
							GameObject o = Need(cur, where);
							if (o.m_absent == null) o.m_absent = new HashSet<string>();
							o.m_absent.Add(rest);
						}
						break;
					case "layer":
						Need(cur, where).layer = int.Parse(rest, CultureInfo.InvariantCulture);
						break;
					case "component":
						{
							string[] parts = rest.Split(' ');
							Type t = FindComponentType(parts[0]);
							if (t == null) throw new FormatException(where + "unknown component type " + parts[0]);
							comp = Need(cur, where).FindComponent(t) ?? Need(cur, where).AddComponent(t);
							if (parts.Length > 1 && parts[1] == "disabled" && comp is Behaviour) ((Behaviour)comp).m_enabled = false;
							break;
						}
					case "field":
						if (comp == null) throw new FormatException(where + "field without a component");
						fields.Add(new KeyValuePair<Component, KeyValuePair<int, string>>(comp, line));
						break;
					default:
						throw new FormatException(where + "unknown statement " + word);
				}
			}
			foreach (KeyValuePair<Component, KeyValuePair<int, string>> f in fields)
				SetField(roots, f.Key, f.Value.Value.Substring(5).Trim(), Path + ":" + f.Value.Key + ": ");
			return roots;
		}
		static GameObject Need(GameObject g, string where)
		{
			if (g == null) throw new FormatException(where + "no object selected");
			return g;
		}
		static Type FindComponentType(string name)
		{
			Type t = TypeFinder.Find(name);
			return t != null && typeof(Component).IsAssignableFrom(t) ? t : null;
		}

		static GameObject Resolve(List<GameObject> roots, string path)
		{
			string[] parts = path.Trim('/').Split('/');
			GameObject root = roots.Find(r => r.name == parts[0]);
			if (root == null)
			{
				root = new GameObject(parts[0], true);
				root.m_fromIndex = true;
				roots.Add(root);
			}
			Transform cur = root.transform;
			for (int i = 1; i < parts.Length; i++)
			{
				Transform next = cur.FindExisting(parts[i]);
				if (next == null)
				{
					GameObject g = new GameObject(parts[i], true);
					g.m_fromIndex = true;
					g.layer = cur.gameObject.layer;
					g.transform.SetParent(cur, false);
					next = g.transform;
				}
				cur = next;
			}
			return cur.gameObject;
		}

		const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static void SetField(List<GameObject> roots, Component c, string stmt, string where)
		{
			int eq = stmt.IndexOf('=');
			if (eq < 0) throw new FormatException(where + "field needs NAME = VALUE");
			string name = stmt.Substring(0, eq).Trim(), value = stmt.Substring(eq + 1).Trim();
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, MemberFlags | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Parse(roots, f.FieldType, value, where)); return; }
				PropertyInfo p = t.GetProperty(name, MemberFlags | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(c, Parse(roots, p.PropertyType, value, where), null); return; }
			}
			throw new FormatException(where + c.GetType().Name + " has no field " + name);
		}

		static object Parse(List<GameObject> roots, Type type, string v, string where)
		{
			if (v == "null" && !type.IsValueType) return null;
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<object> items = new List<object>();
				if (v.Length > 0)
					foreach (string part in v.Split(new[] { " ; " }, StringSplitOptions.None))
						items.Add(Parse(roots, et, part.Trim(), where));
				if (type.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object o in items) list.Add(o);
				return list;
			}
			if (type == typeof(string)) return Unquote(v);
			if (type == typeof(bool)) return bool.Parse(v);
			if (type.IsEnum) return Enum.Parse(type, v);
			if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color))
			{
				float[] n = Array.ConvertAll(v.Split(','), s => float.Parse(s.Trim(), CultureInfo.InvariantCulture));
				float Get(int i, float d) { return i < n.Length ? n[i] : d; }
				if (type == typeof(Vector2)) return new Vector2(Get(0, 0), Get(1, 0));
				if (type == typeof(Vector3)) return new Vector3(Get(0, 0), Get(1, 0), Get(2, 0));
				if (type == typeof(Vector4)) return new Vector4(Get(0, 0), Get(1, 0), Get(2, 0), Get(3, 0));
				return new Color(Get(0, 0), Get(1, 0), Get(2, 0), Get(3, 1));
			}
			if (typeof(Object).IsAssignableFrom(type) || type == typeof(object))
			{
				if (v.StartsWith("res:")) return Resources.Load(v.Substring(4), type == typeof(object) ? null : type);
				string path = v, compName = null;
				int colon = v.LastIndexOf(':');
				if (colon > 0) { path = v.Substring(0, colon); compName = v.Substring(colon + 1).Trim(); }
				GameObject g = Resolve(roots, path.Trim());
				if (compName != null)
				{
					Type ct = FindComponentType(compName);
					if (ct == null) throw new FormatException(where + "unknown component type " + compName);
					return g.GetComponent(ct);
				}
				if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return g;
				if (type == typeof(Transform)) return g.transform;
				if (typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			}
			throw new FormatException(where + "cannot read a " + type.Name + " from '" + v + "'");
		}

		static string Unquote(string v)
		{
			if (v.Length < 2 || v[0] != '"' || v[v.Length - 1] != '"') return v;
			StringBuilder b = new StringBuilder();
			for (int i = 1; i < v.Length - 1; i++)
			{
				if (v[i] == '\\' && i + 1 < v.Length - 1)
				{
					char c = v[++i];
					b.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
				}
				else b.Append(v[i]);
			}
			return b.ToString();
		}

		internal static void Reset() { s_blocks = null; s_prefabs.Clear(); }
	}
}
