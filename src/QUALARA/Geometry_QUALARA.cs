/*
 * Builds 2D quad meshes for Unity. Create_Quad turns a screen-style rectangle, with y growing
 * downward, and a pixel UV rectangle into four vertices, normalized and V-flipped UVs, two
 * triangles and per-vertex colors. The creatQuad_ methods lay out grids of such quads: fixed cells
 * keep their source size, and stretch cells take up whatever bound size is left over. The grid is
 * then merged with Combine_List, which rebases indices as it appends each part. Generate attaches
 * the result to a GameObject as a MeshFilter, Mesh and MeshRenderer, and the Update methods later
 * overwrite vertex data on an existing MeshFilter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QUALARA
{
	/// <summary>
	/// Geometry CR.
	/// </summary>
	public class Geometry_QUALARA
	{
		private string m_Name;
		private Vector3[] m_Vertices;
		private Vector2[] m_UVs;
		private int[] m_Indices;
		private Color[] m_Colors;
		/// <summary>
		/// Depth is copied from the creating call; Combine_List leaves it at its default of 0.
		/// </summary>
		private float m_Z;

		public Geometry_QUALARA()
		{			
		}

		public Geometry_QUALARA( Vector3 [] p_vtx, Vector2 [] p_uv, int [] p_idx, Color [] p_color, float p_z)
		{
			m_Vertices = p_vtx;
			m_UVs = p_uv;
			m_Indices = p_idx;
			m_Colors = p_color;
			m_Z = p_z; 
		}
		
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name 
		{
			get
			{ return m_Name; }
			set
			{ m_Name = value; }
		}		
		
		/// <summary>
		/// Gets or sets the vertices.
		/// </summary>
		/// <value>The vertices.</value>
		public Vector3 [] Vertices
		{
			get
			{ return m_Vertices; }
			set
			{ m_Vertices = value; }
		}

		/// <summary>
		/// Gets or sets the u vs.
		/// </summary>
		/// <value>The u vs.</value>
		public Vector2 [] UVs
		{
			get
			{ return m_UVs; }
			set
			{ m_UVs = value; }
		}
		
		/// <summary>
		/// Gets or sets the indices.
		/// </summary>
		/// <value>The indices.</value>
		public int [] Indices
		{
			get
			{ return m_Indices; }
			set
			{ m_Indices = value; }
		}

		/// <summary>
		/// Gets or sets the colors.
		/// </summary>
		/// <value>The colors.</value>
		public Color [] Colors
		{
			get
			{ return m_Colors; }
			set
			{ m_Colors = value; }
		}

		/// <summary>
		/// Gets or sets the z.
		/// </summary>
		/// <value>The z.</value>
		public float Z
		{
			get
			{ return m_Z; }
			set
			{ m_Z = value; }
		}

		/// <summary>
		/// Makes a full-texture white quad at depth 0: the next overload passes a unit UV rectangle
		/// with texture size 1, so the UVs span 0 to 1.
		/// </summary>
		public static Geometry_QUALARA Create_Quad(Rect p_rect, Vector2 p_scr_ofs)
		{
			return Create_Quad(p_rect, 0f, Color.white, p_scr_ofs);
		}

		public static Geometry_QUALARA Create_Quad(Rect p_rect, float p_z, Color p_color, Vector2 p_scr_ofs)
		{
			return Create_Quad(p_rect, p_z, p_color, new Rect(0f, 0f, 1f, 1f), 1f, 1f, p_scr_ofs);
		}

		/// <summary>
		/// The rectangle's y is negated so a rectangle measured downward lands below the origin,
		/// and the screen offset is subtracted from x but added to y. The UV rectangle is divided
		/// by the texture size and flipped with 1 - v. For rect (10,20,30,40) with no offset,
		/// vertices run x 10 to 40 and y -20 to -60; a UV rect (0,0,64,32) on a 128x64 texture
		/// gives UVs (0,1),(0,0.5),(0.5,0.5),(0.5,1).
		/// </summary>
		public static Geometry_QUALARA Create_Quad(Rect p_rect, float p_z, Color p_color, Rect p_uv, float p_t2d_w, float p_t2d_h, Vector2 p_scr_ofs)
		{
			float z = p_z;
			float ymin = -p_rect.yMin;
			float ymax = -p_rect.yMax;
			Rect uvr = new Rect(p_uv.x / p_t2d_w, p_uv.y / p_t2d_h, p_uv.width / p_t2d_w, p_uv.height / p_t2d_h);
			Vector2 [] uvs = new Vector2 []
			{
				new Vector2(uvr.xMin, 1f - uvr.yMin),
				new Vector2(uvr.xMin, 1f - uvr.yMax),
				new Vector2(uvr.xMax, 1f - uvr.yMax),
				new Vector2(uvr.xMax, 1f - uvr.yMin),
			};
			// Corner order is top-left, bottom-left, bottom-right, top-right in screen terms,
			// matching the UV order above.
			Vector3 [] vtxs = new Vector3 []
			{
				new Vector3(p_rect.xMin - p_scr_ofs.x, ymin + p_scr_ofs.y, z),
				new Vector3(p_rect.xMin - p_scr_ofs.x, ymax + p_scr_ofs.y, z),
				new Vector3(p_rect.xMax - p_scr_ofs.x, ymax + p_scr_ofs.y, z),
				new Vector3(p_rect.xMax - p_scr_ofs.x, ymin + p_scr_ofs.y, z),
			};
			// Triangles 0-3-1 and 3-2-1 share the top-right to bottom-left diagonal and are both
			// clockwise in the x-right, y-up plane, which Unity treats as front-facing; reordering
			// the corners changes this.
			int [] idxs = new int []{0,3,1,3,2,1};
			Color [] clrs = new Color []
			{
				p_color, p_color, p_color, p_color,
			};
			return new Geometry_QUALARA(vtxs, uvs, idxs, clrs, p_z);
		}

		/// <summary>
		/// Stacks three full-width bands downward from (p_x, p_y), one for the first cell of each
		/// p_aa_uv row, so p_aa_uv needs at least three rows. The top and bottom bands keep their
		/// source heights and the middle one takes the rest: a bound 100 high with cells 10 and 20
		/// high gives bands 10, 70 and 20. Each UV rect is shifted by (p_tx, p_ty) and normalized
		/// against the p_tw by p_th texture.
		/// </summary>
		public static Geometry_QUALARA creatQuad_13(Rect_QUALARA p_bound, int p_x, int p_y, int p_tx, int p_ty, int p_tw, int p_th, Rect_QUALARA[][] p_aa_uv)
		{
			int i;
			int x = 0;
			int y = 0;
			int w = p_bound.W;
			int h = p_bound.H;
			Rect_QUALARA uv;
			Rect rect;
			Geometry_QUALARA part;
			int[] dims = new int[3];
			for (i = 0; i < 3; i++)
			{
				dims[i] = Mathf.Abs(p_aa_uv[i][0].H);
			}
			dims[1] = h - dims[0] - dims[2];
			List<Geometry_QUALARA> list = new List<Geometry_QUALARA>();
			for (i = 0; i < dims.Length; i++)
			{
				uv = (Rect_QUALARA)p_aa_uv[i][0].Raw;
				uv.Offset(p_tx, p_ty);
				rect = new Rect(x + p_x, y + p_y, w, dims[i]);
				part = Create_Quad(rect, 0f, Color.white, uv.Raw, p_tw, p_th, Vector2.zero);
				list.Add(part);
				y+=dims[i];
			}
			part = Geometry_QUALARA.Combine_List(list);
			return part;
		}

		/// <summary>
		/// Splits the bound width between the first two cells of row 0 in proportion to their
		/// source widths, at full height. Widths 30 and 10 on a bound 100 wide give ratio 1/3, so
		/// the first part is (int)(100 / 1.333) = 75 and the second 25. The second part is the
		/// remainder, so the two parts total the bound width.
		/// </summary>
		public static Geometry_QUALARA creatQuad_21(Rect_QUALARA p_bound, int p_x, int p_y, int p_tx, int p_ty, int p_tw, int p_th, Rect_QUALARA[][] p_aa_uv)
		{
			int i;
			int x = 0;
			int y = 0;
			int w = p_bound.W;
			int h = p_bound.H;
			Rect_QUALARA uv;
			Rect rect;
			Geometry_QUALARA part;
			int[] dims = new int[2];
			for (i = 0; i < 2; i++)
			{
				dims[i] = Mathf.Abs(p_aa_uv[0][i].W);
			}
			float ratio1 = (float)dims[1] / (float)dims[0];
			int length0 = (int)(w / (ratio1 + 1.0f));
			dims[0] = length0;
			dims[1] = w - length0;
			List<Geometry_QUALARA> list = new List<Geometry_QUALARA>();
			for (i = 0; i < 2; i++)
			{
				uv = (Rect_QUALARA)p_aa_uv[0][i].Raw;
				uv.Offset(p_tx, p_ty);
				rect = new Rect(x + p_x, y + p_y, dims[i], h);
				part = Create_Quad(rect, 0f, Color.white, uv.Raw, p_tw, p_th, Vector2.zero);
				list.Add(part);
				x += dims[i];
			}
			part = Geometry_QUALARA.Combine_List(list);
			return part;
		}

		/// <summary>
		/// Makes three side-by-side columns from row 0 at full bound height. The outer columns keep
		/// their source widths and the middle column becomes w minus both: w 120 with ends 16 and
		/// 24 leaves 80.
		/// </summary>
		public static Geometry_QUALARA creatQuad_31(Rect_QUALARA p_bound, int p_x, int p_y, int p_tx, int p_ty, int p_tw, int p_th, Rect_QUALARA[][] p_aa_uv)
		{
			int i;
			int x = 0;
			int y = 0;
			int w = p_bound.W;
			int h = p_bound.H;
			Rect_QUALARA uv;
			Rect rect;
			Geometry_QUALARA part;
			int[] dims = new int[3];
			for (i = 0; i < 3; i++)
			{
				dims[i] = Mathf.Abs(p_aa_uv[0][i].W);
			}
			dims[1] = w - dims[0] - dims[2];
			List<Geometry_QUALARA> list = new List<Geometry_QUALARA>();
			for (i = 0; i < dims.Length; i++)
			{
				uv = (Rect_QUALARA)p_aa_uv[0][i].Raw;
				uv.Offset(p_tx, p_ty);
				rect = new Rect(x + p_x, y + p_y, dims[i], h);
				part = Create_Quad(rect, 0f, Color.white, uv.Raw, p_tw, p_th, Vector2.zero);
				list.Add(part);
				x += dims[i];
			}
			part = Geometry_QUALARA.Combine_List(list);
			return part;
		}

		/// <summary>
		/// Builds a nine-slice layout over a square p_aa_uv grid of at least 3 by 3. Column 1 in
		/// every row gets w minus row 1's left and right widths, and row 1 in every column gets h
		/// minus column 1's top and bottom heights, so corners keep their source size while edges
		/// and centre stretch. For example, w 100 with side widths 10 and 15 gives a middle column
		/// of 75.
		/// </summary>
		public static Geometry_QUALARA creatQuad_33(Rect_QUALARA p_bound, int p_x, int p_y, int p_tx, int p_ty, int p_tw, int p_th, Rect_QUALARA[][] p_aa_uv)
		{
			int i;
			int j;
			int k;
			int x = 0;
			int y = 0;
			int w = p_bound.W;
			int h = p_bound.H;
			Rect_QUALARA uv;
			Rect rect;
			Geometry_QUALARA part;
			int dims = p_aa_uv.Length;
			int[][] aaW = new int[dims][];
			int[][] aaH = new int[dims][];
			for (i = 0; i < dims; i++)
			{
				aaW[i] = new int[dims];
				aaH[i] = new int[dims];
				for (j = 0; j < dims; j++)
				{
					aaW[i][j] = Mathf.Abs(p_aa_uv[i][j].W);
					aaH[i][j] = Mathf.Abs(p_aa_uv[i][j].H);
				}
			}
			k = w - aaW[1][0] - aaW[1][2];
			for (i = 0; i < dims; i++)
			{
				aaW[i][1] = k;
			}
			k = h - aaH[0][1] - aaH[2][1];
			for (j = 0; j < dims; j++)
			{
				aaH[1][j] = k;
			}
			List<Geometry_QUALARA> list = new List<Geometry_QUALARA>();
			y = 0;
			for (i = 0; i < dims; i++)
			{
				x = 0;
				for (j = 0; j < dims; j++)
				{
					uv = (Rect_QUALARA)p_aa_uv[i][j].Raw;
					uv.Offset(p_tx, p_ty);
					rect = new Rect(x + p_x, y + p_y, aaW[i][j], aaH[i][j]);
					part = Create_Quad(rect, 0f, Color.white, uv.Raw, p_tw, p_th, Vector2.zero);
					list.Add(part);
					x += aaW[i][j];
				}
				// Rows advance by column 0's height, so each cell in a row is placed as if it
				// shared that height.
				y += aaH[i][0];
			}
			part = Geometry_QUALARA.Combine_List(list);
			return part;
		}

		/// <summary>
		/// Shared by all calls; creatQuad_B7 fills it on first use with keys "00" and "01".
		/// </summary>
		static Dictionary<string, int> nf;
		/// <summary>
		/// The grid's indices reach 5 and its last index is mid, so p_aa_uv must be square with at
		/// least six rows; null cells are skipped and keep zero size. Widths come straight from
		/// uv.W, without Abs.
		/// </summary>
		public static Geometry_QUALARA creatQuad_77(Rect_QUALARA p_bound, int p_x, int p_y, int p_tx, int p_ty, int p_tw, int p_th, Rect_QUALARA[][] p_aa_uv)
		{
			int i;
			int j;
			int w0;
			int h0;
			int x;
			int y;
			int ww;
			int hh;
			int W = 0;
			int H = 0;
			int w2 = 0;
			int w3 = 0;
			int w4 = 0;
			int h2 = 0;
			int h3 = 0;
			int h4 = 0;
			Rect_QUALARA uv;
			Rect rect;
			Geometry_QUALARA part;
			ww = p_bound.W;
			hh = p_bound.H;
			int dims = p_aa_uv.Length;
			int mid = dims - 1;
			int[][] aaW = new int[dims][];
			int[][] aaH = new int[dims][];
			// w2 is reset for each row, so after the loop it holds only the last row's sum of
			// even-column widths.
			for (i = 0; i < aaW.Length; i++)
			{
				aaW[i] = new int[dims];
				W = 0;
				w2 = 0;
				w3 = 0;
				for (j = 0; j < aaW.Length; j++)
				{
					uv = p_aa_uv[i][j];
					if(uv == null)
					{
						continue;
					}
					w0 = uv.W;
					aaW[i][j] = w0;
					if(j % 2 == 0)
					{
						w2 += w0;
					}
					else
					{
						w3 += w0;
					}
					W += w0;
				}
			}
			// The width left after those even columns is split in three over columns 1, 5 and 3 of
			// the first and last rows, and column 3 gets the integer remainder: 61 left gives 20,
			// 20 and 21.
			w0 = ww - w2;
			int span = w0 / 3;
			aaW[mid][1] = aaW[0][1] = span;
			w0 -= span;
			aaW[mid][5] = aaW[0][5] = span;
			w0 -= span;
			aaW[mid][3] = aaW[0][3] = w0;
			// Row 1's column 1 instead fills the gap between row 1's first and last cells.
			aaW[1][1] = ww - aaW[1][0] - aaW[1][mid];
			h0 = 0;
			h2 = 0;
			h3 = 0;
			h4 = 0;
			// h0 is not reset per row, so it ends as the last non-null cell's height in the row,
			// or as the previous row's value if the whole row is null; even rows add it into h3.
			for (i = 0; i < aaH.Length; i++)
			{
				aaH[i] = new int[dims];
				for (j = 0; j < aaH.Length; j++)
				{
					uv = p_aa_uv[i][j];
					if(uv == null)
					{
						continue;
					}
					h0 = uv.H;
					aaH[i][j] = h0;
				}
				if(i % 2 == 0)
				{
					h3 += h0;
				}
				else
				{
					h4 += h0;
				}
				H += h0;
			}
			// The height left after the even rows is split the same way over rows 1, 5 and 3 of
			// the first and last columns, and row 1's column 1 spans between column 1's top and
			// bottom cells.
			h0 = hh - h3;
			span = h0 / 3;
			aaH[1][mid] = aaH[1][0] = span;
			h0 -= span;
			aaH[5][mid] = aaH[5][0] = span;
			h0 -= span;
			aaH[3][mid] = aaH[3][0] = h0;
			aaH[1][1] = hh - aaH[0][1] - aaH[mid][1];
			List<Geometry_QUALARA> list = new List<Geometry_QUALARA>();
			y = 0;
			for (i = 0; i < aaW.Length; i++)
			{
				x = 0;
				for (j = 0; j < aaW[0].Length; j++)
				{
					uv = p_aa_uv[i][j];
					if(uv == null)
					{
						continue;
					}
					// In rows 2 through dims-2, cells after column 0 other than column 1 snap x to
					// ww minus row 1's last width, which pins them against the right edge.
					if(j > 0 && i > 1 && i < dims-1 && j != 1 && i != 1)
					{
						x = ww - aaW[1][mid];
					}
					uv = (Rect_QUALARA)uv.Raw;
					uv.Offset(p_tx, p_ty);
					rect = new Rect(x + p_x, y + p_y, aaW[i][j], aaH[i][j]);
					part = Create_Quad(rect, 0f, Color.white, uv.Raw, p_tw, p_th, Vector2.zero);
					list.Add(part);
					x += aaW[i][j];
				}
				// Rows advance by column 0's height.
				y += aaH[i][0];
			}
			part = Geometry_QUALARA.Combine_List(list);
			return part;
		}

		/// <summary>
		/// Works like creatQuad_77, but a cell's size comes from p_aa_resize_w and p_aa_resize_h
		/// when these are nonzero, and otherwise from the absolute source size. col is the outer
		/// length and row the inner one. aaW is sized by row but indexed by the outer index, so the
		/// inner length must be at least the outer one, and indices up to 5 must exist.
		/// </summary>
		public static Geometry_QUALARA creatQuad_B7(Rect_QUALARA p_bound, int p_x, int p_y, int p_tx, int p_ty, int p_tw, int p_th, Rect_QUALARA[][] p_aa_uv, int[][] p_aa_resize_w, int[][] p_aa_resize_h)
		{
			int i;
			int j;
			int w0;
			int h0;
			int x = 0;
			int y = 0;
			int width = 0;
			int height = 0;
			int W = 0;
			int H = 0;
			int ww = p_bound.W;
			int hh = p_bound.H;
			Rect_QUALARA uv;
			Rect rect;
			Geometry_QUALARA part;
			int col = p_aa_uv.Length;
			int row = p_aa_uv[0].Length;
			int rCol = col - 1;
			int rRow = row - 1;
			int[][] aaW = new int[row][];
			int[][] aaH = new int[col][];
			// Rows are scanned from last to first, so y ends holding row 0's width sum over every
			// column except 5; that sum then sets row 0's column 5 to fill ww.
			for (i = rCol; i >= 0; i--)
			{
				aaW[i] = new int[row];
				x = 0;
				y = 0;
				width = 0;
				for (j = 0; j < aaW.Length; j++)
				{
					uv = p_aa_uv[i][j];
					if(uv == null)
					{
						continue;
					}
					w0 = p_aa_resize_w[i][j];
					if(w0 == 0)
					{
						w0 = Mathf.Abs(uv.W);
					}
					aaW[i][j] = w0;
					if(j != 5)
					{
						y += w0;
					}
					else
					{
						width += w0;
					}
					x += w0;
				}
			}
			w0 = ww - y;
			aaW[0][5] = w0;
			// Column 1 of row 1 and of the last row stretches between row 1's first and last
			// cells.
			aaW[rCol][1] = aaW[1][1] = ww - aaW[1][0] - aaW[1][rRow];
			h0 = 0;
			width = 0;
			height = 0;
			W = 0;
			H = 0;
			for (i = 0; i < col; i++)
			{
				aaH[i] = new int[row];
				// Columns are scanned from last to first, so h0 ends as the row's lowest-index
				// non-null height, normally column 0. Every row except 3 adds that height into the
				// running sum held in width.
				for (j = rRow; j >= 0; j--)
				{
					uv = p_aa_uv[i][j];
					if(uv == null)
					{
						continue;
					}
					h0 = p_aa_resize_h[i][j];
					if(h0 == 0)
					{
						h0 = Mathf.Abs(uv.H);
					}
					aaH[i][j] = h0;
				}
				if(i != 3)
				{
					width += h0;
				}
				else
				{
					height += h0;
				}
				H += h0;
			}
			// Row 3's first and last cells take the height left over: hh 200 with the other rows
			// summing to 150 leaves 50. Row 1's column 1 spans between column 1's top and bottom
			// cells.
			h0 = hh - width;
			aaH[3][rRow] = aaH[3][0] = h0;
			aaH[1][1] = hh - aaH[0][1] - aaH[rCol][1];
			h0 = 0;
			List<Geometry_QUALARA> list = new List<Geometry_QUALARA>();
			for (i = 0; i < col; i++)
			{
				w0 = 0;
				for (j = 0; j < aaW[0].Length; j++)
				{
					uv = p_aa_uv[i][j];
					if(uv == null)
					{
						continue;
					}
					// Uses the same right-edge pinning as creatQuad_77, based on row 1's last
					// width; here w0 and h0 serve as the running x and y.
					if(j > 0 && i > 1 && i < col-1 && j != 1 && i != 1)
					{
						w0 = ww - aaW[1][rRow];
					}
					uv = (Rect_QUALARA)uv.Raw;
					uv.Offset(p_tx, p_ty);
					rect = new Rect(w0 + p_x, h0 + p_y, aaW[i][j], aaH[i][j]);
					part = Create_Quad(rect, 0f, Color.white, uv.Raw, p_tw, p_th, Vector2.zero);
					bool b = true;
					string key = i+string.Empty+j;
					if(key != null)
					{
						if(nf == null)
						{
							nf = new Dictionary<string, int>(2);
							nf.Add("00", 0);
							nf.Add("01", 0);
						}
						int forb;
						if(nf.TryGetValue(key, out forb))
						{
							if(forb == 0)
							{
								b = true;
							}
						}
					}				
					if(b)
					{
						list.Add(part);
					}
					w0 += aaW[i][j];
				}
				h0 += aaH[i][0];
			}
			part = Geometry_QUALARA.Combine_List(list);
			return part;
		}

		/// <summary>
		/// Combines the list of geometries.
		/// </summary>
		/// <returns>The list.</returns>
		/// <param name="p_list">P list.</param>
		public static Geometry_QUALARA Combine_List(List<Geometry_QUALARA> p_list)
		{
			// The first pass sums the array lengths so each result array is allocated once; the
			// second pass copies the parts in list order.
			int i;
			int j;
			int indicesLen = 0;
			int uvsLen = 0;
			int vertsLen = 0;
			int colorsLen = 0;
			//init
			for(i=0; i<p_list.Count; i++)
			{
				Geometry_QUALARA GEO = p_list[i];
				indicesLen += GEO.Indices.Length;
				uvsLen += GEO.UVs.Length;
				vertsLen += GEO.Vertices.Length;
				colorsLen += GEO.Colors.Length;
			}
			
			// Name and Z keep their defaults; an empty list gives a geometry with four empty
			// arrays.
			Geometry_QUALARA geo = new Geometry_QUALARA();
			geo.m_Indices = new int[indicesLen];
			geo.m_UVs = new Vector2[uvsLen];
			geo.m_Vertices = new Vector3[vertsLen];
			geo.m_Colors = new Color[colorsLen];
			
			indicesLen = 0;
			uvsLen = 0;
			vertsLen = 0;
			colorsLen = 0;
			for(i=0; i<p_list.Count; i++)
			{
				Geometry_QUALARA GEO = p_list[i];
				// Indices are copied before this part's vertices, so vertsLen still counts only
				// earlier parts and each index is rebased onto them. Two quads give 0,3,1,3,2,1
				// followed by 4,7,5,7,6,5.
				for(j=0; j<GEO.Indices.Length; j++)
				{
					geo.m_Indices[indicesLen] = GEO.Indices[j] + vertsLen;
					++indicesLen;
				}
				for(j=0; j<GEO.UVs.Length; j++)
				{
					geo.m_UVs[uvsLen] = GEO.UVs[j];
					++uvsLen;
				}
				for(j=0; j<GEO.Vertices.Length; j++)
				{
					geo.m_Vertices[vertsLen] = GEO.Vertices[j];
					++vertsLen;
				}
				for(j=0; j<GEO.Colors.Length; j++)
				{
					geo.m_Colors[colorsLen] = GEO.Colors[j];
					++colorsLen;
				}
			}
			return geo;
		}

		/// <summary>
		/// Generate Mesh.
		/// </summary>
		/// <returns>The generate.</returns>
		/// <param name="p_val">P value.</param>
		/// <param name="p_parent">P parent.</param>
		/// <param name="p_mtrl">P mtrl.</param>
		/// <param name="p_pos">P position.</param>
		public static GameObject Generate(Geometry_QUALARA p_val, Transform p_parent, Material p_mtrl, Vector3 p_pos)
		{
			// The other overload sets the local position before any parent exists. Unity keeps the
			// world position when a parent is assigned, so the value is read back and reapplied to
			// make p_pos relative to p_parent.
			GameObject host = new GameObject();
			Generate(p_val, host, p_mtrl, p_pos);
			Vector3 angle = host.transform.localPosition;
			host.transform.parent = p_parent;
			host.transform.localPosition = angle;
			return host;
		}

		/// <summary>
		/// Generate the specified p_val, p_host, p_mtrl and p_pos.
		/// </summary>
		/// <param name="p_val">P value.</param>
		/// <param name="p_host">P host.</param>
		/// <param name="p_mtrl">P mtrl.</param>
		/// <param name="p_pos">P position.</param>
		public static MeshRenderer Generate(Geometry_QUALARA p_val, GameObject p_host, Material p_mtrl, Vector3 p_pos)
		{
			// A null p_val still gets a MeshFilter, an empty Mesh and a renderer.
			Vector3 pos = p_pos;
			MeshRenderer meshrdr;
			MeshFilter meshfilter = p_host.AddComponent<MeshFilter>();
			Mesh mesh = new Mesh();
			meshfilter.mesh = mesh;
			if(p_val != null)
			{
				mesh.subMeshCount = P_updateMesh(p_val, mesh);	// sets vertices, colors, uv and RecalculateBounds by P_updateMesh
				// Triangles are set after the vertices because Unity checks indices against the
				// vertex count already in the mesh; the submesh count of 1 comes from
				// P_updateMesh's return value.
				mesh.SetTriangles(p_val.Indices, 0);
				mesh.RecalculateBounds();
			}
			meshrdr = p_host.AddComponent<MeshRenderer>();
			meshrdr.sharedMaterial = p_mtrl;
			// y is negated to match the downward-screen convention Create_Quad uses for vertices.
			pos.y = -pos.y;
			p_host.transform.localPosition = pos;
			return meshrdr;
		}

		/// <summary>
		/// Returns 0 without changing anything when either argument is null, and otherwise returns
		/// 1, which Generate uses as the submesh count. Unity expects the colors and UVs to have
		/// the same count as the vertices.
		/// </summary>
		private static int P_updateMesh(Geometry_QUALARA p_val, Mesh p_mesh)
		{
			if( null == p_mesh || p_val == null)
			{ return 0; }
			p_mesh.vertices = p_val.Vertices;
			p_mesh.colors = p_val.Colors;
			p_mesh.uv = p_val.UVs;
			p_mesh.RecalculateBounds();			
			return 1;
		}
		
		/// <summary>
		/// Update the specified p_val and p_tf.
		/// </summary>
		/// <param name="p_val">P value.</param>
		/// <param name="p_tf">P tf.</param>
		public static void Update(Geometry_QUALARA p_val, Transform p_tf)
		{
			// Only vertices, colors and UVs are replaced and the triangles stay, so p_val needs a
			// vertex count that fits the existing indices; objects without a MeshFilter are
			// ignored.
			MeshFilter meshfilter = p_tf.GetComponent<MeshFilter>();
			if(null == meshfilter)
			{ return; }
			P_updateMesh(p_val, meshfilter.mesh);
		}
		
		/// <summary>
		/// Update the specified p_val and p_tf.
		/// </summary>
		/// <param name="p_val">P value.</param>
		/// <param name="p_tf">P tf.</param>
		public static void Update_Vertices(Vector3 [] p_val, Transform p_tf)
		{
			MeshFilter meshfilter = p_tf.GetComponent<MeshFilter>();
			if(null == meshfilter)
			{ return; }
			// Bounds are recalculated because moved vertices can change them.
			meshfilter.mesh.vertices = p_val;
			meshfilter.mesh.RecalculateBounds();
		}
		
		/// <summary>
		/// Update the specified p_val and p_tf.
		/// </summary>
		/// <param name="p_val">P value.</param>
		/// <param name="p_tf">P tf.</param>
		public static void Update(Color [] p_val, Transform p_tf)
		{
			MeshFilter meshfilter = p_tf.GetComponent<MeshFilter>();
			if(null == meshfilter)
			{ return; }
			// Bounds are not updated here, since colors do not affect them.
			meshfilter.mesh.colors = p_val;
		}
	}
}
