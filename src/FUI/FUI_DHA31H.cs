/*
 * Declares a half-frame element type on FUI__Puzzle_31 with Flip31_H set to true, its own XML tag
 * and a default Z of -11.
 */
namespace FUI {

    //! @class FUI_DHA31H
    //!通用两半黑框(用于嵌入形式的图像，水平翻转，无背景色)
    public class FUI_DHA31H : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dha31h";

        #endregion

        protected override bool Flip31_H => true;

        public override float DefaultZ {
            get {
                return -11f;
            }
        }
    }
}

//end of file
