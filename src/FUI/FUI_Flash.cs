/*
 * Declares the window flash element types: one on FUI_Base and two on FUI__Puzzle_31, the second
 * with Flip31_H set to true. Each has its own XML tag and a default Z of -20, the most negative in
 * these files after FUI_Mask's -22.
 */
namespace FUI {

    //! @class FUI_Flash
    //!窗口自身的Flash
    public class FUI_Flash : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "flash";

        #endregion

        public override float DefaultZ {
            get {
                return -20f;
            }
        }
    }

    //! @class FUI_Flash31
    //!窗口自身的Flash(3x1格图)
    public class FUI_Flash31 : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "flash31";

        #endregion

        public override float DefaultZ {
            get {
                return -20f;
            }
        }
    }

    //! @class FUI_Flash31H
    //!窗口自身的Flash(3x1格图，水平翻转)
    public class FUI_Flash31H : FUI__Puzzle_31 {

        #region static & constant

        //! XML标签
        public const string XnTag = "flash31h";

        #endregion

        /// <summary>
        /// Only this flag and the tag separate FUI_Flash31H from FUI_Flash31.
        /// </summary>
        protected override bool Flip31_H => true;

        public override float DefaultZ {
            get {
                return -20f;
            }
        }
    }
}

//end of file
