/*
 * Same queue-and-show scheme as Message2_FENRATRA, but for the UIEV_MessageS view. The view reads
 * the head through Peek and drops it through Remove, and Begin and Run do nothing on an empty
 * queue. Run sets a one-shot end callback but has no fallback when UI3D.MessageS is unset.
 */
using System.Collections.Generic;

namespace FENRATRA {
	public class MessageS2_FENRATRA {
		private static Queue<MessageData_FENRATRA> m_Queue = new Queue<MessageData_FENRATRA>();

		public static MessageData_FENRATRA Peek() {
			if (m_Queue.Count == 0) {
				return null;
			}
			return m_Queue.Peek();
		}

		public static void Add(MessageData_FENRATRA p_val) {
			m_Queue.Enqueue(p_val);
		}

		public static void Remove() {
			if (m_Queue.Count == 0) {
				return;
			}
			m_Queue.Dequeue();
		}

		private static UIEV_MessageS m_Msg = new UIEV_MessageS();
		public static void Begin() {
			if (null == Peek()) {
				return;
			}
			UI3D.MessageS.Show();
			m_Msg.Init(false, Peek, Remove);
		}

		public static void Run(UIEV_MessageS.D_End p_cb) {
			if (null == Peek()) {
				return;
			}
			UI3D.MessageS.Show();
			m_Msg.E_End_Once = p_cb;
			m_Msg.Init(false, Peek, Remove);
		}
	}
}
