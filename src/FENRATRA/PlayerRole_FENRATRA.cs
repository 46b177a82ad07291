/*
 * Holds eight role slots and persists each role's five levels and its usable flag through
 * Perfs_FENRATRA. Slots are created lazily by P_Allocate, which fills only empty entries and wires
 * each new role's level and usable change callbacks to P_Save_Level and P_Save_Usable. Every
 * accessor allocates before touching a slot, so callers never see a null role for an index from 0
 * to 7. Each save rewrites all roles' data rather than just the one that changed.
 */
using UnityEngine;

using CAV2;
using QUALARA;

namespace FENRATRA
{
    public class PlayerRole_FENRATRA
    {
        private Role_FENRATRA[] m_Ary_Role = new Role_FENRATRA[8];

        public PlayerRole_FENRATRA()
        {
        }

        public int Count_Usable
        {
            get
            {
                int ret = 0;

                for (int i = 0; i < this.m_Ary_Role.Length; i++)
                {
                    if (null == this.m_Ary_Role[i])
                    {
                        // P_Allocate fills every empty slot at once, so this runs at most once per
                        // pass.
                        this.P_Allocate();
                    }
                    
                    if (this.m_Ary_Role[i].Usable)
                    {
                        ret++;
                    }
                }

                return ret;
            }
        }

        public Role_FENRATRA this[int p_idx]
        {
            get
            {
                // An index outside 0 to 7 returns null instead of throwing.
                if (p_idx < 0 || p_idx >= this.m_Ary_Role.Length)
                {
                    return null;
                }
                
                if (null == this.m_Ary_Role[p_idx])
                {
                    this.P_Allocate();
                }

                return this.m_Ary_Role[p_idx];
            }
        }

        public void Load()
        {
            // Allocation has to come first so the load steps write into existing roles that
            // already have their callbacks wired.
            this.P_Allocate();
            this.P_Load_Usable();
            this.P_Load_Level();
        }

        private void P_Allocate()
        {
            for (int i = 0; i < this.m_Ary_Role.Length; i++)
            {
                if (null != this.m_Ary_Role[i])
                {
                    continue;
                }
                
                Role_FENRATRA role;

                role = new Role_FENRATRA(i);
                this.m_Ary_Role[i] = role;
                role.E_Change_Level = new Role_FENRATRA.D_ValueChange(this.P_Save_Level);
                role.E_Change_Usable = new Role_FENRATRA.D_ValueChange(this.P_Save_Usable);
            }
        }

        private void P_Load_Level()
        {
            for (int i = 0; i < this.m_Ary_Role.Length; i++)
            {
                if (null == this.m_Ary_Role[i])
                {
                    this.P_Allocate();
                }

                string key;
                string str_level;
                Role_FENRATRA role = this.m_Ary_Role[i];

                key = "u_d_ro_lv_" + Chara_FENRATRA.getName_Design(i);

                str_level = Perfs_FENRATRA.GetString(key);

                int[] ary = String_QUALARA.toArray_Int(str_level);

                // Reads at most five levels. A shorter stored list leaves the remaining levels
                // untouched, and longer lists are cut at five.
                for (int lvl_ary = 0; lvl_ary < 5; lvl_ary++)
                {
                    if (lvl_ary >= ary.Length) { break; }
                    
                    role.initLevel(lvl_ary, ary[lvl_ary]);
                }
            }
        }

        private void P_Load_Usable()
        {
            int idx;
            string str_ary = Perfs_FENRATRA.GetString("u_d_ro_use");
            string[] ary_use = String_QUALARA.toArray(str_ary);

            for (int i = 0; i < ary_use.Length; i++)
            {
                idx = Chara_FENRATRA.getIndex_Design(ary_use[i]);

                // Names that map to an index outside the array are skipped, so stale or unknown
                // names in the saved list do nothing.
                if (idx < 0 || idx >= this.m_Ary_Role.Length) { continue; }
                
                if (null == this.m_Ary_Role[idx])
                {
                    this.P_Allocate();
                }

                this.m_Ary_Role[idx].Usable = true;
            }
        }

        private void P_Save_Level()
        {
            for (int i = 0; i < this.m_Ary_Role.Length; i++)
            {
                if (null == this.m_Ary_Role[i])
                {
                    this.P_Allocate();
                }

                string key;
                string str_level;
                Role_FENRATRA role = this.m_Ary_Role[i];

                str_level = string.Empty;
                // Always writes all five levels for every role, for example "2,1,0,0,0", so
                // P_Load_Level reads back five values.
                for (int lvl_ary = 0; lvl_ary < 5; lvl_ary++)
                {
                    if (0 < str_level.Length) { str_level += ","; }

                    str_level += role.getLevel(lvl_ary);
                }

                key = "u_d_ro_lv_" + Chara_FENRATRA.getName_Design(i);

                Perfs_FENRATRA.SetString(key, str_level);
            }
        }

        private void P_Save_Usable()
        {
            string str_usable = string.Empty;

            for (int i = 0; i < this.m_Ary_Role.Length; i++)
            {
                if (null == this.m_Ary_Role[i])
                {
                    this.P_Allocate();
                }

                if (!this.m_Ary_Role[i].Usable) { continue; }
                
                if (0 < str_usable.Length) { str_usable += ","; }

                // The name is taken from the role's ID here, while the level key uses the slot
                // index i. Saving and loading line up only while the two are equal, which
                // P_Allocate sets up by passing i to the constructor.
                str_usable += Chara_FENRATRA.getName_Design(this.m_Ary_Role[i].ID);
            }

            Perfs_FENRATRA.SetString("u_d_ro_use", str_usable);
        }
    }
}
