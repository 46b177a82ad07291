/*
 * Message payload holding a description, an optional extra description, and eight bonus slots
 * filled from a flat list of alternating type and amount objects.
 */
using System;

namespace FENRATRA {
	public class MessageData_FENRATRA {
		public Int32 ID;
		public Int32 Tip;
		public MessageDescrip_FENRATRA Descrip;
		public MessageDescrip_FENRATRA Extra;
		private MessageBonus_FENRATRA[] m_Ary_Bonus;
		public MessageBonus_FENRATRA[] Ary_Bonus {
			set {
				m_Ary_Bonus = value;
			}
			get {
				return m_Ary_Bonus;
			}
		}

		public MessageData_FENRATRA() {
		}

		// p_desc at [0, 8)
		public MessageData_FENRATRA(MessageDescrip_FENRATRA p_desc, params object[] p_ary) {
			// Bonus included.
			P_Init(p_desc, MessageDescrip_FENRATRA.Unknown);
			// Pairs are counted by halving the list, so an odd trailing type is dropped; {Gold,
			// 300, Boost, 2} fills slots 0 and 1.
			P_setBonus(0, 0, p_ary.Length / 2, p_ary);
		}

		// p_desc at [p_cnt, 8)
		public MessageData_FENRATRA(Int32 p_cnt, MessageDescrip_FENRATRA p_desc, MessageDescrip_FENRATRA p_extra, params object[] p_ary) {
			P_Init(p_desc, p_extra);
			P_setBonus(0, 0, p_cnt, p_ary);
			// The first p_cnt pairs go to slots from 0 and the rest to slots from 4; with p_cnt 1
			// and three pairs, slots 0, 4 and 5 are filled.
			P_setBonus(p_cnt, 4, p_ary.Length / 2 - p_cnt, p_ary);
		}

		public void P_Init(MessageDescrip_FENRATRA p_desc, MessageDescrip_FENRATRA p_extra) {
			Descrip = p_desc;
			Extra  = p_extra;
			m_Ary_Bonus = new MessageBonus_FENRATRA[8];
		}

		public void P_setBonus(Int32 p_src, Int32 p_dest, Int32 p_cnt, params object[] p_ary) {
			Int32 t;
			MessageBonus_FENRATRA m;
			// The slots from p_dest onward must fit in the eight-slot array. Each slot is created
			// before its pair is read, so a pair past the end of the list leaves an entry with
			// default type and count.
			for (Int32 i = 0; i < p_cnt; i++) {
				m = new MessageBonus_FENRATRA();
				m_Ary_Bonus[p_dest + i] = m;
				t = (i + p_src) * 2;
				if (t >= p_ary.Length) {
					break;
				}
				m.Type = (MessageBonusType_FENRATRA)((Int32)p_ary[t]);

				// 數值.
				t++;
				if (t >= p_ary.Length) {
					break;
				}
				m.Count = (Int32)p_ary[t];
			}
		}
	}
}
