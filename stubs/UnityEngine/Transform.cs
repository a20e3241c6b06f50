// Stand-in for UnityEngine (Unity 4.x engine API): Transform (tree, Find/FindChild, local/world position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			for (Transform t = p; t != null; t = t.m_parent) if (t == this) return;
			Vector3 wpos = position, wscale = lossyScale;
			Quaternion wrot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			else if (!gameObject.m_template) Engine.AddRoot(gameObject);
			if (worldPositionStays)
			{
				position = wpos;
				rotation = wrot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(wscale.x, ps.x), Div(wscale.y, ps.y), Div(wscale.z, ps.z));
			}
			if (!gameObject.IsLive) return;
			bool nowActive = gameObject.activeInHierarchy;
			if (nowActive && !wasActive) Engine.Activate(gameObject);
			else if (!nowActive && wasActive) Engine.Deactivate(gameObject);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public Transform Find(string name) { return Find(name, true); }
		public Transform FindChild(string name) { return Find(name, true); }
		internal Transform FindExisting(string path) { return Find(path, false); }
		// placeholders: a missing child of an index-built object is made as prefab art, unless the index says it is absent
		// a leading '/' looks from the scene's roots, as GameObject.Find does
		Transform Find(string path, bool placeholders)
		{
			if (path.StartsWith("/"))
			{
				GameObject g = GameObject.Find(path);
				return g == null ? null : g.transform;
			}
			Transform cur = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in cur.m_children)
					if (c.gameObject.name == part && !c.m_destroyed) { next = c; break; }
				// Unity's Transform.Find returns null when no child has the name, but here such a
				// child can be made on the spot as a placeholder.
				if (next == null && placeholders && cur.gameObject.m_fromIndex && !cur.m_destroyed && (cur.gameObject.m_absent == null || !cur.gameObject.m_absent.Contains(part))) next = cur.AddPlaceholder(part);
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		internal Transform AddPlaceholder(string childName)
		{
			GameObject g = new GameObject(childName, gameObject.m_template);
			g.m_fromIndex = true;
			g.m_placeholder = true;
			g.layer = gameObject.layer;
			g.transform.SetParent(this, false);
			return g.transform;
		}
		internal IEnumerable<Transform> AllBelow()
		{
			yield return this;
			foreach (Transform c in m_children.ToArray())
				foreach (Transform t in c.AllBelow()) yield return t;
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return m_parent == null ? m : m_parent.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 s = localScale;
				Matrix4x4 inv = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Div(1, s.x), Div(1, s.y), Div(1, s.z)))
					* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one)
					* Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
				return m_parent == null ? inv : inv * m_parent.worldToLocalMatrix;
			}
		}
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}
		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint(p); }
	}
}
