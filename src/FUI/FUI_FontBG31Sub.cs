namespace FUI {

    //! @class FUI_FontBG31Sub
    //!素字框(文字底框，区分分辨率，分成3x1格图)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较确保在FontBg31之上，成组
    public class FUI_FontBG31Sub : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg31sub";

        #endregion

        /// <summary>
        /// -14 versus -12 for FUI_FontBG31; this gap keeps it apart.
        /// </summary>
        public override float DefaultZ {
            get {
                return -14f;
            }
        }
    }
}

//end of file
