/*
 * Holds four items in fixed slots: Boost in 0, Missile in 1, Stealth in 2 and Shield in 3. Load
 * fills the shared price table, and Init, which subclasses may override, builds each item with its
 * slot's price.
 */
namespace FENRATRA {
	// Boost
	// Missile
	// Stealth
	// Shield
	public class Items_FENRATRA { // Class Items_FENRATRA
		/// <summary>
		/// Slots stay null until Init runs, so the indexer and properties return null before then.
		/// </summary>
		protected Item_FENRATRA[] m_Ary_Item = new Item_FENRATRA[4];
		
		public Item_FENRATRA this[int p_index]{
			get{
				return m_Ary_Item[p_index];
			}
		}
		public Item_FENRATRA Boost{
			get{
				return m_Ary_Item[0];
			}
		}
		public Item_FENRATRA Missile{
			get{
				return m_Ary_Item[1];
			}
		}
		public Item_FENRATRA Shield{
			get{
				return m_Ary_Item[3];
			}
		}
		public Item_FENRATRA Stealth{
			get{
				return m_Ary_Item[2];
			}
		}

		/// <summary>
		/// Each slot number is cast to an item type, and its price is copied from the static table,
		/// so Load must run first or every price is 0.
		/// </summary>
		public virtual void Init(){
			for(int i = 0; i < m_Ary_Item.Length; i++){
				m_Ary_Item[i] = new Item_FENRATRA((ItemType_FENRATRA)i);
				m_Ary_Item[i].Price = m_Ary_Price[i];
			}
		}
		
		protected static int[] m_Ary_Price = new int[4]; // 价格
		/// <summary>
		/// Sets every price to 200000; the table is shared by all instances.
		/// </summary>
		public static void Load(){ // 载入
			for(int i = 0; i < m_Ary_Price.Length; i++){
				m_Ary_Price[i] = 200000;
			}
		}

		public static int getPrice(int p_idx){ // 获取价格
			return m_Ary_Price[p_idx];
		}
	} // Class Items_FENRATRA end
} // namespace FENRATRA end
