namespace FUI {

    //! @class FUI_DialogAcs
    //!框体上的装饰品，本图渲染顺序在一个FlashExt之上，即在所有装饰和控件之下
    //!功能 = Texture方式 + Mesh渲染顺序较低
    public class FUI_DialogAcs : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "da";

        #endregion

        /// <summary>
        /// Depth -5, between the dialog frames at -2 and buttons at -7.
        /// </summary>
        public override float DefaultZ {
            get {
                return -5f;
            }
        }
    }
}

//end of file
