/*
 * Declares two text-backing frame types on FUI__Puzzle_31, both with a default Z of -12.
 * FUI_FontBG31H sets Flip31_H to true, and FUI_FontBG31HV sets both Flip31_H and Flip31_V to true.
 */
namespace FUI {

    //! @class FUI_FontBG31H
    //!素字框(文字底框，区分分辨率，分成3x1格图，左右翻转)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较高，成组
    public class FUI_FontBG31H : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg31h";

        #endregion

        protected override bool Flip31_H => true;

        public override float DefaultZ {
            get {
                return -12f;
            }
        }
    }

    //! @class FUI_FontBG31HV
    //!素字框(文字底框，区分分辨率，分成3x1格图，左右翻转，上下翻转)
    //!功能 = 纯网格方式 + 渲染顺序在flash之上+等级较高，成组
    public class FUI_FontBG31HV : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "fbg31hv";

        #endregion

        protected override bool Flip31_H => true;

        /// <summary>
        /// With Flip31_V also true, this type flips on both axes, while FUI_FontBG31H flips only
        /// horizontally.
        /// </summary>
        protected override bool Flip31_V => true;

        public override float DefaultZ {
            get {
                return -12f;
            }
        }
    }
}

//end of file
