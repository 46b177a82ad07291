namespace FUI {

    //! @class FUI_Img
    //!通用图像
    //!功能 = Texture方式 + 渲染顺序在股线框shadow之下
    public class FUI_Img : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "img";

        #endregion

        /// <summary>
        /// Same -6 depth as the sliced images.
        /// </summary>
        public override float DefaultZ {
            get {
                return -6f;
            }
        }
    }
}

//end of file
