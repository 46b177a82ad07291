/*
 * Holds one item type's price and stock, keeping separate counts for the tutorial and normal play;
 * only the normal count is saved to preferences, under a key chosen per item type.
 */
using System;

namespace FENRATRA {
	public class Item_FENRATRA { // Class Item_FENRATRA
		private ItemType_FENRATRA m_Type;
		public Item_FENRATRA(ItemType_FENRATRA p_type){
			m_Type = p_type;
		}
		
		public int Count_Tutorial{ set; get; } // 教程个数
		public int Count_Normal{ set; get; } // 普通个数
		public int Count{
			set{
				string v_str = null;
				// During the tutorial, only the tutorial count changes and nothing is saved.
				if(Tutorial_FENRATRA.isTutorial){ // 如果是新手指导
					Count_Tutorial = value;
				}
				else{ // 普通
					Count_Normal = value;
					switch(m_Type){
					case ItemType_FENRATRA.Boost: v_str = "u_d_i_b";break;
					case ItemType_FENRATRA.Missile: v_str = "u_d_i_m";break;
					case ItemType_FENRATRA.Shield: v_str = "u_d_i_s";break;
					case ItemType_FENRATRA.Stealth: v_str = "u_d_i_t";break;
					// For an unknown type, the normal count is still set but not saved.
					default: return;
					}
					Perfs_FENRATRA.SetInt(v_str, Count_Normal);
				}
			}
			get{
				if(Tutorial_FENRATRA.isTutorial){
					return Count_Tutorial;
				}
				return Count_Normal;
			}
		}
		
		public int Price{ set; get; } // 价格
		
		public ItemType_FENRATRA Type{
			get{
				return m_Type;
			}
		}
	} // Class Item_FENRATRA end
} // namespace FENRATRA end
