namespace FUI {

    //! @class FUI_Image31
    //!通用图像(区分分辨率，分成3x1格图)
    //!功能 = 网格方式 + 渲染顺序在股线框shadow之下
    public class FUI_Image31 : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "img31";

        #endregion

        /// <summary>
        /// Depth -6, as for the other images.
        /// </summary>
        public override float DefaultZ {
            get {
                return -6f;
            }
        }
    }
}

//end of file
