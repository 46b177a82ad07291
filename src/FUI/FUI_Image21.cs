namespace FUI {

    //! @class FUI_Image21
    //!通用图像(区分分辨率，分成2x1格图)
    //!功能 = 网格方式 + 渲染顺序在股线框shadow之下
    public class FUI_Image21 : FUI__Puzzle_21 {

        #region static & constant

        //! XML标签
        public const string XnTag = "img21";

        #endregion

        /// <summary>
        /// Depth -6, shared by all image variants.
        /// </summary>
        public override float DefaultZ {
            get {
                return -6f;
            }
        }
    }
}

//end of file
