namespace FUI {

    //! @class FUI_FontBG21
    //!素字框(文字底框，区分分辨率，分成2x1格图)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较高，成组
    public class FUI_FontBG21 : FUI__Puzzle_21 {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg21";

        #endregion

        /// <summary>
        /// Same -12 depth as FUI_FontBG.
        /// </summary>
        public override float DefaultZ {
            get {
                return -12f;
            }
        }
    }
}

//end of file
