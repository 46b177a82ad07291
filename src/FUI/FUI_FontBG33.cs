namespace FUI {

    //! @class FUI_FontBG33
    //!素字框(文字底框，区分分辨率，分成3x3格图)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较高，成组
    public class FUI_FontBG33 : FUI__Puzzle_33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg33";

        #endregion

        /// <summary>
        /// Same -12 depth as the other grouped font backgrounds.
        /// </summary>
        public override float DefaultZ {
            get {
                return -12f;
            }
        }
    }

    //! @class FUI_FontBG33Sub
    //!素字框(文字底框，区分分辨率，分成3x3格图)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较确保在FontBg33之上，成组
    public class FUI_FontBG33Sub : FUI__Puzzle_33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg33sub";

        #endregion

        /// <summary>
        /// -14 versus -12 for FUI_FontBG33, matching the other Sub and BG2 variants.
        /// </summary>
        public override float DefaultZ {
            get {
                return -14f;
            }
        }
    }
}

//end of file
