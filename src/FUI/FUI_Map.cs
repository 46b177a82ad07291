using System.Collections.Generic;
using UnityEngine;

//! @namespace FUI
//!功能 = 对UI部件的管理
//!内含类型{Manager / Window / Part / Automatic}
//!定义部件{FUI_Factory}, 类型约束{View, Controller, Syner}, 基础类型{Base}, 调参标签结构{XmlParam}
//!具体{View: FlowerTest等}
//!具体{Controller: Button, Dialog, Background等}
//!具体{Syner: Map}
namespace FUI {

    //! @class FUI_Map
    //!图片的映射类，定义了区域划分
    public class FUI_Map {

        #region variable

        //! 区域划分字典
        public Dictionary<string, FUI_Area> m_Dict;

        //! 用于加载的路径名字
        public string Path;

        #endregion

        #region constructor

        public FUI_Map() {
            m_Dict = new Dictionary<string, FUI_Area>();
        }

        /// <summary>
        /// Builds a new dictionary from p_val's entries, so adding or removing keys here leaves
        /// p_val's dictionary alone. p_val must not be null.
        /// </summary>
        public FUI_Map(FUI_Map p_val) {
            m_Dict = new Dictionary<string, FUI_Area>(p_val.Dict);
            Path = p_val.Path;
            TexW = p_val.TexW;
            TexH = p_val.TexH;
            TexX = p_val.TexX;
            TexY = p_val.TexY;
            ImgW = p_val.ImgW;
            ImgH = p_val.ImgH;
        }

        #endregion

        #region properties

        //! 渲染图像的渲染纹理RenderTexture
        public static RenderTexture RT {
            // Static, so one render texture is shared by every map.
            get;
            set;
        }

        //! 分图的宽
        public int TexW {
            get;
            set;
        }

        //! 分图的高
        public int TexH {
            get;
            set;
        }

        //! 分图的自然的宽 X
        public int TexX {
            get;
            set;
        }

        //! 分图的自然的宽 Y
        public int TexY {
            get;
            set;
        }

        //! 整张图的宽，从FUI_Config传入供删除与重置使用
        public int ImgW {
            get;
            set;
        }

        //! 整张图的高，从FUI_Config传入供删除与重置使用
        public int ImgH {
            get;
            set;
        }

        //! 区域划分字典
        public Dictionary<string, FUI_Area> Dict {
            get {
                return m_Dict;
            }
            // Accepts null; Clear would then throw.
            set {
                m_Dict = value;
            }
        }

        #endregion

        #region function

        //! 外界用
        public void Clear() {
            // Empties only the area dictionary; Path and all sizes are kept.
            m_Dict.Clear();
        }

        #endregion
    }
}

//end of file
