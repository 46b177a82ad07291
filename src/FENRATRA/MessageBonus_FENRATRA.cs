/*
 * One bonus line in a message: its type and amount.
 */
using System;

namespace FENRATRA {
	public class MessageBonus_FENRATRA {
		public MessageBonusType_FENRATRA Type;
		public Int32 Count;

		public MessageBonus_FENRATRA() {
		}
	}
}
