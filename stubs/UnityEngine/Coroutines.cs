// Stand-in for Unity's coroutine types (Unity 4): YieldInstruction, WaitForSeconds (game time),
// WaitForEndOfFrame, Coroutine (what StartCoroutine returns; yielding it waits for its end),
// AsyncOperation and ResourceRequest (the stand-in's loads are done at once).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float p_seconds)
		{
			m_Seconds = p_seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone = true;

		public bool isDone { get { return m_IsDone; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset { get { return m_Asset; } }
	}

	// One running coroutine: its stack of IEnumerators (a yielded IEnumerator runs nested) and what it waits on.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_Until;
		internal int m_Frame;
		internal bool m_Done;
		internal bool m_Stopped;

		internal Coroutine(MonoBehaviour p_owner, IEnumerator p_routine)
		{
			m_Owner = p_owner;
			m_Routine = p_routine;
			m_Stack.Push(p_routine);
		}

		// Can it go on now? p_endOfFrame: the pass after OnGUI, for WaitForEndOfFrame only.
		internal bool P_Ready(bool p_endOfFrame)
		{
			if (m_Wait is WaitForEndOfFrame)
			{
				return p_endOfFrame;
			}
			if (p_endOfFrame || m_Frame == Time.frameCount)
			{
				return false;
			}
			if (m_Wait is WaitForSeconds)
			{
				return Time.time >= m_Until;
			}
			Coroutine other = m_Wait as Coroutine;
			if (other != null)
			{
				return other.m_Done;
			}
			AsyncOperation op = m_Wait as AsyncOperation;
			if (op != null)
			{
				return op.isDone;
			}
			return true;
		}

		// Runs until the next yield (nested IEnumerators pushed and run) or the end.
		internal void P_Step()
		{
			while (m_Stack.Count > 0)
			{
				IEnumerator e = m_Stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (System.Exception ex)
				{
					Debug.LogException(ex);
					m_Stack.Clear();
					break;
				}
				if (!more)
				{
					m_Stack.Pop();
					continue;
				}
				IEnumerator nested = e.Current as IEnumerator;
				if (nested != null)
				{
					m_Stack.Push(nested);
					continue;
				}
				m_Wait = e.Current;
				m_Frame = Time.frameCount;
				WaitForSeconds wait = m_Wait as WaitForSeconds;
				if (wait != null)
				{
					m_Until = Time.time + wait.m_Seconds;
				}
				return;
			}
			m_Done = true;
			Host.P_ResumeWaiters(this);
		}
	}
}
