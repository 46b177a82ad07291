/*
 * Loads an arena prefab from an asset bundle and prepares it for play. P_InitMapping builds a
 * table from node type names to materials, atlas rectangles and combine groups for the stage
 * chosen by Current. A traversal then hands every transform to E_Node_Arena, which assigns
 * materials, remaps UVs, queues meshes for merging and handles border, point, range and water
 * nodes. P_Init merges each queued group into one mesh and destroys the sources. Range rectangles
 * collected while loading feed STR, which copies backdrop templates into grid cells. Current, and
 * Cam for water, must be set before Load, and Unload tears the static state down again.
 */
using UnityEngine;
using System.Collections.Generic;
using QUALARA;
using System;

namespace FENRATRA
{
    /// <summary>
    /// Holds only static state; the public constructor creates no per-instance data, so every
    /// member is used through the type name.
    /// </summary>
    public class Arena_FENRATRA
    {
        public Arena_FENRATRA() {}
        /// <summary>
        /// Handed to a Water component that E_Node_Arena adds on stage 0; Unload resets it to null.
        /// </summary>
        public static Camera Cam { get; set; }
        /// <summary>
        /// Stage selector read by P_InitMapping, E_Node_Arena and P_Init, so it must be set before
        /// Load. The mapping, UV remapping, water setup and lighting all branch on it. Values 0 to
        /// 5 have cases; any other value leaves the mapping empty.
        /// </summary>
        public static int Current { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// backdrop element
        ////////////////////////////////////////////////////////////////////////////////////////
        public class Sampler
        {
            /// <summary>
            /// Records a backdrop template and its ground footprint: the mesh bound's x extent
            /// times localScale.x and its z extent times localScale.y. For example, extents 2 and 4
            /// with scale (3, 1, 1) give Bound (6, 4). Each construction also widens the shared
            /// MaxBound, which sets the cell size for every range. A template without a MeshFilter
            /// gets a zero Bound and leaves MaxBound unchanged.
            /// </summary>
            public Sampler(Transform p_tf)
            {
                TF = p_tf;

                Vector3 _min, _max;
                MeshFilter _mf = p_tf.GetComponent<MeshFilter>();
                if (null == _mf) {
                    this.Bound = default(Vector2);
                    return;
                }

                _min = _mf.mesh.bounds.min;
                _max = _mf.mesh.bounds.max;
                this.Bound = new Vector2((_max.x - _min.x), (_max.z - _min.z));
                this.Bound.x *= p_tf.localScale.x;
                this.Bound.y *= p_tf.localScale.y;

                MaxBound.x = Mathf.Max(MaxBound.x, Bound.x);
                MaxBound.y = Mathf.Max(MaxBound.y, Bound.y);
            }

            public Transform TF;
            public Vector2 Bound;

            /// <summary>
            /// Largest x and y of every Bound built so far. It only grows and nothing in this class
            /// resets it, so templates from an earlier Init still count.
            /// </summary>
            public static Vector2 MaxBound = default(Vector2);
        }

        /// <summary>
        /// Backdrop spawner. Init collects template children, Add receives one rectangle per range
        /// node during Load, and each Implant call places at most one copy into every rectangle.
        /// </summary>
        public class STR
        {
            /// <summary>
            /// Ground rectangles whose x comes from world x and whose y comes from world z. Entries
            /// accumulate across loads, since nothing in this class removes them.
            /// </summary>
            public static List<Rect> List_Range = new List<Rect>();
            public static List<Sampler> List_Sampler = new List<Sampler>();

            /// <summary>
            /// Number of completed Implant calls; it picks the grid cell that the next call fills
            /// in every range.
            /// </summary>
            private static int Count_Implant;
            private static int Count_Object;

            /// <summary>
            /// Rotates through List_Sampler so that successive Implant calls use successive
            /// templates.
            /// </summary>
            private static int Index_Sampler;

            //////////////////////////////////////////////////////////////////////////////////////
            /// 
            //////////////////////////////////////////////////////////////////////////////////////
            private static Transform TF_Group;

            //////////////////////////////////////////////////////////////////////////////////////
            /// public interface
            //////////////////////////////////////////////////////////////////////////////////////
            public static void Init()
            {
                // Templates are the direct children of a root object named Sampler. Without that
                // object Init returns early, leaving List_Sampler empty and TF_Group unset, and
                // Implant then returns 0. Calling Init again appends the same children once more
                // and creates a second Samples group.
                GameObject _go = GameObject.Find("/Sampler");
                if (null == _go) {
                    return;
                }

                foreach(Transform _tf in _go.transform) {
                    List_Sampler.Add(new Sampler(_tf));
                }

                // Spawned copies are parented under this new group object.
                _go = new GameObject("Samples");
                TF_Group = _go.transform;
            }

            public static void Add(Vector3 p_min, Vector3 p_max, Vector3 p_pos)
            {
                // Turns local mesh bounds into a ground rectangle by adding the node position; y
                // is ignored and z becomes the rect's y. Example: min (-5,0,-2), max (5,0,2) and
                // position (10,0,20) give a rect from (5,18) to (15,22).
                Rect _rect = Rect.MinMaxRect(p_min.x + p_pos.x, p_min.z + p_pos.z, p_max.x + p_pos.x, p_max.z + p_pos.z);
                List_Range.Add(_rect);
            }

            /// <summary>
            /// Places one copy of the current template in the next free cell of every range and
            /// returns how many copies were made. Init must have supplied templates and a Load must
            /// have supplied ranges beforehand.
            /// </summary>
            public static int Implant()
            {
                int i;
                int _c = 0;

                if (List_Sampler.Count == 0) {
                    return 0;
                }

                // Every range uses the same template within one call. A range reports false once
                // its grid is full, so the return value counts only the copies made.
                for(i=0; i<List_Range.Count; i++) {
                    Sampler _samp = List_Sampler[Index_Sampler];

                    if (P_Implant(i, _samp)) {
                        Count_Object++;
                        _c++;
                    }
                }

                // Advances the cell index even when no range had room, so later calls keep
                // returning 0 once every grid is full.
                Count_Implant++;

                // Wraps to the first template after the last one.
                Index_Sampler++;
                if (Index_Sampler >= List_Sampler.Count) {
                    Index_Sampler = 0;
                }

                return _c;
            }
            //////////////////////////////////////////////////////////////////////////////////////

            //////////////////////////////////////////////////////////////////////////////////////
            /// P
            /// \param p_idx: Index of range rect
            //////////////////////////////////////////////////////////////////////////////////////
            private static bool P_Implant(int p_idx, Sampler p_samp)
            {
                // Splits the range into cells of MaxBound size, with at least one cell per axis.
                // It then fills the cell numbered Count_Implant row by row.
                int _idx_w, _idx_h;
                int _count_w, _count_h;
                GameObject _go;

                Rect _range = List_Range[p_idx];

                // Truncating division: a 100 by 40 range with MaxBound (20,10) gives 5 columns and
                // 4 rows.
                _count_w = (int)(_range.width / Sampler.MaxBound.x);
                _count_h = (int)(_range.height / Sampler.MaxBound.y);

                if(_count_w < 1) {
                    _count_w = 1;
                }
                if(_count_h < 1) {
                    _count_h = 1;
                }

                // With 5 columns, Count_Implant 7 maps to column 2, row 1. At 20 the row is 4,
                // which equals the row count, so the range is full.
                _idx_w = Count_Implant % _count_w;
                _idx_h = Count_Implant / _count_w;
     
                if (_idx_h >= _count_h) {
                    return false;
                }

                Vector3 _pos;

                _pos = new Vector3();
                // Cell corner in world space: for column 2, row 1 above, x = xMin + 40 and z =
                // yMin + 10, while y stays 0.
                _pos.x = _range.xMin + _idx_w * Sampler.MaxBound.x;
                _pos.z = _range.yMin + _idx_h * Sampler.MaxBound.y;

                // The copy's renderer is enabled whatever the template's state. The copy is also
                // marked static and named with the cell counter.
                _go = (GameObject)GameObject.Instantiate(p_samp.TF.gameObject);
                _go.name = p_samp.TF.name  + "_" + Count_Implant;
                _go.GetComponent<Renderer>().enabled = true;
                _go.isStatic = true;

                Transform _tf;

                _tf = _go.transform as Transform;
                // Only position is set, so the copy keeps the template's rotation and scale.
                _tf.position = _pos;
                // Setting the parent after the position keeps the world position.
                _tf.parent = TF_Group;

                return true;
            }
            //////////////////////////////////////////////////////////////////////////////////////

        }//end class STR
        ////////////////////////////////////////////////////////////////////////////////////////
        /// end backdrop element
        ////////////////////////////////////////////////////////////////////////////////////////
        public const int Count = 5;

        /// <summary>
        /// Returns the transform registered for a start index by P_Proc_Point during the last Load,
        /// or null when no node had that index.
        /// </summary>
        public static Transform getBeginPoint(int p_val)
        {
            if (!m_Dict_StartPoint.ContainsKey(p_val)) {
                return null;
            }

            return m_Dict_StartPoint[p_val];
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        /// private interface
        //////////////////////////////////////////////////////////////////////////////////////////
        private const string Prefix_Border = "border";
        /// <summary>
        /// Prefixes compared in E_Node_Arena with the first underscore-separated part of a
        /// lower-cased node name.
        /// </summary>
        private const string Prefix_Point = "point";
        private const string Prefix_Range = "range";
        private const string Prefix_Water = "water";

        /// <summary>
        /// Matched at the beginning of the text after "point_", followed by the start index.
        /// </summary>
        private const string Pattern_Start = "start";

        //////////////////////////////////////////////////////////////////////////////////////////
        /// 
        //////////////////////////////////////////////////////////////////////////////////////////
        // m_Dict_StartPoint -> index, tform
        private static Dictionary<int, Transform> m_Dict_StartPoint = new Dictionary<int, Transform>();
        //////////////////////////////////////////////////////////////////////////////////////////
        private static int m_Index_Point;
        /// <summary>
        /// Countdown for the point-target blink. Framemove subtracts frame time from it and refills
        /// it from m_TimeLimit_Point once it reaches zero.
        /// </summary>
        private static float m_Time_Point = 0.5f;
        private static float m_TimeLimit_Point = 0.5f;
        //////////////////////////////////////////////////////////////////////////////////////////
        private static Renderer m_Rend_Point;
        /// <summary>
        /// Two unlit materials built for the point-target node; Framemove alternates between them.
        /// </summary>
        private static Material[] m_Mtrl_Point;
        private static Texture2D[] m_T2Dary_Point;
        //////////////////////////////////////////////////////////////////////////////////////////
        private static AssetBundle m_AB;
        /// <summary>
        /// Instantiated arena root returned by Load; Unload destroys it.
        /// </summary>
        private static GameObject m_GO;
        //////////////////////////////////////////////////////////////////////////////////////////
        private static Water m_Water = null;
        //////////////////////////////////////////////////////////////////////////////////////////

        ////////////////////////////////////////////////////////////////////////////////////////////
        /// Basic
        ////////////////////////////////////////////////////////////////////////////////////////////
        private static Arena m_Arena;
        /// <summary>
        /// Texture cache keyed by resource name, so a texture shared by several materials is loaded
        /// once per Load. P_Init clears it after all materials are set up.
        /// </summary>
        private static Dictionary<string, Texture2D> m_Dict_T2D = new Dictionary<string, Texture2D>();
        ////////////////////////////////////////////////////////////////////////////////////////////
        /// P
        ////////////////////////////////////////////////////////////////////////////////////////////
        // \param p_tf: Root transform of hosting prefab(.unity3d)
        private static void P_Init(Transform p_tf)
        {
            // Start points from a previous arena are dropped before the new traversal registers
            // its own.
            m_Dict_StartPoint.Clear();

            // The mapping must exist before traversal, because E_Node_Arena looks every node up in
            // m_Arena and queues nodes into its combine groups.
            P_InitMapping();

            // E_Node_Arena is passed as the per-node callback for the hierarchy under the root.
            GO_QUALARA.Traversal_TF(p_tf, E_Node_Arena);

            // Each non-empty combine group becomes one merged child of the root, named by the
            // group key and using the group's material.
            foreach(KeyValuePair<string, CombineGroup> _kv in m_Arena.Dict_Combine) {
                CombineGroup _cg = _kv.Value;

                if (_cg.List_Combine.Count == 0) {
                    continue;
                }

                // Merging must precede destruction, because P_Combine reads each source's mesh and
                // world matrix.
                P_Combine(_cg.List_Combine, p_tf, _kv.Key, _cg.Mtrl);

                for (int _i = 0; _i < _cg.List_Combine.Count; _i++) {
                    GO_QUALARA.Destroy(_cg.List_Combine[_i]);
                }

                _cg.List_Combine.Clear();
            }

            // Textures stay referenced by the materials; only the name cache is emptied.
            m_Dict_T2D.Clear();

            // Stage 0 alone gets the extra directional light.
            if (Current == 0) {
                P_createLight_0(p_tf);
            }
        }

        /// <summary>
        /// Fills m_Arena for the current stage. Each mapMtrl call binds type names to a material
        /// and, optionally, a combine group, a texture atlas rectangle, a lightmap atlas rectangle
        /// and a fixed second UV. Atlas rectangles are fractions of a 2048 by 2048 sheet. Because
        /// mapMtrl skips a name already present, the first mapping of a name wins.
        /// </summary>
        private static void P_InitMapping()
        {
            float _basis_width = 2048;
            float _basis_height = 2048;

            float _width = 0, _height = 0;

            // began, officially we use "offset-scale=(width, height)/(basis_width, basis_height)"
            float _offset_x, _offset_y;
            float _scale_h, _scale_v;
            //////////////////////////////////////////////////////////////////////////////////////
            Arena _Are;

            Material _mtrl;
            //////////////////////////////////////////////////////////////////////////////////////
            OffsetScale _OS_0;
            OffsetScale _OS_1;
            //////////////////////////////////////////////////////////////////////////////////////
            // cut side illumination
            float _sample_x = 0.9f;
            float _sample_y = 0.9f;

            // A fresh table is built on every Load and replaces the previous one.
            m_Arena = new Arena();
            _Are = m_Arena;

            switch (Current) {
                //------------------------------------------------------------
                case 1:
                    // Stages 1, 3 and 4 use prepared material assets with loaded textures, without
                    // combining or rectangles; E_Node_Arena remaps UVs only on stages 0, 2 and 5.
                    _mtrl = P_loadMaterial("Mtrl_are001_mountain", "01/stage_01_forset_untransp", null);
                    _Are.mapMtrl(new string[] { "mountain" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are001_alpha_cut", "01/stage_01_forset_transp", null);
                    _Are.mapMtrl(new string[] { "gass", "prison", "tree", "woods" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are001_road1", "01/stage_01_forset_road", "01/selin_lightmap");
                    _Are.mapMtrl(new string[] { "ground2", "road1", "shoulder" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are001_lightmap", "01/stage_01_forset_untransp", "01/selin_lightmap");
                    _Are.mapMtrl(new string[] { "house", "ground1", "light", "rock", "start", "woodbars", "road2" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are001_water", "01/stage_01_forset_untransp", null);
                    _Are.mapMtrl(new string[] { "water" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are001_billboard", "billboard_01", "01/selin_lightmap");
                    _Are.mapMtrl(new string[] { "billboard" }, _mtrl);
                    break;
                //------------------------------------------------------------
                // the china city
                case 2:
                    // switch_1
                    _width = 1024;
                    _height = 1024;

                    // 1024/2048 gives offset (0.5, 0.5) and scale (0.5, 0.5), the upper-right
                    // quarter of the sheet, which serves as the lightmap rectangle below.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _scale_h = _width / _basis_width;
                    _scale_v = _height / _basis_height;

                    _OS_0 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_2
                    _mtrl = P_createMtrl("02_main");

                    // switch_3
                    _width = 0;
                    _height = 0;

                    // Zero offset with the same 0.5 scale gives the lower-left quarter, used for
                    // the main texture of the first merged group.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _OS_1 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);

                    // switch_4
                    _Are.mapMtrl(new string[] { "hotel1", "house1", "lantern1", "lion1", 
                        "roadhouse1", "shop1", "start1", "torii1" }, 
                        _mtrl, "combined_main", _OS_1, _OS_0);

                    // switch_5
                    _width = 1536;
                    _height = 0;

                    // Offset (0.75, 0) with scale 512/2048 = 0.25 gives a 512-pixel square in the
                    // bottom row starting at x 1536.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _scale_h = 512 / _basis_width;
                    _scale_v = 512 / _basis_height;

                    _OS_1 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);

                    // switch_6
                    _Are.mapMtrl(new string[] { "farbuilding1", "flag1", "garden1", "ground2", 
                        "mall1", "roadblock1", "tower1", "umbrella1" }, 
                        _mtrl, "combined_main", _OS_1, _OS_0);

                    // switch_7
                    _width = 0;
                    _height = 1280;

                    // Offset (0, 0.625) at the same 0.25 scale; billboard2 gets this texture
                    // rectangle but no lightmap rectangle.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _OS_1 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);

                    // switch_8
                    _Are.mapMtrl(new string[] { "billboard2" }, _mtrl, "combined_main", _OS_1);
                    ////////////////////////////////
                    // switch_9
                    _mtrl = P_createMtrl("02_road", "02/stage_02_chinesetown_tex_04_road", "rt");

                    // switch_10
                    _Are.mapMtrl(new string[] { "ground1", "road1" }, 
                        _mtrl, "combined_road", null, _OS_0);
                    ////////////////////////////////
                    // switch_11
                    _mtrl = P_createMtrl("02_semi", "02/stage_02_chinesetown_tex_03_tranps");
                    // Road and semi-transparent types pass no texture rectangle and only move
                    // their lightmap UVs into the shared upper-right quarter.
                    _Are.mapMtrl(new string[] { "billboard1", "flag2", "tree1" }, _mtrl, "combined_semi", null, _OS_0);
                    break;
                //------------------------------------------------------------
                // the desert city
                case 3:
                    _mtrl = P_loadMaterial("Mtrl_are003_alpha_cut", "03/stage_03_desert_transp_tex", null);
                    _Are.mapMtrl(new string[] { "moutain", "sand", "thistles", "cactus", "debris" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are003_billboard", "billboard_01", "03/stage_03_desert_lightmap_tex");
                    _Are.mapMtrl(new string[] { "billboard" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are003_lightmap_alpha", "03/stage_03_desert_transp_tex", "03/stage_03_desert_lightmap_tex");
                    _Are.mapMtrl(new string[] { "hill", "saboten", "water" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are003_lightmap_normal", "03/stage_03_desert_untransp_tex", "03/stage_03_desert_lightmap_tex");
                    _Are.mapMtrl(new string[] { "house", "enclosure", "mark", "start", "stone" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are003_lightmap_ground", "03/stage_03_desert_untransp_tex", "03/stage_03_desert_lightmap_tex");
                    _Are.mapMtrl(new string[] { "ground" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are003_road1", "03/stage_03_desert_road_tex", "03/stage_03_desert_lightmap_tex");
                    _Are.mapMtrl(new string[] { "road1" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are003_road2", "03/stage_03_desert_untransp_tex", "03/stage_03_desert_lightmap_tex");
                    _Are.mapMtrl(new string[] { "road2" }, _mtrl);
                    break;
                //------------------------------------------------------------
                // the hill city
                case 4:
                    _mtrl = P_loadMaterial("Mtrl_are004_alpha_cut", "04/stage_04_hill_transp_tex", null);
                    _Are.mapMtrl(new string[] { "balloon", "gass", "tree", "sign", "photo", "Tunnel" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are004_lightmap_alpha", "04/stage_04_hill_transp_tex", "04/stage_04_hill_lightmapTexture");
                    _Are.mapMtrl(new string[] { "bridge" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are004_lightmap_normal", "04/stage_04_hill_untransp_tex", "04/stage_04_hill_lightmapTexture");
                    _Are.mapMtrl(new string[] { "Helicopter", "hill", "satellite", "house", "Starting" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are004_lightmap_ground", "04/stage_04_hill_ground_tex", "04/stage_04_hill_lightmapTexture");
                    _Are.mapMtrl(new string[] { "ground" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are004_road", "04/stage_04_hill_road_tex", "04/stage_04_hill_lightmapTexture");
                    _Are.mapMtrl(new string[] { "road" }, _mtrl);

                    _mtrl = P_loadMaterial("Mtrl_are004_water", "04/stage_04_hill_untransp_tex", null);
                    _Are.mapMtrl(new string[] { "Guardrail", "roadblock", "stone", "water" }, _mtrl);
                    break;
                //------------------------------------------------------------
                // the main city
                case 0:
                // Stages 0 and 5 share one layout; only the water and glass materials below differ
                // by stage.
                case 5:
                    // switch_1
                    _width = 1024;
                    _height = 1024;

                    // The same quarter as on stage 2: offset (0.5, 0.5) and scale 0.5.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _scale_h = _width / _basis_width;
                    _scale_v = _height / _basis_height;

                    _OS_0 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_2
                    _height = 0;

                    // Width is still 1024 and height is 0, so the offset becomes (0.5, 0), the
                    // lower-right quarter. It serves as the lightmap rectangle for roads and
                    // buildings.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _OS_1 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_3
                    _mtrl = P_createMtrl("05_road", "05/stage_05_city_ground", "rt");

                    // switch_4
                    _Are.mapMtrl(new string[] { "plane", "building2" }, 
                        _mtrl, "combined_ground", null, _OS_0);
                    ////////////////////////////////
                    // switch_3
                    _mtrl = P_createMtrl("05_road", "05/stage_05_city_road", "rt");

                    // switch_4
                    _Are.mapMtrl(new string[] { "road", "road1" }, 
                        _mtrl, "combined_road", null, _OS_1);

                    // road2 shares the road material and group but gets no rectangles. With
                    // GenerateUV2 set, P_adjustUV builds a second UV set when the mesh has none,
                    // then sets every entry to the fixed point built from _sample_x and _sample_y.
                    _Are.mapMtrl(new string[] { "road2" }, 
                        _mtrl, "combined_road",
                        null, null, true, new Rect_QUALARA(_sample_x, _sample_y, 0, 0));
                    ////////////////////////////////
                    // switch_3
                    _width = 0;
                    _height = 0;

                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    // Offset (0, 0), the lower-left quarter, is the texture rectangle for
                    // building1.
                    _OS_0 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_4
                    _mtrl = P_createMtrl("05_main");

                    // switch_5
                    _Are.mapMtrl(new string[] { "building1" }, 
                        _mtrl, "combined_building", _OS_0, _OS_1);
                    ////////////////////////////////
                    // switch_3
                    _width = 0;
                    _height = 1024;

                    // Offset (0, 0.5), the upper-left quarter, is the texture rectangle for the
                    // building types that follow.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _OS_0 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_4
                    // switch_5
                    _Are.mapMtrl(new string[] { "building3", "bridge", "tunnel"},
                       _mtrl, "combined_building", _OS_0, _OS_1);

                    // switch_6
                    _Are.mapMtrl(new string[] { "glasswhite1" }, 
                        _mtrl, "combined_building",
                        _OS_0, null, true, new Rect_QUALARA(0.2f, 0.6f, 0, 0));
                    ////////////////////////////////
                    // switch_6
                    // wire mini rect to avoid pixel bleeding the white scene
                    _Are.mapMtrl(new string[] { "grid1", "building4" }, 
                        _mtrl, "combined_building",
                        _OS_0, null, true, new Rect_QUALARA(_sample_x, _sample_y, 0, 0));
                    ////////////////////////////////
                    // switch_3
                    _width = 0;
                    _height = 1024;

                    // Recomputes the same (0, 0.5) rectangle, so these types share that texture
                    // area and use a fixed second UV instead of a lightmap rectangle.
                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _OS_0 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_4
                    // switch_6
                    _Are.mapMtrl(new string[] { "chuangge", "portal", "startponit" }, 
                        _mtrl, "combined_building",
                        _OS_0, null, true, new Rect_QUALARA(_sample_x, _sample_y, 0, 0));
                    ////////////////////////////////
                    // switch_3
                    _width = 0;
                    _height = 1024;

                    _offset_x = _width / _basis_width;
                    _offset_y = _height / _basis_height;

                    _OS_0 = new OffsetScale(_offset_x, _offset_y, _scale_h, _scale_v);
                    ////////////////////////////////
                    // switch_9
                    _mtrl = P_createMtrl("05_semi", "05/stage_05_city_Transp_04");

                    // switch_10
                    _Are.mapMtrl(new string[] { "hill", "plant", "glasswhite" }, _mtrl);

                    // Stage 0 uses a copy of the Water resource material. Stage 5 uses a new
                    // alpha-cutoff material with the water texture.
                    if (Current == 0) {
                        _mtrl = P_createMtrl("00_water", "05/stage_05_city_water_03");
                    }
                    else {
                        _mtrl = P_createMtrl("05_water", "05/stage_05_city_water_03");
                    }

                    _Are.mapMtrl(new string[] { "water" }, _mtrl);
                    ////////////////////////////////
                    // switch_13
                    if (Current == 0) {
                        // On stage 0 the glass material is a copy, so the flake texture set below
                        // changes only that copy. On other stages the loaded asset itself is
                        // changed.
                        _mtrl = P_loadMaterial("fx/Mtrl_Glass_Main", "05/stage_05_city_light", null);
                        if (null != _mtrl) {
                            _mtrl = (Material)Material.Instantiate(_mtrl);
                        }
                    }
                    else {
                        _mtrl = P_loadMaterial("fx/Mtrl_Glass_Game", "05/stage_05_city_light", null);
                    }
    
                    // Glass types are merged into their own combined_glass mesh without
                    // rectangles.
                    _Are.mapMtrl(new string[] { "glassblue1", "glass" }, _mtrl, "combined_glass");
                    _mtrl.SetTexture("_FlakeTex", P_loadT2D("gloss_noise"));
                    break;
            }
        }

        /// <summary>
        /// Adds a directional light under the arena root; cullingMask 1 limits it to layer 0.
        /// </summary>
        private static void P_createLight_0(Transform p_tf)
        {
            Transform _tf;
            Light _light;

            _tf = GO_QUALARA.New("Directional light", p_tf);
            _tf.localEulerAngles = new Vector3(359.1143f, 148.4243f, 52.40524f);

            _light = _tf.gameObject.AddComponent<Light>();
            _light.type = LightType.Directional;
            _light.color = new Color32(202, 255, 255, 255);
            _light.intensity = 0.4f;
            _light.cullingMask = 1;
        }

        /// <summary>
        /// Same light setup, but the mask also includes the Comm_1 layer that E_Node_Arena assigns
        /// to glassblue1_01 nodes.
        /// </summary>
        private static void P_createLight_5_1(Transform p_tf)
        {
            Transform _tf;
            Light _light;

            _tf = GO_QUALARA.New("Directional light_1", p_tf);
            _tf.localEulerAngles = new Vector3(0, 120, 0);

            _light = _tf.gameObject.AddComponent<Light>();
            _light.type = LightType.Directional;
            _light.color = new Color32(202, 255, 255, 255);
            _light.intensity = 0.4f;
            _light.cullingMask = 1 | (1 << Sys.Env.Layer.Comm_1);
        }

        /// <summary>
        /// Counterpart for the Comm_2 layer, which E_Node_Arena assigns to glassblue1_02 nodes.
        /// </summary>
        private static void P_createLight_5_2(Transform p_tf)
        {
            Transform _tf;
            Light _light;

            _tf = GO_QUALARA.New("Directional light_2", p_tf);
            _tf.localEulerAngles = new Vector3(0, 300, 0);

            _light = _tf.gameObject.AddComponent<Light>();
            _light.type = LightType.Directional;
            _light.color = new Color32(202, 255, 255, 255);
            _light.intensity = 0.4f;
            _light.cullingMask = 1 | (1 << Sys.Env.Layer.Comm_2);
        }

        /// <summary>
        /// Merges the listed nodes into one new child of p_parent named p_name. Each mesh is paired
        /// with its node's world matrix in a CombineInstance, and CombineMeshes merges them by
        /// default into a single submesh, so one material covers the whole group.
        /// </summary>
        private static MeshRenderer P_Combine(List<Transform> p_list_tf, Transform p_parent, string p_name, Material p_mtrl)
        {
            int i;
            CombineInstance[] _ary = new CombineInstance[p_list_tf.Count];

            for (i = 0; i < p_list_tf.Count; i++) {
                Transform _tf = p_list_tf[i];

                CombineInstance _cb_inst = new CombineInstance();
                _cb_inst.mesh = GO_QUALARA.getMesh(_tf);
                _cb_inst.transform = _tf.transform.localToWorldMatrix;
                _ary[i] = _cb_inst;
            }

            Transform _tf2 = GO_QUALARA.New(p_name, p_parent);
            GameObject _go = _tf2.gameObject;
            _go.name = p_name;
            MeshRenderer _mr = _go.AddComponent<MeshRenderer>();
            MeshFilter _mf = _go.AddComponent<MeshFilter>();
            _mr.sharedMaterial = p_mtrl;
            // A new Mesh is assigned first so that CombineMeshes writes into a mesh owned by this
            // object.
            _mf.mesh = new Mesh();
            _mf.mesh.CombineMeshes(_ary);

            return _mr;
        }

        /// <summary>
        /// Builds a material for a stage key: the key picks the shader, p_t2d the main texture and
        /// p_lm the _LightMap texture, where "rt" means the shared GRT_Arena_FENRATRA texture. An
        /// unknown key or a shader that is not found returns null. The water key returns a copy of
        /// a resource material with no textures applied.
        /// </summary>
        private static Material P_createMtrl(string p_name, string p_t2d = null, string p_lm = null)
        {
            Material _mtrl = null;
            Shader _shader = null;

            // switch_0
            const string pc_shader_02_main = "FENRATRA/LightMap_AIO_2";
            const string pc_shader_02_road = "FENRATRA/LightMap_Light_1";
            const string pc_shader_02_semi = "FENRATRA/Unlit/Transparent";

            const string pc_shader_05_glass = "Specular";
            ////////////////////////////////
            Shader _sd_primal = Shader.Find(pc_shader_02_main);
            Shader _sd_ground = Shader.Find(pc_shader_02_road);
            Shader _sd_semi = Shader.Find(pc_shader_02_semi);
            ////////////////////////////////
            switch (p_name) {
                case "02_main":
                case "05_main":
                    _shader = _sd_primal;
                    break;
                case "02_road":
                case "05_road":
                    _shader = _sd_ground;
                    break;
                case "02_semi":
                case "05_semi":
                    _shader = _sd_semi;
                    break;
                case "05_glass":
                    _shader = Shader.Find(pc_shader_05_glass);
                    break;
                case "00_water":
                    _mtrl = Resources.Load<Material>("FENRATRA/Water/Water");
                    if (null != _mtrl) {
                        _mtrl = (Material)Material.Instantiate(_mtrl);
                    }
                    return _mtrl;
                case "05_water":
                    _shader = Shader.Find("FENRATRA/AlphaCutoff");
                    break;
            }

            // An unknown key leaves _shader null, so null is returned here.
            if (null == _shader) {
                return _mtrl;
            }

            _mtrl = new Material(_shader);

            Texture2D _t2d;

            // switch_1
            if (p_t2d != null) {
                _t2d = P_loadT2D(p_t2d);
                _mtrl.mainTexture = _t2d;
            }
            else {
                // Without a texture name, the shared GRT_Arena_FENRATRA texture becomes the main
                // texture as well.
                _mtrl.mainTexture = GRT_Arena_FENRATRA.T2D;
            }
            ////////////////////////////////
            // switch_2
            // IMPORTANT: name mapping to pp_props
            if (p_lm != null && p_lm.Length > 0) {
                if ("rt" == p_lm) {
                    _mtrl.SetTexture("_LightMap", GRT_Arena_FENRATRA.T2D);
                }
                else {
                    _t2d = P_loadT2D(p_lm);
                    _mtrl.SetTexture("_LightMap", _t2d);
                }
            }
            ////////////////////////////////
            return _mtrl;
        }

        /// <summary>
        /// Loads a material asset by name and assigns textures to the loaded object itself, not to
        /// a copy, so any other user of that asset sees them. A missing asset returns null, and the
        /// lightmap is set only for a non-empty p_lm.
        /// </summary>
        private static Material P_loadMaterial(string p_mtrl, string p_t2d, string p_lm)
        {
            Material _mtrl = Resources.Load<Material>("FENRATRA/Arena/Material/" + p_mtrl);
            if (null == _mtrl) {
                return null;
            }

            Texture2D _t2d;

            _t2d = P_loadT2D(p_t2d);
            _mtrl.mainTexture = _t2d;

            if (p_lm != null && p_lm.Length > 0) {
                _t2d = P_loadT2D(p_lm);
                _mtrl.SetTexture("_LightMap", _t2d);
            }

            return _mtrl;
        }
        
        /// <summary>
        /// Looks in m_Dict_T2D first. On a miss it loads from the Arena texture folder and caches
        /// the result under its name, even when the loader returned null.
        /// </summary>
        private static Texture2D P_loadT2D(string p_name)
        {
            Texture2D _t2d;

            if (m_Dict_T2D.ContainsKey(p_name)) {
                _t2d = m_Dict_T2D[p_name];
            }
            else {
                string _path = "FENRATRA/Arena/Texture/" + p_name;
                _t2d = T2D_QUALARA.LoadMipmap_fromResources_inPkg(_path);

                if (p_name != null) {
                    m_Dict_T2D.Add(p_name, _t2d);
                }
            }

            return _t2d;
        }

        /// <summary>
        /// Looks a type name up in the mapping; on a miss p_mtrl is null and false is returned.
        /// </summary>
        private static bool P_findMtrl(Arena p_are, string p_name, out ArenaMtrl p_mtrl)
        {
            if (p_are.Dict_Mtrl.ContainsKey(p_name)) {
                p_mtrl = p_are.Dict_Mtrl[p_name];
                return true;
            }

            p_mtrl = null;

            return false;
        }

        /// <summary>
        /// Names that P_isDist treats as distance prefixes. The comparison is case-sensitive
        /// against lower-cased node names, so only the lower-case members can match.
        /// </summary>
        public enum DistType {
            Unknown,
            far,
            main,
            medium,
            near
        }

        // Inefficient: could be optimized using substring
        // _type partition method:
        // i)  (partition type 1)text before 1st underscore
        // ii) (partition type 2)text between 1st underscore and 2st underscore if the text is a distance-type name
        private static string P_getType(Transform p_tf)
        {
            // Examples: "house_01" gives "house"; "near_house_01" skips the distance prefix and
            // also gives "house"; "far_hill" has no second underscore, so the rest, "hill", is
            // returned. A name without any underscore returns an empty string, with a warning
            // unless it is "directional light".
            int _idx;
            string _type;
            string _name = p_tf.name.ToLower();

            _idx = _name.IndexOf('_');
            if (_idx == -1) {
                if ("directional light" != _name) {
                    Debug.LogWarning("invalid name: " + _name);
                }

                return string.Empty;
            }

            _type = _name.Substring(0, _idx);
            if (P_isDist(_type)) {
                _idx = _name.IndexOf('_', _type.Length + 1);
                if (_idx == -1) {
                    _idx = _name.Length;
                }

                _type = _name.Substring(_type.Length + 1, _idx - _type.Length - 1);
            }

            return _type;
        }

        /// <summary>
        /// Linear scan over the enum names; it runs once per node and rebuilds the names array each
        /// time.
        /// </summary>
        private static bool P_isDist(string p_name)
        {
            string[] _ary = Enum.GetNames(typeof(DistType));
            foreach(string _name in _ary) {
                if (_name == p_name) {
                    return true;
                }
            }
            return false;
        }

        // MATCHER delegate
        private static bool E_Node_Arena(Transform p_tf)
        {
            // Per-node callback for the traversal, returning true on every path. It finds the
            // node's type, binds the mapped material, queues the node for its combine group and
            // remaps UVs on stages 0, 2 and 5. It then acts on the name's first segment and marks
            // some stage 1 nodes static.
            string _name, _first, _type;
            Renderer _rend;
            ArenaMtrl _mtrl;
            bool _Can_Be_Static = false;

            _name = p_tf.name.ToLower();

            // The point-target node gets two materials with the Point-target_1 and _2 textures for
            // Framemove to alternate. Its type "pointtarget" has no mapping in P_InitMapping, so
            // the node then leaves at the check below without an error.
            if ("near_pointtarget_01" == _name) {
                m_Rend_Point = p_tf.GetComponent<Renderer>();
                m_Mtrl_Point = new Material[2];

                for (int _i = 0; _i < m_Mtrl_Point.Length; _i++) {
                    m_Mtrl_Point[_i] = new Material(Shader.Find("Unlit/Texture"));
                    m_Mtrl_Point[_i].mainTexture = T2D_QUALARA.LoadMipmap_fromResources_inPkg("FENRATRA/Arena/Texture/Point-target_" + (_i + 1));
                }
            }

            _rend = p_tf.renderer;

            // extract skin from hashmap
            _type = P_getType(p_tf);
            // Nodes whose type has no mapping return here, so the prefix handling and static
            // marking below run only for mapped types.
            if (!P_findMtrl(m_Arena, _type, out _mtrl)) {
                if (string.Empty != _type && "pointtarget" != _type) {
                    Debug_FENRATRA.LogError("mtrl-mapping not found: " + _type);
                }
                return true;
            }

            // Every node of one type shares the mapped material instance.
            _rend.material = null;
            _rend.sharedMaterial = _mtrl.Mtrl;

            // combine
            if (_mtrl.Group != null && _mtrl.Group.Length > 0) {
                CombineGroup _cg_0 = Arena.takeCombine(_mtrl.Group);

                _cg_0.List_Combine.Add(p_tf);
            }

            // adjust UV
            switch (Current) {
                case 0:
                case 2:
                case 5:
                    P_adjustUV(p_tf, _mtrl);
                    break;
            }

            // prepare seqment
            string[] _ary = _name.Split(new char[] { '_' });
            if (_ary.Length < 2) {
                if (_name.IndexOf("group") == -1) {
                    Debug_FENRATRA.LogWarning("Unknown arena node: " + p_tf.name);
                }
                return true;
            }

            _first = _ary[0];

            switch (_first) {
                // Border nodes become hidden collision: a mesh collider, a disabled renderer and a
                // kinematic body, after which the object is deactivated.
                case Prefix_Border:
                    P_AddMeshCollider(p_tf);
                    P_Hide(p_tf);
                    P_Add_RB(p_tf);
                    p_tf.gameObject.SetActive(false);
                    break;
                case Prefix_Point:
                    // The rest of the name after "point_" is parsed for a start index.
                    P_Hide(p_tf);
                    P_Proc_Point(p_tf, _name.Substring(_first.Length + 1));
                    break;
                case Prefix_Range:
                    // Range nodes contribute a backdrop rectangle to STR and are hidden.
                    P_Init_Range(p_tf);
                    break;
                case "glassblue1":
                    // The second segment chooses which of the two extra-light layers the glass
                    // node joins.
                    switch (_ary[1]) {
                        case "01":
                            p_tf.gameObject.layer = Sys.Env.Layer.Comm_1;
                            break;
                        case "02":
                            p_tf.gameObject.layer = Sys.Env.Layer.Comm_2;
                            break;
                    }
                    break;
                case Prefix_Water:
                    // Only stage 0 gets a live Water component: an existing one is reused,
                    // otherwise one is added and given Cam. Its texture size then follows the
                    // hardware level: 1024 for high, 512 for medium, 256 for low.
                    if (Current == 0) {
                        try {
                            m_Water = p_tf.gameObject.GetComponent<Water>();
                        }
                        catch (Exception) {
                        }

                        if (null == m_Water) {
                            m_Water = p_tf.gameObject.AddComponent<Water>();
                            m_Water.m_Cam_Main = Arena_FENRATRA.Cam;
                        }

                        switch (Requirement_FENRATRA.Level) {
                            case Requirement_FENRATRA.HwLevel.High:
                                m_Water.m_TextureSize = 1024;
                                break;
                            case Requirement_FENRATRA.HwLevel.Medium:
                                m_Water.m_TextureSize = 512;
                                break;
                            case Requirement_FENRATRA.HwLevel.Low:
                                m_Water.m_TextureSize = 256;
                                break;
                        }
                    }
                    break;
            }

            // prepare static
            switch (Current) {
                // On stage 1, nodes whose second segment is gass, tree or woodbars are marked
                // static; other nodes keep their flag.
                case 1:
                    if (_ary.Length > 1) {
                        switch (_ary[1]) {
                            case "gass":
                            case "tree":
                            case "woodbars":
                                _Can_Be_Static = true;
                                break;
                        }
                    }
                    break;
            }

            if (_Can_Be_Static) {
                p_tf.gameObject.isStatic = _Can_Be_Static;
            }

            return true;
        }

        /// <summary>
        /// Rewrites the mesh's UV sets in place. The first set moves into the texture rectangle
        /// when one is mapped. The second set moves into the lightmap rectangle or, without one,
        /// collapses to a single fixed point, either zero or DummyUV2.
        /// </summary>
        private static void P_adjustUV(Transform p_tf, ArenaMtrl p_mtrl)
        {
            Mesh _mesh = GO_QUALARA.getMesh(p_tf);
            if (null == _mesh) {
                return;
            }

            Vector2[] _va0, _va1;

            if (p_mtrl.OS_Texture != null) {
                _va0 = (Vector2[])_mesh.uv.Clone();
                _mesh.uv = P_adjustUV(_va0, p_mtrl.OS_Texture);
            }
            
            _va1 = (Vector2[])_mesh.uv1.Clone();

            // _va1.Length often be ZERO ???
            // use UV_0(Texture2D) to fill UV_1(LightMap) to avoid DX error "D3DREN_DISABLE"

            if (p_mtrl.OS_LightMap != null) {
                // Remapping an empty second set yields an empty set.
                _va1 = P_adjustUV(_va1, p_mtrl.OS_LightMap);
            }
            else {
                // "02_main" will run it(small commet builing) 
                if (_va1.Length == 0 && p_mtrl.GenerateUV2) {
                    // Copying the first set gives the second set the right length; the loop below
                    // then overwrites its values.
                    _va1 = (Vector2[])_mesh.uv.Clone();
                }

                // Every second-set coordinate lands on one lightmap point, so these meshes take
                // one uniform light value.
                for(int _i=0; _i<_va1.Length; _i++) {
                    if (p_mtrl.DummyUV2 == null) {
                        _va1[_i] = Vector2.zero;
                    }
                    else {
                        _va1[_i] = p_mtrl.DummyUV2.xy;
                    }
                }
            }

            // Assigned on every path, writing the cloned or rebuilt array back to the mesh.
            _mesh.uv1 = _va1;
        }

        /// <summary>
        /// Returns a new array in which each UV is scaled and then offset. For example, offset (0,
        /// 0.5) with scale (0.5, 0.5) turns (0.4, 0.8) into (0.2, 0.9) and maps the whole 0..1
        /// square onto the upper-left quarter.
        /// </summary>
        private static Vector2[] P_adjustUV(Vector2[] p_ary, OffsetScale p_os)
        {
            int i;
            Vector2[] _ary = new Vector2[p_ary.Length];

            for (i = 0; i < p_ary.Length; i++) {
                _ary[i].x = p_ary[i].x * p_os.Scale.x + p_os.Offset.x;
                
                _ary[i].y = p_ary[i].y * p_os.Scale.y + p_os.Offset.y;
            }

            return _ary;
        }
        //----------------------------------------------------------
        // add mesh collider
        //----------------------------------------------------------
        private static void P_AddMeshCollider(Transform p_tf)
        {
            // The collider takes the node's mesh; the border branch then hides and deactivates the
            // node.
            p_tf.gameObject.AddComponent<MeshCollider>();
        }

        //----------------------------------------------------------
        // disable renderer
        //----------------------------------------------------------
        private static void P_Hide(Transform p_tf)
        {
            // For a node without a Renderer, GetComponent returns null and the exception from the
            // assignment is caught and ignored.
            try {
                Renderer _mr = p_tf.GetComponent<Renderer>();
                _mr.enabled = false;
            }
            catch (Exception) {
            }
        }

        //----------------------------------------------------------
        // add Rigidbody
        //----------------------------------------------------------
        static void P_Add_RB(Transform p_tf)
        {
            // Kinematic and gravity-free, so the body is never moved by physics but still takes
            // part in collisions.
            Rigidbody _rb = p_tf.gameObject.AddComponent<Rigidbody>();
            _rb.mass = 10;
            _rb.useGravity = false;
            _rb.isKinematic = true;
            _rb.interpolation = RigidbodyInterpolation.None;
            _rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        }

        //----------------------------------------------------------
        // mark starting and flag-points for HUD
        // 
        // place the start-point in the cartesian coordinates
        // reason: save time travaling points from HUD
        //----------------------------------------------------------
        static void P_Proc_Point(Transform p_tf, string p_name)
        {
            // p_name is already lower-cased. "start3" yields index 3, while "start" alone is too
            // short and is ignored, as is any suffix that does not parse as an integer. A repeated
            // index logs an error and keeps the first transform.
            if (p_name.Length > Pattern_Start.Length) {
                string _starting = p_name.Substring(0, Pattern_Start.Length);

                if (Pattern_Start == _starting) {
                    _starting = p_name.Substring(Pattern_Start.Length);

                    int _idx;
                    if (!int.TryParse(_starting, out _idx)) {
                        return;
                    }

                    if (!m_Dict_StartPoint.ContainsKey(_idx)) {
                        m_Dict_StartPoint.Add(_idx, p_tf);
                    }
                    else {
                        Debug_FENRATRA.LogError("duplicate start-point: " + _idx);
                    }
                }
            }
        }

        //----------------------------------------------------------
        // prepare bounding for spawn system
        //----------------------------------------------------------
        private static void P_Init_Range(Transform p_tf)
        {
            // Bounds come from the shared mesh in local space, and only the node's world position
            // is added, so node rotation and scale do not affect the rectangle.
            MeshFilter _mf = p_tf.GetComponent<MeshFilter>();
            if (null == _mf) {
                return;
            }

            STR.Add(_mf.sharedMesh.bounds.min, _mf.sharedMesh.bounds.max, p_tf.position);
            P_Hide(p_tf);
        }
        //////////////////////////////////////////////////////////////////////////////////////////
        private class OffsetScale
        {
            /// <summary>
            /// Offset and scale applied to UVs as uv * Scale + Offset; the four-value constructor
            /// takes the offset pair first and the scale pair second.
            /// </summary>
            public OffsetScale()
            {
            }

            public OffsetScale(float p_h, float p_v, float p_x, float p_y)
            {
                Offset = new Vector2(p_h, p_v);
                Scale = new Vector2(p_x, p_y);
            }

            public Vector2 Offset;
            public Vector2 Scale;
        }

        private class ArenaMtrl
        {
            /// <summary>
            /// Per-type settings from P_InitMapping: material, combine group name, optional texture
            /// and lightmap rectangles, and the rule for a second UV set when there is no lightmap
            /// rectangle.
            /// </summary>
            public ArenaMtrl(string p_group, Material p_mtrl, OffsetScale p_os_tex, OffsetScale p_os_lm, bool p_gen_uv2 = false, Rect_QUALARA p_dummy_uv = null)
            {
                GenerateUV2 = p_gen_uv2;
                DummyUV2 = p_dummy_uv;

                Group = p_group;
                Mtrl = p_mtrl;
                OS_Texture = p_os_tex;
                OS_LightMap = p_os_lm;
            }

            public bool GenerateUV2;
            public Rect_QUALARA DummyUV2;

            public string Group;
            public Material Mtrl;
            public OffsetScale OS_Texture;
            public OffsetScale OS_LightMap;
        }

        /// <summary>
        /// Nodes queued for one merged mesh, plus the material that the merged mesh gets.
        /// </summary>
        public class CombineGroup
        {
            public List<Transform> List_Combine = new List<Transform>();
            public Material Mtrl;
        }

        /// <summary>
        /// Lookup tables for one loaded arena: type names to ArenaMtrl and group names to
        /// CombineGroup.
        /// </summary>
        private class Arena
        {
            public Dictionary<string, ArenaMtrl> Dict_Mtrl = new Dictionary<string, ArenaMtrl>();
            public List<Transform> List_Move = new List<Transform>();
            
            public Dictionary<string, CombineGroup> Dict_Combine = new Dictionary<string, CombineGroup>();

            /// <summary>
            /// Creates or fetches the named combine group, or none when p_name is null or empty. It
            /// then adds an entry for each name not already present, stored in lower case to match
            /// lower-cased node types.
            /// </summary>
            public CombineGroup mapMtrl(string[] p_ary, Material p_mtrl, string p_name = null, OffsetScale p_os_tex = null, OffsetScale p_os_lm = null, bool p_gen_uv2 = false, Rect_QUALARA p_dummy_uv = null)
            {
                CombineGroup _cg = takeCombine(p_name, p_mtrl);

                for(int i=0; i<p_ary.Length; i++) {
                    if (Dict_Mtrl.ContainsKey(p_ary[i])) {
                        continue;
                    }

                    Dict_Mtrl.Add(p_ary[i].ToLower(), new ArenaMtrl(p_name, p_mtrl, p_os_tex, p_os_lm, p_gen_uv2, p_dummy_uv));
                }

                return _cg;
            }

            /// <summary>
            /// Static, but works on m_Arena, so it is only usable between P_InitMapping and Unload.
            /// The material is stored only when the group is first created; later calls with
            /// another material keep the first one.
            /// </summary>
            public static CombineGroup takeCombine(string p_name, Material p_mtrl = null)
            {
                CombineGroup _cg_0 = null;

                if (p_name == null) {
                    return null;
                }
                if (p_name.Length == 0) {
                    return null;
                }

                if (m_Arena.Dict_Combine.ContainsKey(p_name)) {
                    _cg_0 = m_Arena.Dict_Combine[p_name];
                }

                if (_cg_0 == null) {
                    _cg_0 = new CombineGroup();
                    _cg_0.Mtrl = p_mtrl;
                    m_Arena.Dict_Combine.Add(p_name, _cg_0);
                }

                return _cg_0;
            }
        }

        //                                                          _backdrop_
        //////////////////////////////////////////////////////////////////////////////////////////
        /// public interface
        //////////////////////////////////////////////////////////////////////////////////////////
        public static void Framemove()
        {
            // Renderer is killed, then you may not access it.
            if (null == m_Rend_Point) {
                // The blink runs only after a point-target node was found in a loaded arena.
                return;
            }

            if (null == m_Mtrl_Point) {
                return;
            }

            // Every 0.5 seconds the index toggles 0, 1, 0 and so on; at 60 frames per second that
            // is about every 30 frames.
            m_Time_Point -= Time.deltaTime;
            if (m_Time_Point > 0) {
                return;
            }

            m_Time_Point = m_TimeLimit_Point;

            m_Index_Point++;
            m_Index_Point %= 2;
            m_Rend_Point.material = m_Mtrl_Point[m_Index_Point];
        }

        // \param p_name: Prefab name
        public static Transform Load(string p_name)
        {
            // A bundle reference still held from an earlier Load is unloaded together with its
            // objects and reported as an error. Unload is what clears it between loads.
            if (null != m_AB) {
                m_AB.Unload(true);
                m_AB = null;

                Debug_FENRATRA.LogError("Arena AB exist.");
            }

            Transform _tf;

            // switch_1
            string _path = "FENRATRA/AB/" + Path_QUALARA.PlatformDir + "arena/" + p_name;
            // Loads the prefab named p_name from the platform's arena bundle folder under
            // Resources; m_AB is passed by reference for the loader to fill.
            m_GO = GO_QUALARA.LoadAB_fromResources(_path, ref m_AB);
            m_GO.name = p_name;

            // switch_2
            _tf = m_GO.transform;

            // otherwise we may still hold memory
            // when we called Resources.UnloadUnusedAssets()
            m_AB.Unload(false);

            // For are000 the road_02 child is detached and destroyed before traversal, so it gets
            // no material, merging or collision handling.
            if ("are000" == p_name) {
                Transform _tf_res = _tf.FindChild("road_02");
                if (null != _tf_res) {
                    _tf_res.parent = null;
                    GO_QUALARA.Destroy(_tf_res);
                    _tf_res = null;
                }
            }
 
            // Mapping, traversal, merging and lighting all finish before the root is returned.
            P_Init(_tf);

            return _tf;
        }

        /// <summary>
        /// Expects a preceding Load, since it dereferences m_Arena. Clears the mapping and camera,
        /// destroys the arena root, releases the bundle and asks Unity to free assets that nothing
        /// references any more. Start points, ranges and templates are not cleared here.
        /// </summary>
        public static void Unload()
        {
            Cam = null;

            m_Water = null;

            // switch_1
            m_Arena.Dict_Mtrl.Clear();
            m_Arena.Dict_Combine.Clear();

            m_Arena = null;

            // switch_2
            if (null != m_GO) {
                GO_QUALARA.Destroy(m_GO);
                m_GO = null;
            }

            // switch_3
            if (null == m_AB) {
                return;
            }

            m_AB.Unload(false);
            m_AB = null;

            // Runs after the root is destroyed and the bundle released, so assets used only by the
            // arena are unreferenced before the sweep.
            Resources.UnloadUnusedAssets();
        }
    }
}
