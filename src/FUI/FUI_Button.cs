/*
 * Declares the button element types, each keyed by its own XnTag and each with a default Z of -7.
 * FUI_Button builds on FUI_Base and adds two corner marker transforms once the base quad is made.
 * The other types build on FUI__Puzzle_21, _31 or _33 and differ from each other only in tag, base
 * class and which flip flags return true.
 */
using UnityEngine;
using QUALARA;

namespace FUI {

    //! @class FUI_Button
    //!按钮(使用此图接触判定)
    public class FUI_Button : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn";

        #endregion

        public override float DefaultZ {
            get {
                return -7f;
            }
        }

        /// <summary>
        /// Runs the base quad creation first, then adds child transforms named LT and RB under this
        /// element. Their positions read m_Bound as it stands after the base call.
        /// </summary>
        public override void CreateQuad(float p_z) {
            base.CreateQuad(p_z);

            // Half extents: a 100 by 40 bound gives l_w 50 and l_h 20. LT then lands at (-50, 20)
            // and RB at (100 - 50, 20 - 40) = (50, -20), the top-left and bottom-right corners of
            // a bound-sized box centred on this transform.
            float l_w = m_Bound.width / 2.0f;
            float l_h = m_Bound.height / 2.0f;
            Transform l_tr_lt = GO_QUALARA.New("LT", transform);
            l_tr_lt.localPosition = new Vector3(-l_w, l_h, 0.0f);
            Transform l_tr_rb = GO_QUALARA.New("RB", transform);
            l_tr_rb.localPosition = new Vector3(m_Bound.width - l_w, l_h - m_Bound.height, 0.0f);
        }
    }

    //! @class FUI_Button21
    //!按钮(使用此图接触判定，针对9宫格图)
    public class FUI_Button21 : FUI__Puzzle_21 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn21";

        #endregion

        public override float DefaultZ {
            get {
                return -7f;
            }
        }
    }

    //! @class FUI_Button21V
    //!按钮(使用此图接触判定，针对9宫格图，上下翻转)
    public class FUI_Button21V : FUI__Puzzle_21 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn21v";

        #endregion

        /// <summary>
        /// Overrides Flip21_V to true; otherwise the same as FUI_Button21.
        /// </summary>
        protected override bool Flip21_V => true;

        public override float DefaultZ {
            get {
                return -7f;
            }
        }
    }

    //! @class FUI_Button31
    //!按钮(使用此图接触判定，针对9宫格图)
    public class FUI_Button31 : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn31";

        #endregion

        public override float DefaultZ {
            get {
                return -7f;
            }
        }
    }

    //! @class FUI_Button31H
    //!按钮(使用此图接触判定，针对9宫格图，水平翻转)
    public class FUI_Button31H : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn31h";

        #endregion

        protected override bool Flip31_H => true;
        
        public override float DefaultZ {
            get {
                return -7f;
            }
        }
    }

    //! @class FUI_Button31HV
    //!按钮(使用此图接触判定，针对9宫格图，水平垂直翻转)
    public class FUI_Button31HV : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn31hv";

        #endregion

        protected override bool Flip31_H => true;

        /// <summary>
        /// Both flags return true, so this type flips on both axes, while FUI_Button31H flips only
        /// horizontally.
        /// </summary>
        protected override bool Flip31_V => true;

        public override float DefaultZ {
            get {
                return -7f;
            }
        }
    }

    //! @class FUI_Button33
    //!按钮(使用此图接触判定，针对9宫格图)
    public class FUI_Button33 : FUI__Puzzle_33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btn33";

        #endregion

        public override float DefaultZ {
            get {
                return -7f;
            }
        }
    }
}

//end of file
