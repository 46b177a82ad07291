/*
 * Declares the dialog frame element types, each with its own XML tag and, except FUI_Dialog33Sub,
 * a default Z of -2. Most differ only in base class and flip flags. FUI_Dialog2 adds LT and RB
 * corner transforms the same way FUI_Button does. FUI_Dialog77 replaces both quad and mesh
 * creation: CreateQuad computes the layout and stores it in CQ_ fields on the FUI_Base of the
 * created GameObject, and CreateMesh later rebuilds the geometry from those fields.
 */
using UnityEngine;
using QUALARA;

namespace FUI {

    //! @class FUI_Dialog
    //!通用框体
    public class FUI_Dialog : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg";

        #endregion

        public override float DefaultZ {
            get {
                return -2f;
            }
        }
    }

    //! @class FUI_Dialog13V
    //!竖向3格图框
    public class FUI_Dialog13V : FUI__Puzzle_13 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg13v";

        #endregion

        protected override bool Flip13_V => true;

        public override float DefaultZ {
            get {
                return -2f;
            }
        }
    }

    //! @class FUI_Dialog2
    //!通用框体(触屏检测使用自定义矩形)
    public class FUI_Dialog2 : FUI_Base {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg2";

        #endregion

        public override float DefaultZ {
            get {
                return -2f;
            }
        }

        public override void CreateQuad(float p_z) {
            base.CreateQuad(p_z);

            // Same corner layout as FUI_Button: a 200 by 100 bound gives LT at (-100, 50) and RB
            // at (200 - 100, 50 - 100) = (100, -50).
            float l_w = m_Bound.width / 2.0f;
            float l_h = m_Bound.height / 2.0f;
            Transform l_tr_lt = GO_QUALARA.New("LT", transform);
            l_tr_lt.localPosition = new Vector3(-l_w, l_h, 0.0f);
            Transform l_tr_rb = GO_QUALARA.New("RB", transform);
            l_tr_rb.localPosition = new Vector3(m_Bound.width - l_w, l_h - m_Bound.height, 0.0f);
        }
    }

    //! @class FUI_Dialog33
    //!9格图方框
    public class FUI_Dialog33 : FUI__Puzzle_33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg33";

        #endregion

        /// <summary>
        /// A new virtual member, not an override of a base flag. It defaults to false, and
        /// FUI_Dialog33Sub does not override it.
        /// </summary>
        protected virtual bool FlipHV => false;

        public override float DefaultZ {
            get {
                return -2f;
            }
        }
    }

    //! @class FUI_Dialog33H
    //!9格图方框(左右翻转)
    public class FUI_Dialog33H : FUI__Puzzle_33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg33h";

        #endregion

        /// <summary>
        /// FUI_Dialog33H derives from FUI__Puzzle_33 directly rather than from FUI_Dialog33, so it
        /// has no FlipHV and sets only the base's FlipH to true.
        /// </summary>
        protected override bool FlipH => true;

        public override float DefaultZ {
            get {
                return -2f;
            }
        }
    }

    //! @class FUI_Dialog33HV
    //!9格图方框(左右翻转，上下翻转)
    public class FUI_Dialog33HV : FUI__Puzzle_33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg33hv";

        #endregion

        protected override bool FlipH => true;

        protected override bool FlipV => true;

        public override float DefaultZ {
            get {
                return -2f;
            }
        }
    }

    //! @class FUI_Dialog33Sub
    //!通用框体(子窗口专用)
    public class FUI_Dialog33Sub : FUI_Dialog33 {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg33sub";

        #endregion

        /// <summary>
        /// Inherits everything from FUI_Dialog33 except the tag and this Z, which is -3 instead of
        /// -2.
        /// </summary>
        public override float DefaultZ {
            get {
                return -3f;
            }
        }
    }

    //! @class FUI_Dialog77
    //!15格分割的框
    public class FUI_Dialog77 : FUI__Puzzle {

        #region static & constant

        //! XML标签
        public const string XnTag = "dlg77";

        #endregion

        public override float DefaultZ {
            get {
                return -2f;
            }
        }

        //virtual override

        public override void CreateQuad(float p_z) {
            // getBound_dlg77 yields the map for the quad and, through out parameters, fills XNT_TD
            // and a sub-map. The sub-map then replaces the MeshCreation's Map, so P_createQuad_77
            // reads TexX and TexY from it.
            var l_map = getBound_dlg77(XNT_Texture, out XNT_TD, out var l_subMap);
            var l_mc = P_CreateQuad(p_z, l_map);
            l_mc.Map = l_subMap;
            var l_pos = P_createQuad_77(l_mc);
            P_postCreate(l_pos);
        }

        //==============================
        //实现

        private static Vector3 P_createQuad_77(MeshCreation p_mc) {
            int l_texX;
            int l_texY;
            int l_countX;
            int l_countY;
            // P_createQuad_Multi returns the position and, through its out parameters, the texture
            // origin and the cell counts stored below.
            var l_pos = P_createQuad_Multi(p_mc, out l_texX, out l_texY,
                out l_countX, out l_countY);
            //retriving main bg draw data
            var l_drawBG = p_mc.GO.GetComponent<FUI_Base>();
            // The values are stored on the FUI_Base found on the MeshCreation's GameObject so that
            // CreateMesh can rebuild the geometry later. The quad rectangles are kept as a string
            // through P_RectAA2String and read back with P_String2RectAA.
            l_drawBG.CQ_Geo = p_mc.Bound.Raw;
            l_drawBG.CQ_UV = new Rect(l_texX, l_texY, p_mc.Map.TexX, p_mc.Map.TexY);
            l_drawBG.CQ_TD = new Vector2(l_countX, l_countY);
            l_drawBG.CQ_Pos = l_pos;
            l_drawBG.CQ_Quad = P_RectAA2String(p_mc.AA_Quad);
            // The real position is kept in CQ_Pos, so CreateQuad passes a zero vector to
            // P_postCreate, and CreateMesh hands the stored position to Generate instead.
            return Vector3.zero;
        }

        public override void CreateMesh() {
            var l_mat = P_takeMtrl();
            // CQ_UV and CQ_TD are float-based Rect and Vector2 values, so they are cast back to
            // int. They hold the integer texture origin, the TexX/TexY size and the cell counts
            // written in P_createQuad_77.
            var l_gemo = Geometry_QUALARA.creatQuad_77(CQ_Geo
                , (int)CQ_UV.x, (int)CQ_UV.y, (int)CQ_UV.width, (int)CQ_UV.height
                , (int)CQ_TD.x, (int)CQ_TD.y
                , P_String2RectAA(CQ_Quad));
            m_Rend = Geometry_QUALARA.Generate(l_gemo, gameObject, l_mat, CQ_Pos);
            // When Generate returns null, no material is assigned, but P_Attach and CreateMesh_Sub
            // still run.
            if (null != m_Rend) {
                m_Rend.sharedMaterial = l_mat;
            }
            //attach
            P_Attach();
            CreateMesh_Sub();
        }
    }
}

//end of file
