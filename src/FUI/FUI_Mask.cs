using UnityEngine;

namespace FUI {

    //! @class FUI_Mask
    //!半透明的遮罩 (用于内容弹窗显示时的遮罩)
    public class FUI_Mask : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "mask";

        #endregion

        /// <summary>
        /// Depth -22, the most negative value among these classes.
        /// </summary>
        public override float DefaultZ {
            get {
                return -22f;
            }
        }
    }
}

//end of file
