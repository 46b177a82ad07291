namespace FUI {

    //! @class FUI_FontBG
    //!素字框(文字底框，区分分辨率)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较高，成组
    public class FUI_FontBG : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg";

        #endregion

        /// <summary>
        /// Depth -12 for grouped font backgrounds; the 2x1, 3x1 and 3x3 variants use the same
        /// value.
        /// </summary>
        public override float DefaultZ {
            get {
                return -12f;
            }
        }
    }

    //! @class FUI_FontBG2
    //!素字框(文字底框，区分分辨率)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较确保在FontBg1之上，非成组
    public class FUI_FontBG2 : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg2";

        #endregion

        /// <summary>
        /// -14 versus -12 for FUI_FontBG; the class comment relies on this gap to keep it above
        /// FUI_FontBG.
        /// </summary>
        public override float DefaultZ {
            get {
                return -14f;
            }
        }
    }
}

//end of file
