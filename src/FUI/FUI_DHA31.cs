namespace FUI {

    //! @class FUI_DHA31
    //!通用两半黑框(用于嵌入形式的图像，无背景色)
    public class FUI_DHA31 : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dha31";

        #endregion

        /// <summary>
        /// Depth -11, shared with FUI_DHA31H so both halves layer alike.
        /// </summary>
        public override float DefaultZ {
            get {
                return -11f;
            }
        }
    }
}

//end of file
