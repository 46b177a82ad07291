/*
 * Declares two button-effect element types, one on FUI_Base and one on FUI__Puzzle_21. They differ
 * from their bases only in their XML tag and a default Z of -13.
 */
using UnityEngine;
using QUALARA;

namespace FUI {

    //! @class FUI_BtnFx
    //!本图(同Background)由上层Button触发重新绘制
    public class FUI_BtnFx : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "btnfx";

        #endregion

        public override float DefaultZ {
            get {
                return -13f;
            }
        }
    }

    //! @class FUI_BtnFx21
    //!本图(按钮特效)由上层Button触发重新绘制(针对9宫格图)
    public class FUI_BtnFx21 : FUI__Puzzle_21 {

        #region static & constant

        //! XML标签
        public const string XnTag = "btnfx21";

        #endregion

        public override float DefaultZ {
            get {
                return -13f;
            }
        }
    }
}

//end of file
