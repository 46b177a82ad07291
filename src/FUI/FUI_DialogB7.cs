namespace FUI {

    //! @class FUI_DialogB7
    //!针对基础宽16字符，高度直接设定每格32像素，的通用框体
    public class FUI_DialogB7 : FUI__Puzzle_b7 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlgb7";

        #endregion

        /// <summary>
        /// Same depth -2 as the other dialog frames.
        /// </summary>
        public override float DefaultZ {
            get {
                return -2f;
            }
        }
    }
}

//end of file
