/*
 * Handles the redeem-code screen. Init creates a temporary GameObject carrying this component,
 * whose OnGUI draws a text field over the 3D input box. Pressing OK checks the typed code. A
 * recognised code grants its bonus only while its Present_* flag is 0, and then sets and saves the
 * flag. The screen then shows either the reward or an invalid-code message; closing the reward
 * returns to Setup_Enter. m_DispGUI gates the drawing and is switched off while a message is up.
 */
using UnityEngine;
using QUALARA;
using static QUALARA.UICore;
namespace FENRATRA{
    public class UIEV_Exchange : MonoBehaviour {
        #region Var
        static private string m_Password;
        static private Rect m_Rect_Password;
        static readonly GUIStyle m_Style=new GUIStyle();
        static Transform m_TF;
        public static bool isActive{
            get{return !m_DispGUI;}
        }
        static bool m_DispGUI=false;
        #endregion

        #region Override
        private void OnGUI() {
            if (!m_DispGUI) return;
            m_Password=GUI.TextArea(m_Rect_Password, m_Password, m_Style);
        }
        #endregion

        #region Init_Cleanup
        public static void Init() {
            Vector3 v_pos_lt=Vector3.zero;
            Vector3 v_pos_rb=Vector3.zero;

            GRT_UI_FENRATRA.Overlay("setup_1", null, false);
            m_Password=string.Empty;

            m_TF=GO_QUALARA.New("Exchange_Input", null);
            m_TF.gameObject.AddComponent<UIEV_Exchange>();
            UI3D.Exchange.Show();

            UI3D.Exchange.Btn.InputBox.Hide();
            UI3D.Exchange.Btn.OK.E_Click=new Clickable.Delegate.D_Touch(E_Click);

            // The corners come from child transforms named lt and rb, matched case-insensitively.
            // If either child is missing, its position stays zero.
            GO_QUALARA.Traversal_TF(UI3D.Exchange.Btn.InputBox.TF, delegate(Transform p_tf) {
                switch (p_tf.name.ToLower()) {
                    case "lt": v_pos_lt=p_tf.position; break;
                    case "rb": v_pos_rb=p_tf.position; break;
                }
                return true;
            });
            int v_height=(int)Mathf.Abs(v_pos_rb.y-v_pos_lt.y);
            // Example: with a 1280×720 screen, lt at (-200, 50) and rb at (200, -10), the height
            // is 60 and the rect is (440, 350, 400, 60).
            m_Rect_Password=new Rect(v_pos_lt.x+Screen.width/2, v_pos_lt.y+Screen.height/2-v_height, v_pos_rb.x-v_pos_lt.x, v_height);
            m_Style.normal.textColor=Color.white;
            m_Style.fontSize=52;
            m_DispGUI=true;
        }
        static void P_Cleanup() {
            m_DispGUI=false;
            if (null != m_TF) {
                GO_QUALARA.Destroy(m_TF.gameObject);
                m_TF=null;
            }
            UIEV_FX.Fade_Direct(0, false);
            UI3D.Exchange.Hide();
            Main_FENRATRA.Step=Main_FENRATRA.MainStep.Setup_Enter;
        }
        public static void Back() {
            P_Cleanup();
        }
        #endregion

        #region Event
        private static void E_Click(Clickable p_tgt) {

            bool v_shown=false;
            MessageData_FENRATRA v_md=null;
            m_DispGUI=false; UIEV_FX.Fade_Direct(0.9f, false);

            // Matching ignores case. An empty or unknown code, or one already redeemed, leaves
            // v_shown false and leads to the invalid-code message.
            switch (m_Password.ToLower()) {
                case "ilovemoney":
                    if (0==Player_FENRATRA.me.Data.Present_Gold) {
                        v_md=new MessageData_FENRATRA(MessageDescrip_FENRATRA.Present_Gold, new object[] { MessageBonusType_FENRATRA.Gold, 500000 });
                        // The added amount is read back from the message data, so what is granted
                        // always equals what the message lists (500000 gold here).
                        Player_FENRATRA.me.Data.Gold+=v_md.Ary_Bonus[0].Count;
                        Player_FENRATRA.me.Data.Present_Gold=1;
                        // Sets the flag in memory and also stores it under its own key, so the
                        // code stays spent.
                        Perfs_FENRATRA.SetInt("u_d_p_g", 1);
                        v_shown=true;
                    }
                    break;
                case "woyaodaojv":
                    if (0==Player_FENRATRA.me.Data.Present_Item) {
                        v_md=new MessageData_FENRATRA(MessageDescrip_FENRATRA.Present_Item, new object[] {
                            MessageBonusType_FENRATRA.Boost, 6, MessageBonusType_FENRATRA.Missile, 6, MessageBonusType_FENRATRA.Shield, 6, MessageBonusType_FENRATRA.Stealth, 6});
                        Player_FENRATRA.me.Boost.Count+=v_md.Ary_Bonus[0].Count;
                        Player_FENRATRA.me.Missile.Count+=v_md.Ary_Bonus[1].Count;
                        Player_FENRATRA.me.Shield.Count+=v_md.Ary_Bonus[2].Count;
                        Player_FENRATRA.me.Stealth.Count+=v_md.Ary_Bonus[3].Count;
                        Player_FENRATRA.me.Data.Present_Item=1;
                        Perfs_FENRATRA.SetInt("u_d_p_i", 1);
                        v_shown=true;
                    }
                    break;
                case "shishishouqi":
                    if (0==Player_FENRATRA.me.Data.Present_Medal) {
                        v_md=new MessageData_FENRATRA(MessageDescrip_FENRATRA.Present_Medal, new object[] { MessageBonusType_FENRATRA.Medal, 20 });
                        Player_FENRATRA.me.Data.Medal+=v_md.Ary_Bonus[0].Count;
                        Player_FENRATRA.me.Data.Present_Medal=1;
                        Perfs_FENRATRA.SetInt("u_d_p_m", 1);
                        v_shown=true;
                    }
                    break;
            }

            if (!v_shown) {
                MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.InvalidCode));
                MessageS_FENRATRA.Run(E_InvalidCode);
            } else {
                Message_FENRATRA.Add(v_md);
                Message_FENRATRA.Run(E_End, false);
            }
        }
        private static void E_End(int p_cnt) {
            P_Cleanup();
        }
        /// <summary>
        /// Keeps the typed text and shows the field again so the player can correct it.
        /// </summary>
        private static void E_InvalidCode(int p_cnt) {
            m_DispGUI=true; UIEV_FX.Fade_Direct(0, false);
        }
        #endregion
    }
}
