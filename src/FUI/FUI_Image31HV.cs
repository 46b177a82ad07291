namespace FUI {

    //! @class FUI_Image31HV
    //!通用图像(区分分辨率，分成3x1格图，水平翻转、垂直翻转)
    //!功能 = 网格方式 + 渲染顺序在股线框shadow之下
    public class FUI_Image31HV : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "img31hv";

        #endregion

        /// <summary>
        /// Both flips set, mirroring the 3x1 pieces on both axes.
        /// </summary>
        protected override bool Flip31_H => true;

        protected override bool Flip31_V => true;

        public override float DefaultZ {
            get {
                return -6f;
            }
        }
    }
}

//end of file
