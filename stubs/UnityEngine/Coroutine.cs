// Stand-in for UnityEngine (Unity 4.x engine API): coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		internal float m_progress;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_method;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_finished;
		internal object m_wait;
		internal float m_resumeAt;
		internal int m_waitFrame;

		internal void Advance()
		{
			while (!m_finished)
			{
				if (m_stack.Count == 0) { m_finished = true; return; }
				IEnumerator top = m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					m_finished = true;
					return;
				}
				if (m_finished) return;
				if (!moved) { m_stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { m_stack.Push((IEnumerator)y); continue; }
				m_wait = y;
				m_waitFrame = Time.frameCount;
				if (y is WaitForSeconds) m_resumeAt = Time.time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}
		internal bool Ready()
		{
			if (m_waitFrame == Time.frameCount) return false;
			object w = m_wait;
			if (w is WaitForSeconds) return Time.time >= m_resumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).m_finished;
			return true;
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_list = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator e, string method)
		{
			Coroutine c = new Coroutine { m_owner = owner, m_method = method };
			if (e == null) { c.m_finished = true; return c; }
			if (!owner.gameObject.activeInHierarchy || owner.m_destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.m_finished = true;
				return c;
			}
			c.m_stack.Push(e);
			s_list.Add(c);
			c.Advance();
			if (c.m_finished) s_list.Remove(c);
			return c;
		}
		internal static void Stop(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in s_list.ToArray())
				if (c.m_owner == (object)owner && c.m_method == method) Finish(c);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_list.ToArray())
				if (c.m_owner == (object)owner) Finish(c);
		}
		static void Finish(Coroutine c)
		{
			c.m_finished = true;
			s_list.Remove(c);
		}
		internal static void Clear() { foreach (Coroutine c in s_list) c.m_finished = true; s_list.Clear(); }
		internal static void Step()
		{
			foreach (Coroutine c in s_list.ToArray())
			{
				if (c.m_finished) { s_list.Remove(c); continue; }
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (!c.Ready()) continue;
				c.Advance();
				if (c.m_finished) s_list.Remove(c);
			}
		}
	}
}
