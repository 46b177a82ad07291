/*
 * Tracks the player's win records for Free and Story play in two integer-keyed dictionaries and
 * answers chapter and stage unlock questions from them. Story keys pack chapter and stage as
 * chapter * 10 + stage, and Free keys pack mode and arena the same way. Find and Add pick a
 * dictionary from the current Game_FENRATRA.GameType, so most queries depend on which mode is
 * active when they are called. Save writes a comma-separated key list per dictionary and then each
 * record's fields under a per-key prefix, which Load reads back in the same layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using QUALARA;
using CAV2;

namespace FENRATRA
{
    public class PlayerRecord_FENRATRA
    {
        //================================================================================
        // キーワード
        //================================================================================
        public const string SK_Record_Free_Keys   = "r_f_keys";
        public const string SK_Record_Free_Prefix = "r_f_";

        public const string SK_Record_Story_Keys   = "r_s_keys";
        public const string SK_Record_Story_Prefix = "r_s_";

        /// <summary>
        /// Keyed by chapter * 10 + stage; for example, chapter 3, stage 2 is stored under 32.
        /// </summary>
        private Dictionary<int, Record_FENRATRA> m_Dict_Story = new Dictionary<int, Record_FENRATRA>();
        private Dictionary<int, Record_FENRATRA> m_Dict_Free  = new Dictionary<int, Record_FENRATRA>();

        // [int index] で始まるstoryの記録数 - 1 を返す
        public int BigTraversalStory(int index)
        {
            // Starting at -1 makes the result the match count minus one. With keys 30, 31 and 32
            // and index 3, the result is 2, and with no match it is -1. The match is on the
            // leading decimal text of the key.
            int count = -1;

            foreach (int key in this.m_Dict_Story.Keys)
            {
                if (key.ToString().StartsWith(index.ToString()))
                {
                    count++;
                }
            }

            return count;
        }

        // [int p_chapter] のトータルのstoryの数を返す
        public static int Chapter_getStageCount(int p_chapter)
        {
            return Value_FENRATRA.Story.calcStageCount(p_chapter);
        }

        //Versus で倒した最大のチャプターを返す
        public int Chapter_getMaxUnlocked()
        {
            // With Unlock_Story set, this returns the card count. Otherwise it scans chapters 1 to
            // Length - 1 in rising order, so the last chapter with a Versus record wins. For
            // example, records in chapters 1 and 3 give 3, and no record gives 0.
            int res = 0;

            if (Player_FENRATRA.me.Data.Unlock_Story != 0)
            {
                return UI3D.Story.Btn.Ary_Card.Length;
            }

            for (int i = 1; i < UI3D.Story.Btn.Ary_Card.Length; i++)
            {
                if (Player_FENRATRA.me.Record.Find_Versus(i) != null)
                {
                    res = i;
                }
            }

            return res;
        }

        //チャプターが解放されているかどうかを返す
        public bool Chapter_isUnlocked(int p_val)
        {
            // The chapter whose number equals the card count is always treated as open, whatever
            // the Versus records say.
            if (p_val == UI3D.Story.Btn.Ary_Card.Length)
            {
                return true;
            }

            int work = Chapter_getMaxUnlocked();

            return p_val <= work;
        }

        // [int p_chapter] で倒している人数を返す
        public int Chapter_getProgress(int p_chapter)
        {
            int cnt = Value_FENRATRA.Story.calcStageCount(p_chapter);

            // Scans from the last stage downwards and stops at the first stage with a record. With
            // 5 stages and records only at 20 and 21, chapter 2 returns 2. Find reads whichever
            // dictionary the current GameType selects.
            for (int i = cnt - 1; i >= 0; i--)
            {
                if (Player_FENRATRA.me.Record.Find(p_chapter * 10 + i) != null)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        //次が解放されているかどうかを返す
        public bool Stage_isNextUnlocked(int p_chapter, int p_stage)
        {
            int chapter = p_chapter;
            int stage = p_stage;

            int cnt = Value_FENRATRA.Story.calcStageCount(chapter);

            // If a later stage exists, the next stage opens once the current stage has a record
            // (key chapter * 10 + stage), unless Unlock_Story is set.
            if (stage < cnt - 1)
            {
                stage++;
                return Stage_isNUnlocked(chapter, stage);
            }


            //最終キャラだった場合
            if (chapter == UI3D.Story.Btn.Ary_Card.Length)
            {
                return true;
            }

            // On the last stage of a non-final chapter, the result depends on whether that last
            // stage itself has a record.
            return null != Player_FENRATRA.me.Record.Find(chapter * 10 + stage);
        }

        //前を倒しているかを返す
        public bool Stage_isNUnlocked(int p_chapter, int p_stage)
        {
            if (Player_FENRATRA.me.Data.Unlock_Story != 0)
            {
                return true;
            }

            // Stage 0 needs no earlier win, which also keeps the key chapter * 10 - 1 from being
            // looked up.
            if (p_stage == 0)
            {
                return true;
            }

            return null != Player_FENRATRA.me.Record.Find(p_chapter * 10 + p_stage - 1);
        }

        //解放されているかどうかを返す
        public bool Stage_isUnlocked(int p_chapter, int p_stage)
        {
            //全開放
            if (Player_FENRATRA.me.Data.Unlock_Story != 0)
            {
                return true;
            }

            if (p_stage == 0)
            {
                return true;
            }

            int cnt = Value_FENRATRA.Story.calcStageCount(p_chapter);

            // The last stage of a chapter is gated by the next chapter being unlocked rather than
            // by the previous stage's record. With 4 stages, stage 3 calls
            // Chapter_isUnlocked(p_chapter + 1).
            if (p_stage == cnt - 1)
            {
                return Chapter_isUnlocked(p_chapter + 1);
            }

            return null != Player_FENRATRA.me.Record.Find(p_chapter * 10 + p_stage - 1);
        }

        //p_chapter で解放済みの最大値を返す
        public int Stage_getMaxUnlocked(int p_chapter)
        {
            int cnt = Value_FENRATRA.Story.calcStageCount(p_chapter);

            // Returns the highest unlocked index plus one. Stage 0 always passes, so any chapter
            // with at least one stage gives at least 1. A count of zero or less skips the loop and
            // gives 0.
            for (int i = cnt - 1; i >= 0; i--)
            {
                if (Stage_isUnlocked(p_chapter, i))
                {
                    return i + 1;
                }
            }

            return 0;
        }

        //アリーナを解放しているかどうかを返す
        public bool Free_isUnlocked(int p_mode, int p_arena)
        {
            // Goes through Find, so the Free dictionary is only consulted while GameType is Free.
            // For example, mode 1 and arena 4 look up key 14.
            Record_FENRATRA rec = Find(p_mode * 10 + p_arena);

            return null != rec;
        }

        //================================================================================
        // 公開関数
        //================================================================================
        public Record_FENRATRA Find(int p_no)
        {
            Dictionary<int, Record_FENRATRA> dict = null;

            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Free)
            {
                dict = m_Dict_Free;
            }
            else if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                dict = m_Dict_Story;
            }

            // A GameType that is neither Free nor Story has no dictionary and yields null.
            if (null == dict) { return null; }

            if (dict.ContainsKey(p_no))
            {
                return dict[p_no];
            }

            return null;
        }

        public Record_FENRATRA Find_Versus(int p_chapter)
        {
            // Searches the Story dictionary regardless of the current GameType and returns the
            // first Versus record for the chapter.
            foreach (KeyValuePair<int, Record_FENRATRA> rec in m_Dict_Story)
            {
                if (rec.Value.GameMode == Game_FENRATRA.PlayMode.Versus &&
                    p_chapter == rec.Value.Story_Chapter)
                {
                    return rec.Value;
                }
            }

            return null;
        }

        //p_no をIDとしてレコードを作る
        public Record_FENRATRA Add(int p_no)
        {
            Dictionary<int, Record_FENRATRA> dict = null;
            Record_FENRATRA rec = null;

            if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Free)
            {
                dict = m_Dict_Free;
            }
            else if (Game_FENRATRA.GameType == Game_FENRATRA.PlayType.Story)
            {
                dict = m_Dict_Story;
            }

            if (null == dict) { return null; }

            // Returns the existing record when the key is present, so repeated calls for one ID
            // share a single object instead of replacing it.
            if (dict.ContainsKey(p_no))
            {
                rec = dict[p_no];
            }
            else
            {
                rec = new Record_FENRATRA();
                rec.ID = p_no;
                dict[p_no] = rec;
            }

            return rec;
        }

        public void Save()
        {
            // Free 保存
            string str_keys = string.Empty;
            // Writes the key list first so Load knows which prefixes to read. For example, keys 32
            // and 33 are stored as "32,33".
            foreach (KeyValuePair<int, Record_FENRATRA> rec in m_Dict_Free)
            {
                if (0 < str_keys.Length) { str_keys += ","; }

                str_keys += rec.Key;
            }
            Perfs_FENRATRA.SetString(SK_Record_Free_Keys, str_keys);

            foreach (KeyValuePair<int, Record_FENRATRA> rec in m_Dict_Free)
            {
                // Each field key is prefix + ID + "_" + suffix, so Free key 14's id is stored
                // under "r_f_14_id".
                P_Save(SK_Record_Free_Prefix + rec.Key + "_", rec.Value);
            }

            // Story 保存
            str_keys = string.Empty;
            foreach (KeyValuePair<int, Record_FENRATRA> rec in m_Dict_Story)
            {
                if (0 < str_keys.Length) { str_keys += ","; }

                str_keys += rec.Key;
            }
            Perfs_FENRATRA.SetString(SK_Record_Story_Keys, str_keys);

            foreach (KeyValuePair<int, Record_FENRATRA> rec in m_Dict_Story)
            {
                P_Save(SK_Record_Story_Prefix + rec.Key + "_", rec.Value);
            }
        }

        public void Load()
        {
            int room_id;
            string str_array;
            Record_FENRATRA rec;

            str_array = Perfs_FENRATRA.GetString(SK_Record_Free_Keys);
            int[] keys_Free = String_QUALARA.toArray_Int(str_array);

            for (int i = 0; i < keys_Free.Length; i++)
            {
                room_id = keys_Free[i];

                rec = new Record_FENRATRA();
                P_Load(SK_Record_Free_Prefix + room_id + "_", rec);

                // Entries already in memory are kept and the loaded copy is dropped. Neither
                // dictionary is cleared, so a repeated ID in the list or a second Load adds
                // nothing new for that ID.
                if (!m_Dict_Free.ContainsKey(room_id))
                {
                    m_Dict_Free.Add(room_id, rec);
                }
            }

            str_array = Perfs_FENRATRA.GetString(SK_Record_Story_Keys);
            int[] keys_Story = String_QUALARA.toArray_Int(str_array);

            for (int i = 0; i < keys_Story.Length; i++)
            {
                room_id = keys_Story[i];

                rec = new Record_FENRATRA();
                P_Load(SK_Record_Story_Prefix + room_id + "_", rec);

                if (!m_Dict_Story.ContainsKey(room_id))
                {
                    m_Dict_Story.Add(room_id, rec);
                }
            }
        }

        private void P_Load(string p_key, Record_FENRATRA p_rec)
        {
            // These suffixes must stay identical to those in P_Save, or saved records will read
            // back as whatever GetInt, GetString or GetFloat return for a missing key.
            p_rec.ID = Perfs_FENRATRA.GetInt(p_key + "id");
            p_rec.Arena = Perfs_FENRATRA.GetInt(p_key + "are");

            p_rec.Chara = Perfs_FENRATRA.GetString(p_key + "cha");
            
            p_rec.BestTime = Perfs_FENRATRA.GetFloat(p_key + "b-t");
            
            p_rec.Rating = Perfs_FENRATRA.GetInt(p_key + "rat");
            
            // The enums are stored as their integer values, so renumbering PlayType or PlayMode
            // changes the meaning of saved data.
            p_rec.GameType = (Game_FENRATRA.PlayType)Perfs_FENRATRA.GetInt(p_key + "g-t");
            p_rec.GameMode = (Game_FENRATRA.PlayMode)Perfs_FENRATRA.GetInt(p_key + "g-m");
            p_rec.Win = Perfs_FENRATRA.GetInt(p_key + "win");
            
            p_rec.Story_Chapter = Perfs_FENRATRA.GetInt(p_key + "s_c");
            p_rec.Story_Stage = Perfs_FENRATRA.GetInt(p_key + "s_s");
            
        }

        private void P_Save(string p_key, Record_FENRATRA p_rec)
        {
            Perfs_FENRATRA.SetInt(p_key + "id", p_rec.ID);
            Perfs_FENRATRA.SetInt(p_key + "are", p_rec.Arena);

            Perfs_FENRATRA.SetString(p_key + "cha", p_rec.Chara);

            Perfs_FENRATRA.SetFloat(p_key + "b-t", p_rec.BestTime);

            Perfs_FENRATRA.SetInt(p_key + "rat", p_rec.Rating);

            Perfs_FENRATRA.SetInt(p_key + "g-t", (int)p_rec.GameType);
            Perfs_FENRATRA.SetInt(p_key + "g-m", (int)p_rec.GameMode);
            Perfs_FENRATRA.SetInt(p_key + "win", p_rec.Win);

            Perfs_FENRATRA.SetInt(p_key + "s_c", p_rec.Story_Chapter);
            Perfs_FENRATRA.SetInt(p_key + "s_s", p_rec.Story_Stage);
        }
    }
}
