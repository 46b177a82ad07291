namespace FUI {

    //! @class FUI_Icon
    //!图标
    //!功能 = 纯网格方式 + 渲染顺序较高
    public class FUI_Icon : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "icon";

        #endregion

        /// <summary>
        /// Depth -18, shared by FUI_Icon21 and FUI_Icon31.
        /// </summary>
        public override float DefaultZ {
            get {
                return -18f;
            }
        }
    }

    //! @class FUI_Icon21
    //!图标(2x1格图)
    //!功能 = 纯网格方式 + 渲染顺序较高
    public class FUI_Icon21 : FUI__Puzzle_21 {

        #region static & constant

        //! XML标签
        public const string XnTag = "icon21";

        #endregion

        /// <summary>
        /// Kept equal to FUI_Icon.DefaultZ.
        /// </summary>
        public override float DefaultZ {
            get {
                return -18f;
            }
        }
    }

    //! @class FUI_Icon31
    //!图标(图标类图片3x1格图)
    //!功能 = 纯网格方式 + 渲染顺序较高
    public class FUI_Icon31 : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "icon31";

        #endregion

        public override float DefaultZ {
            get {
                return -18f;
            }
        }
    }

    //! @class FUI_IconSub
    //!图标(图标类图片，不自动设置于一组中)
    //!功能 = 纯网格方式 + 渲染顺序较高
    public class FUI_IconSub : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "iconsub";

        #endregion

        /// <summary>
        /// -19, one step from the -18 of grouped icons, so ungrouped icons keep a separate layer.
        /// </summary>
        public override float DefaultZ {
            get {
                return -19f;
            }
        }
    }
}

//end of file
