namespace FUI {

    //! @class FUI_Font
    //!素字(image方式显示的文字字符，依据图片尺寸自动分割，区分分辨率，顶级文字)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较高，非成组
    public class FUI_Font : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "font";

        #endregion

        /// <summary>
        /// Depth -15, between the font backgrounds (-12, -14) and icons (-18).
        /// </summary>
        public override float DefaultZ {
            get {
                return -15f;
            }
        }
    }
}

//end of file
