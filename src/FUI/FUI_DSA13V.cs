/*
 * Declares a three-cell frame element type on FUI__Puzzle_13 with Flip13_V set to true, its own
 * XML tag and a default Z of -5.
 */
namespace FUI {

    //! @class FUI_DSA13V
    //!通用竖向3格图框，无背景色
    public class FUI_DSA13V : FUI__Puzzle_13 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dsa13v";

        #endregion

        protected override bool Flip13_V => true;

        public override float DefaultZ {
            get {
                return -5f;
            }
        }
    }
}

//end of file
