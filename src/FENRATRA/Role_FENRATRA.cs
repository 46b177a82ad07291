/*
 * Tracks one role's fixed ID, its usability and a level per attribute, and calls optional
 * parameterless callbacks when usability or a level changes through the setters. initLevel writes
 * a level without firing E_Change_Level. For an index outside 0 to 4, getLevel returns 0 and both
 * level setters do nothing.
 */
namespace FENRATRA
{
	public class Role_FENRATRA
	{
		public const int AttrCount = 5;
		public delegate void D_ValueChange();
		public enum Attr
		{
			Speed = 0,
			Accel = 1,
			Boost = 2,
			Skill = 3,
			Gold = 4,
			/// <summary>
			/// Count follows Gold and so equals 5, which matches AttrCount, the value that sizes
			/// the level array.
			/// </summary>
			Count,
		}
		private int m_ID;
		private bool m_Usable = false;
		private int[] m_Ary_Level = new int[AttrCount];
		public Role_FENRATRA(int p_id){ m_ID = p_id; }
		public D_ValueChange E_Change_Level { get; set; }
		public D_ValueChange E_Change_Usable { get; set; }
		public int ID { get{ return m_ID; } }
		public bool Usable
		{
			get
			{
				return m_Usable;
			}
			set
			{
				m_Usable = value;
				if(E_Change_Usable != null)
				{
					E_Change_Usable();
				}
			}
		}
		public int getLevel(int p_idx)
		{
			if(p_idx < 0 || p_idx >= m_Ary_Level.Length)
			{
				return 0;
			}
			return m_Ary_Level[p_idx];
		}
		public void setLevel(int p_idx, int p_val)
		{
			if(p_idx < 0 || p_idx >= m_Ary_Level.Length)
			{
				return;
			}
			m_Ary_Level[p_idx] = p_val;
			if(E_Change_Level != null)
			{
				E_Change_Level();
			}
		}
		public void initLevel(int p_idx, int p_val)
		{
			if(p_idx < 0 || p_idx >= m_Ary_Level.Length)
			{
				return;
			}
			m_Ary_Level[p_idx] = p_val;
		}
	}
}
