namespace FUI {

    //! @class FUI_Image31H
    //!通用图像(区分分辨率，分成3x1格图，水平翻转)
    //!功能 = 网格方式 + 渲染顺序在股线框shadow之下
    public class FUI_Image31H : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "img31h";

        #endregion

        /// <summary>
        /// Only difference from FUI_Image31: horizontal flip.
        /// </summary>
        protected override bool Flip31_H => true;

        public override float DefaultZ {
            get {
                return -6f;
            }
        }
    }
}

//end of file
