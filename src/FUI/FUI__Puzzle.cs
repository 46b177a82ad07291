using UnityEngine;
using QUALARA;

namespace FUI
{
	// An element drawn from several pieces of the atlas, named <texture>_<piece> (FUI_Base.getBound_xx):
	// the corners keep their size, the middle pieces stretch to the element's dimension (Geometry_QUALARA.creatQuad_xx).
	public abstract class FUI__Puzzle : FUI_Base
	{
		// what FUI_Base.CreateQuad makes of the element before it computes the quads: material, queue, bounds
		protected MeshCreation P_CreateQuad(float p_z, Rect_QUALARA[][] p_pieces)
		{
			int queue;
			Material mtrl;
			// With no XNT_TDEX the material comes from XNT_TD; otherwise it comes from P_getMtrl2.
			if (null == XNT_TDEX || XNT_TDEX.Length == 0)
			{
				mtrl = P_getMtrl(XNT_TD, out queue);
			}
			else
			{
				mtrl = P_getMtrl2(out queue);
			}
			// A queue of 0 from the lookup becomes 1, the same default as FUI_Page.Create uses.
			if (queue == 0)
			{
				queue = 1;
			}
			XNT_Shader = queue;
			XNT_Mtrl = MtrlType.RT;
			// A canvas still at 0 counts as 1920x1080, as in FUI_Page.Create.
			return new MeshCreation()
			{
				GO = gameObject,
				Canvas_W = (Page.Canvas_W == 0 ? 1920 : Page.Canvas_W),
				Canvas_H = (Page.Canvas_H == 0 ? 1080 : Page.Canvas_H),
				Z = p_z, Bound = m_Bound, Bound_Host = null == m_Host ? null : m_Host.Bound,
				Mtrl = mtrl, AA_Quad = p_pieces
			};
		}

		// the CQ_* of the pieces (as FUI_Dialog77 makes them), then the tail
		protected void P_createQuad_Pieces(float p_z, Rect_QUALARA[][] p_pieces, FUI_Map p_map)
		{
			int x, y, tw, th;
			MeshCreation mc = P_CreateQuad(p_z, p_pieces);
			mc.Map = p_map;
			Vector3 pos = P_createQuad_Multi(mc, out x, out y, out tw, out th);
			// The CQ_* fields keep everything CreateMesh needs, so the mesh can be built on the
			// first show without the pieces being looked up again.
			CQ_Geo = m_Bound.Raw;
			CQ_UV = new Rect(x, y, p_map.TexX, p_map.TexY);
			CQ_TD = new Vector2(tw, th);
			CQ_Pos = pos;
			CQ_Quad = P_RectAA2String(p_pieces);
			P_postCreate(pos);
		}

		// the tail of FUI_Base.CreateQuad, and the hit-test corners LT/RB that FUI_Button makes
		protected void P_postCreate(Vector3 p_pos)
		{
			P_applyFlash();
			if (null != m_Host)
			{
				// The element is reparented first, so p_pos is then taken relative to the host.
				transform.parent = m_Host.transform;
				transform.localPosition = p_pos;
			}
			gameObject.layer = m_Mgr.Layer;
			m_Rend = transform.GetComponent<Renderer>();
			if (null != m_Rend)
			{
				m_Rend.enabled = false;
			}
			if (null != m_Font)
			{
				m_Font.CreateQuad(0f);
				// The font sits 0.1 lower in z than its element, so the two are not at the same
				// depth.
				m_Font.transform.localPosition = new Vector3(0f, 0f, p_pos.z - 0.1f);
			}
			// For a 100x40 bound, LT is at (-50, 20) and RB at (50, -20). With an odd width of
			// 101, LT.x is -50.5 and RB.x is 50.5.
			float w = m_Bound.width / 2.0f;
			float h = m_Bound.height / 2.0f;
			GO_QUALARA.New("LT", transform).localPosition = new Vector3(-w, h, 0f);
			GO_QUALARA.New("RB", transform).localPosition = new Vector3(m_Bound.width - w, h - m_Bound.height, 0f);
		}

		protected void P_CreateMesh(Geometry_QUALARA p_geo)
		{
			Material mtrl = P_takeMtrl();
			m_Rend = Geometry_QUALARA.Generate(p_geo, gameObject, mtrl, CQ_Pos);
			if (null != m_Rend)
			{
				m_Rend.sharedMaterial = mtrl;
			}
			P_Attach();
			CreateMesh_Sub();
		}

		// a mirrored element: the pieces change places and each one is turned over
		// (a negative size, which the geometry takes the absolute value of); the atlas' rects stay as they are
		protected static void P_Flip(Rect_QUALARA[][] p_pieces, bool p_h, bool p_v)
		{
			if (!p_h && !p_v)
			{
				return;
			}
			if (p_v)
			{
				// Reversing the rows mirrors vertically, and reversing each row mirrors
				// horizontally.
				System.Array.Reverse(p_pieces);
			}
			foreach (Rect_QUALARA[] row in p_pieces)
			{
				if (p_h)
				{
					System.Array.Reverse(row);
				}
				for (int i = 0; i < row.Length; i++)
				{
					// Each piece is rebuilt from Raw before it is flipped, so the rect that
					// getBound returned keeps its sign.
					row[i] = (Rect_QUALARA)row[i].Raw;
					if (p_h)
					{
						row[i].flipH();
					}
					if (p_v)
					{
						row[i].flipV();
					}
				}
			}
		}
	}

	// 1x3: <texture>_t, _c, _b; the middle one stretches vertically
	public class FUI__Puzzle_13 : FUI__Puzzle
	{
		protected virtual bool Flip13_V { get { return false; } }

		public override void CreateQuad(float p_z)
		{
			FUI_Map map;
			Rect_QUALARA[][] pieces = getBound_13(XNT_Texture, out XNT_TD, out map);
			P_Flip(pieces, false, Flip13_V);
			P_createQuad_Pieces(p_z, pieces, map);
		}

		public override void CreateMesh()
		{
			P_CreateMesh(Geometry_QUALARA.creatQuad_13(CQ_Geo, (int)CQ_UV.x, (int)CQ_UV.y, (int)CQ_UV.width, (int)CQ_UV.height,
				(int)CQ_TD.x, (int)CQ_TD.y, P_String2RectAA(CQ_Quad)));
		}
	}

	// 2x1: <texture>_l, _r, sharing the width in the ratio of their own widths
	public class FUI__Puzzle_21 : FUI__Puzzle
	{
		protected virtual bool Flip21_V { get { return false; } }

		public override void CreateQuad(float p_z)
		{
			FUI_Map map;
			Rect_QUALARA[][] pieces = getBound_21(XNT_Texture, out XNT_TD, out map);
			P_Flip(pieces, false, Flip21_V);
			P_createQuad_Pieces(p_z, pieces, map);
		}

		public override void CreateMesh()
		{
			P_CreateMesh(Geometry_QUALARA.creatQuad_21(CQ_Geo, (int)CQ_UV.x, (int)CQ_UV.y, (int)CQ_UV.width, (int)CQ_UV.height,
				(int)CQ_TD.x, (int)CQ_TD.y, P_String2RectAA(CQ_Quad)));
		}
	}

	// 3x1: <texture>_l, _c, _r; the middle one stretches horizontally
	public class FUI__Puzzle_31 : FUI__Puzzle
	{
		protected virtual bool Flip31_H { get { return false; } }
		protected virtual bool Flip31_V { get { return false; } }

		public override void CreateQuad(float p_z)
		{
			FUI_Map map;
			Rect_QUALARA[][] pieces = getBound_31(XNT_Texture, out XNT_TD, out map);
			P_Flip(pieces, Flip31_H, Flip31_V);
			P_createQuad_Pieces(p_z, pieces, map);
		}

		public override void CreateMesh()
		{
			P_CreateMesh(P_createGeo(CQ_Geo));
		}

		// a progress bar: the same element p_width wide, its left edge in place
		public void Resize(int p_width)
		{
			// The left end, right end and height stay; only the middle piece changes. For example,
			// ends of 20 and 20 with Resize(120) give a middle of 80.
			Rect_QUALARA bound = CQ_Geo;
			bound.W = p_width;
			// Only vertices, colors and UVs are replaced. The triangles stay, which works because
			// the piece count is the same.
			Geometry_QUALARA.Update(P_createGeo(bound), transform);
		}

		private Geometry_QUALARA P_createGeo(Rect_QUALARA p_bound)
		{
			return Geometry_QUALARA.creatQuad_31(p_bound, (int)CQ_UV.x, (int)CQ_UV.y, (int)CQ_UV.width, (int)CQ_UV.height,
				(int)CQ_TD.x, (int)CQ_TD.y, P_String2RectAA(CQ_Quad));
		}
	}

	// 3x3: <texture>_lt, _top, _rt, _left, _center, _right, _lb, _bottom, _rb
	public class FUI__Puzzle_33 : FUI__Puzzle
	{
		protected virtual bool FlipH { get { return false; } }
		protected virtual bool FlipV { get { return false; } }

		public override void CreateQuad(float p_z)
		{
			FUI_Map map;
			Rect_QUALARA[][] pieces = getBound_dlg33(XNT_Texture, out XNT_TD, out map);
			P_Flip(pieces, FlipH, FlipV);
			P_createQuad_Pieces(p_z, pieces, map);
		}

		public override void CreateMesh()
		{
			P_CreateMesh(Geometry_QUALARA.creatQuad_33(CQ_Geo, (int)CQ_UV.x, (int)CQ_UV.y, (int)CQ_UV.width, (int)CQ_UV.height,
				(int)CQ_TD.x, (int)CQ_TD.y, P_String2RectAA(CQ_Quad)));
		}
	}

	// 7x7 frame with the pieces of FUI_Dialog77 (<texture>_lt, _lt-h-flex, ...), every piece at its own size
	// (the resize tables of Geometry_QUALARA.creatQuad_B7 are all 0)
	public class FUI__Puzzle_b7 : FUI__Puzzle
	{
		public override void CreateQuad(float p_z)
		{
			FUI_Map map;
			Rect_QUALARA[][] pieces = getBound_dlg77(XNT_Texture, out XNT_TD, out map);
			// One row per piece row, sized like that row, because creatQuad_B7 indexes the tables
			// [i][j].
			int[][] resize = new int[pieces.Length][];
			for (int i = 0; i < resize.Length; i++)
			{
				resize[i] = new int[pieces[i].Length];
			}
			// Width and height share one all-zero table.
			CQ_Resize_W = CQ_Resize_H = P_IntAA2String(resize);
			P_createQuad_Pieces(p_z, pieces, map);
		}

		public override void CreateMesh()
		{
			P_CreateMesh(Geometry_QUALARA.creatQuad_B7(CQ_Geo, (int)CQ_UV.x, (int)CQ_UV.y, (int)CQ_UV.width, (int)CQ_UV.height,
				(int)CQ_TD.x, (int)CQ_TD.y, P_String2RectAA(CQ_Quad), P_String2IntAA(CQ_Resize_W), P_String2IntAA(CQ_Resize_H)));
		}
	}
}
