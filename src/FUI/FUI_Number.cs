/*
 * Shows a number as a row of quads in one mesh, one quad per digit slot, and changes only their x
 * positions and U coordinates when a value is set. Static loaders read a colour XML into a
 * colour-name-to-index dictionary and a glyph XML into a shared map of named atlas rectangles;
 * from that map they derive one row rectangle per colour and the widest digit width. CreateQuad
 * finds the digit area, picks a material and stores geometry in the CQ_ fields, and CreateMesh
 * builds equal-width quads from them and calls P_Attach. P_Attach takes a copy of the vertices,
 * records their x extent, parses the XNT strings and sizes the per-slot arrays. setValue can
 * change the mesh only after this, and the static data is shared by every instance.
 */
using QUALARA;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;

namespace FUI
{
	//=====================================
	// public
	//=====================================

	/*********************************************************************
	 * <summary>
	 * FUI Number
	 * => 숫자 전용 UI. 자릿수만큼 쿼드를 만들고
	 * => 설정된 값에 따라 각 쿼드의 위치와 UV를 갱신한다.
	 * => 정렬은 left / center / right 중 하나이다.
	 * </summary>
	 *********************************************************************/
	public class FUI_Number : FUI_Base
	{
		//=====================================
		// const
		//=====================================
		// const
		public const string XnTag = "number"; // editor

		//=====================================
		// field private
		//=====================================
		// editor element
		public string XNT_NumAlign_H;
		/// <summary>
		/// These raw strings are parsed by P_Update_FromXNT; color and digit come from parseInfo,
		/// while MtWH, MtXY and DtWH are written as "a,b" text by CreateQuad.
		/// </summary>
		public string XNT_NumColor;
		public string XNT_NumDigit;
		public string XNT_NumMtWH;
		public string XNT_NumMtXY;
		public string XNT_NumDtWH;

		/// <summary>
		/// One rectangle per colour index 0..7 (letters a..h), filled by P_calcRows; CreateQuad
		/// treats null as the signal to call Load_Digit.
		/// </summary>
		public static FUI_Area[]	m_AreaAry_8		= null;
		/// <summary>
		/// Widest UV width among the colour-0 digits 0..9; P_setValue divides by it to scale glyphs
		/// to slots.
		/// </summary>
		private static int			m_MaxDigitW		= 0;
		/// <summary>
		/// Colour name to index; null until Load_Color2Index runs, in which case parseColor returns
		/// 0.
		/// </summary>
		private static Dictionary<string, int>			m_Dict_Color = null;
		/// <summary>
		/// Glyph rectangles keyed as font_&lt;colour letter&gt;_&lt;symbol&gt;, e.g. "font_a_7".
		/// </summary>
		private static FUI_Map						m_MapS = null;

		// Vertex
		private Vector3[]	m_Vertices_Origin = null;
		/// <summary>
		/// Working copy whose x values P_updateQuad rewrites; y and z stay as taken from the mesh.
		/// </summary>
		private Vector3[]	m_Vertices_New = null;
		/// <summary>
		/// x extent of the attached mesh, measured in P_Attach and used for alignment and scaling.
		/// </summary>
		private float		m_VerticesWidth = 0;
		private float		m_VerticesMin = 0;
		private float		m_VerticesMax = 0;
		/// <summary>
		/// Per-slot glyph width and left x, both of length m_NumDigit as set in P_Attach.
		/// </summary>
		private float[]		m_Ary_Width = null;
		private float[]		m_Ary_X = null;
		// UV
		private Rect_QUALARA[]			m_Ary_UV = null;
		// private data
		private int			m_NumAlign = 0;
		/// <summary>
		/// Used both as the letter offset in makeKey and as the index into m_AreaAry_8.
		/// </summary>
		private int			m_NumColor = 0;
		private int			m_NumDigit = 0;
		/// <summary>
		/// Texture size in pixels, used to turn pixel U into normalised U.
		/// </summary>
		private Vector2		m_NumMtWH = Vector2.zero;
		/// <summary>
		/// Pixel origin of the digit area in the texture, added to each glyph's Left.
		/// </summary>
		private Vector2		m_NumMtXY = Vector2.zero;

		//=====================================
		// property public
		//=====================================
		public override float DefaultZ
		{ 
			get{ return -17f; }
		}

		/// <summary>
		/// Zero until Load_Digit has measured digits; P_setValue then uses a scale of 1.
		/// </summary>
		public static int MaxDigitW
		{
			get{ return m_MaxDigitW; }
		}

		public static FUI_Map Map
		{
			get{ return m_MapS; }
		}

		//=====================================
		// method public
		//=====================================
		/*****************************************************************
		 * <summary>
		 * Color Xml로부터 색상 이름별 인덱스를 로드한다.
		 * </summary>
		 *****************************************************************/
		public static void Load_Color2Index()
		{
			int	i, max;

			// The dictionary is replaced before loading, so a missing or unparseable file leaves
			// it empty and parseColor falls back to 0.
			m_Dict_Color = new Dictionary<string, int>();

			string	path = "FENRATRA/ui/layout/color";
			StringBuilder	builder = new StringBuilder();

			if( false == String_QUALARA.Load_FromResources(path, builder) )
				return;

			iXmlReader_QUALARA	reader = new XmlReader_QUALARA();
			iXmlNode_QUALARA	xn = reader.Parse(builder);

			if( null == xn )
				return;

			// Each child of the root is one colour entry with name and index children.
			xn = xn.children();
			max = xn.length();
			for( i = 0; i < max; ++i )
			{
				iXmlNode_QUALARA	xn_child = xn.eq(i);

				P_Parse_Color(xn_child);
			}
		}

		/*****************************************************************
		 * <summary>
		 * Digit Xml로부터 
		 * => FUI_Map을 구성하기 위해 필요한 데이터를 로드한다.
		 * </summary>
		 *****************************************************************/
		public static void Load_Digit()
		{
			int	i, max;

			// The map is replaced first; if the file is missing or unparseable the method returns
			// with an empty map, leaving m_AreaAry_8 and the max width as they were.
			m_MapS = new FUI_Map();
			string	path = "FENRATRA/ui/layout/digit_flex";
			StringBuilder	builder = new StringBuilder();

			if( false == String_QUALARA.Load_FromResources(path, builder) )
				return;

			iXmlReader_QUALARA	reader = new XmlReader_QUALARA();
			iXmlNode_QUALARA	xn = reader.Parse(builder);

			if( null == xn )
				return;

			xn = xn.children();

			max = xn.length();
			for( i = 0; i < max; ++i )
			{
				iXmlNode_QUALARA	xn_child = xn.eq(i);

				P_Parse_Area(xn_child);
			}

			// Both steps read the completed map, so they must follow the parse loop.
			P_calcRows();
			P_calcMaxDigitWidth();
		}

		//=====================================
		// method private
		//=====================================
		/*****************************************************************
		 * <summary>
		 * Digit Xml 파싱
		 * => name
		 * => UV = position + dimension
		 * </summary>
		 * 
		 * <param name="p_xn"></param>
		 *****************************************************************/
		private static void P_Parse_Area(iXmlNode_QUALARA p_xn)
		{
			string	str;
			iXmlNode_QUALARA xn_next;

			FUI_Area	area = new FUI_Area();
			area.UV = new QUALARA.Rect_QUALARA();

			// Entries with no name are skipped entirely.
			xn_next	= p_xn.children("name");
			str			= xn_next.text();
			if( null == str || 0 == str.Length )
				return;
			area.Name = str;

			xn_next		= p_xn.children("position");
			str				= xn_next.text();
			// position and dimension are each read as their first two floats, x then y.
			float[] ary_position	= String_QUALARA.toArray_Float(str);
			area.UV.xy = new Vector2(ary_position[0], ary_position[1]);

			xn_next		= p_xn.children("dimension");
			str				= xn_next.text();
			float[] ary_dimension	= String_QUALARA.toArray_Float(str);
			area.UV.wh = new Vector2(ary_dimension[0], ary_dimension[1]);

			// When a name repeats, the first entry is kept and later ones are ignored.
			if( false == m_MapS.Dict.ContainsKey(area.Name) )
				m_MapS.Dict.Add(area.Name, area);
		}

		/*****************************************************************
		 * <summary>
		 * Xml로부터 Color 파싱
		 * </summary>
		 *****************************************************************/
		private static void P_Parse_Color(iXmlNode_QUALARA p_xn)
		{
			string		key;
			int			index;

			iXmlNode_QUALARA	xn_next;
			string			val;

			xn_next	= p_xn.children("name");
			val			= xn_next.text();
			if( null == val || 0 == val.Length )
				return;
			key = val;

			xn_next	= p_xn.children("index");
			val			= xn_next.text();
			// If the index text does not parse, index stays 0, so the name maps to colour 0.
			Int32.TryParse(val, out index);

			// As with glyphs, the first occurrence of a colour name wins.
			if( false == m_Dict_Color.ContainsKey(key) )
				m_Dict_Color.Add(key, index);
		}

		/*****************************************************************
		 * <summary>
		 * Digit Xml로부터
		 * => the row of each colour (m_AreaAry_8): the rectangle around its glyphs font_<c>_*
		 * </summary>
		 *****************************************************************/
		private static void P_calcRows()
		{
			m_AreaAry_8 = new FUI_Area[8];
			foreach( FUI_Area area in m_MapS.Dict.Values )
			{
				// Only names with exactly three '_' parts and a one-letter middle count:
				// "font_c_7" gives colour 'c'-'a' = 2, while "font_cc_7" or "font_c_7_b" are
				// skipped.
				string[]	ary = area.Name.Split('_');
				if( 3 != ary.Length || 1 != ary[1].Length )
					continue;

				int		color = ary[1][0] - 'a';
				// Letters outside a..h fall outside the eight rows and are skipped.
				if( color < 0 || color >= m_AreaAry_8.Length )
					continue;

				if( null == m_AreaAry_8[color] )
				{
					m_AreaAry_8[color] = new FUI_Area();
					m_AreaAry_8[color].Name = ary[0] + "_" + ary[1];
					// The first glyph of a colour sets the row rectangle; each later glyph of that
					// colour widens it through Bound.
					m_AreaAry_8[color].UV = (Rect_QUALARA)area.UV.Raw;
				}
				else
				{
					m_AreaAry_8[color].UV.Bound(area.UV.Raw);
				}
			}
		}

		/*****************************************************************
		 * <summary>
		 * Digit Xml로부터
		 * => 최대 너비값을 구한다.
		 * </summary>
		 *****************************************************************/
		private static void P_calcMaxDigitWidth()
		{
			// Only colour 0 ('a') digits are measured, keys font_a_0 to font_a_9; absent ones are
			// skipped, and the field is not reset here, so a repeated load keeps the larger of old
			// and new.
			for( int idx = 0; idx <= 9; ++idx )
			{
				string	key = makeKey(0,idx);

				if( false == m_MapS.Dict.ContainsKey(key) )
					continue;

				FUI_Area	area = m_MapS.Dict[key];
				m_MaxDigitW = Mathf.Max(m_MaxDigitW, area.UV.W);
			}
		}

		/*****************************************************************
		 * <summary>
		 * 숫자 값 설정
		 * </summary>
		 * 
		 * <param name="p_val">표시할 값</param>
		 *****************************************************************/
		public void setValue( object p_val )
		{
			// null becomes an empty string, so every slot gets zero width; other values go through
			// string concatenation, e.g. 12.5 becomes "12.5".
			P_setValue( null == p_val ? string.Empty : p_val + string.Empty); 
		}

		/// <summary>
		/// For example, makeKey('a', '7') returns "font_a_7".
		/// </summary>
		public static string makeKey( char p_color, char p_digit )
		{
			return "font_" + p_color + "_" + p_digit;
		}

		/// <summary>
		/// The int digit becomes the character '0'+digit, so makeKey(0, 7) gives "font_a_7"; only
		/// 0..9 yield a digit character.
		/// </summary>
		public static string makeKey( int p_color, int p_digit )
		{
			return makeKey(p_color, (char)(48 + p_digit));
		}

		/// <summary>
		/// The colour index becomes a letter from 'a', so makeKey(2, 'm') gives "font_c_m".
		/// </summary>
		public static string makeKey( int p_color, char p_digit )
		{
			return makeKey((char)(97 + p_color), p_digit);
		}

		/*****************************************************************
		 * <summary>
		 * 숫자 설정 => UV, Position 갱신
		 * </summary>
		 * 
		 * <param name="p_val">Text에 사용되는 불특정 Object. ToString() 지원</param>
		 *****************************************************************/
		private void P_setValue( string p_val )
		{
			// Without an attached mesh there are no vertices to move, so nothing is updated.
			if( null == m_Mesh )
				return;

			// width scale
			float	scale = m_VerticesWidth / m_NumDigit;
			if( 0 != m_MaxDigitW )
				scale /= m_MaxDigitW;
			else
				scale = 1f;

			// update 0
			for( int i = 0; i < m_Ary_Width.Length; ++i )
			{
				m_Ary_Width[i] = 0;
				m_Ary_UV[i] = null;

				if( i >= p_val.Length )
					continue;

				char		digit;
				// Supported characters map to glyph suffixes (digits as themselves, '-' m, '.' d,
				// ':' c, '%' p, '/' s, 'x' x); any other character, such as a space or comma,
				// leaves its slot at zero width.
				switch( p_val[i] )
				{
				// "0123456789-.:%/x",

				case '0':	digit = (char)('0'+0);	break;
				case '1':	digit = (char)('0'+1);	break;
				case '2':	digit = (char)('0'+2);	break;
				case '3':	digit = (char)('0'+3);	break;
				case '4':	digit = (char)('0'+4);	break;
				case '5':	digit = (char)('0'+5);	break;
				case '6':	digit = (char)('0'+6);	break;
				case '7':	digit = (char)('0'+7);	break;
				case '8':	digit = (char)('0'+8);	break;
				case '9':	digit = (char)('0'+9);	break;
				case '-':	digit = 'm';	break;
				case '.':	digit = 'd';	break;
				case ':':	digit = 'c';	break;
				case '%':	digit = 'p';	break;
				case '/':	digit = 's';	break;
				case 'x':	digit = 'x';	break;

				default:	digit = '\0';	break; // empty
				}

				if( '\0' == digit )
					continue;

				// The key uses this instance's colour, e.g. colour 1 and '-' give "font_b_m"; a
				// glyph missing from the map leaves the slot empty.
				string			key = makeKey(m_NumColor, digit);
				FUI_Area		area = null;

				if( FUI_Number.m_MapS.Dict.ContainsKey(key) )
					area = FUI_Number.m_MapS.Dict[key];

				if( null == area )
					continue;

				m_Ary_Width[i] = area.UV.W * scale;
				m_Ary_UV[i] = area.UV;
			}

			// calc total width
			float	totalW = 0;
			for( int i = 0; i < m_Ary_Width.Length; ++i )
				totalW += m_Ary_Width[i];

			// calc start_x position
			float	start_x = m_VerticesMin;
			// Left keeps the mesh's left edge, center adds half the unused width (min -150, width
			// 300, total 100 gives -50), and right ends the glyphs at the mesh's right edge.
			if( -1 == m_NumAlign )			// left
			{
			}
			else if( 0 == m_NumAlign )		// center
			{
				start_x += (m_VerticesWidth - totalW)/2;
			}
			else if( 1 == m_NumAlign )		// right
			{
				start_x = (m_VerticesMax - totalW);
			}

			// sync start_x
			for( int i = 0; i < m_Ary_Width.Length; ++i )
			{
				m_Ary_X[i] = start_x;
				start_x += m_Ary_Width[i];
			}

			// update all
			float	u = m_NumMtXY.x;
			start_x = m_VerticesMin;
			// If the arrays are shorter than m_NumDigit, the remaining quads get width 0 and no UV
			// at the last start_x used.
			for( int i = 0; i < m_NumDigit; ++i )
			{
				float	width = 0;
				Rect_QUALARA	uv = null;

				if( i < m_Ary_Width.Length )
				{
					start_x = m_Ary_X[i];
					width	= m_Ary_Width[i];
					uv		= m_Ary_UV[i];
				}

				P_updateQuad(i, start_x, width);
				P_updateQuad_UV(i, u, uv);
			}

			// Mesh vertices and uv are assigned back as whole arrays, so the changes show only
			// after these lines.
			m_Mesh.vertices	= m_Vertices_New;
			m_Mesh.uv		= m_UV_New;
		}

		/*****************************************************************
		 * <summary>
		 * p_idx에 해당하는 쿼드의 3D Verts를 동기화 시킨다.
		 * </summary>
		 *****************************************************************/
		private void P_updateQuad( int p_idx, float p_x, float p_w )
		{
			// Within each four-vertex quad, offsets 0 and 1 form the left edge and offsets 3 and 2
			// the right edge; this matches quads built in digit order by CreateMesh.
			int	offset_v = p_idx * 4;
			int	i0 = 0 + offset_v;
			int	i1 = 3 + offset_v;
			int	i2 = 2 + offset_v;
			int	i3 = 1 + offset_v;

			if( null == m_Vertices_New )
				return;

			m_Vertices_New[i3].x = m_Vertices_New[i0].x = p_x;
			m_Vertices_New[i1].x = m_Vertices_New[i2].x = p_x + p_w;
		}

		/*****************************************************************
		 * <summary>
		 * p_idx에 해당하는 쿼드의 Texture UV를 동기화 시킨다.
		 * => NumMt 위치 정보와 Digit UV 위치 정보를 합하여, NormalUV로 변환한다.
		 * </summary>
		 *****************************************************************/
		private void P_updateQuad_UV( int p_idx, float p_u, Rect_QUALARA p_uv )
		{
			int	offset_v = p_idx * 4;
			int	i0 = 0 + offset_v;
			int	i1 = 3 + offset_v;
			int	i2 = 2 + offset_v;
			int	i3 = 1 + offset_v;

			float	packU = 0;
			float	packW = 0;

			if( null == m_UV_New )
				return;

			// U is worked out in pixels and then normalised: u 512, Left 40, width 20 on a
			// 1024-wide texture gives 552/1024 = 0.539 to 572/1024 = 0.559. A null UV leaves a
			// zero-width span at u.
			packU = p_u;
			if( null != p_uv )
			{
				packU += p_uv.Left; // +u
				packW += p_uv.width;  // realW
			}

			m_UV_New[i3].x = m_UV_New[i0].x = packU / m_NumMtWH.x;
			m_UV_New[i1].x = m_UV_New[i2].x = (packU + packW) / m_NumMtWH.x;
		}

		/*****************************************************************
		 * <summary>
		 * p_idx에 해당하는 쿼드의 Texture UV를 동기화 시킨다.
		 * </summary>
		 *****************************************************************/
		private void P_updateUV( int p_idx, float p_x, float p_w )
		{
			// Writes p_x and p_x+p_w straight into the left and right U of the quad, with no pixel
			// normalisation.
			int	offset_v = p_idx * 4;
			int	i0 = 0 + offset_v;
			int	i1 = 3 + offset_v;
			int	i2 = 2 + offset_v;
			int	i3 = 1 + offset_v;

			if( null == m_UV_New )
				return;

			m_UV_New[i3].x = m_UV_New[i0].x = p_x;
			m_UV_New[i1].x = m_UV_New[i2].x = p_x + p_w;
		}

		/// <summary>
		/// Any unknown string, or null, falls to the default and is treated as center (0).
		/// </summary>
		private int P_parseAlign( string p_val )
		{
			switch( p_val )
			{
			case "left":	return -1;
			case "center":	return 0;
			case "right":	return 1;

			default:		return 0;
			}
		}

		/*****************************************************************
		 * <summary>
		 * XNT 설정으로 부터 
		 * => Align, Color, Digit
		 * => NumSkin Data
		 * </summary>
		 *****************************************************************/
		private void P_Update_FromXNT()
		{
			// numAlign
			m_NumAlign = P_parseAlign(XNT_NumAlign_H);
			// numColor
			m_NumColor = parseColor(XNT_NumColor);
			// numDigit
			Int32.TryParse(XNT_NumDigit, out m_NumDigit);

			// numMtWH
			float[]	mtWH = String_QUALARA.toArray_Float(XNT_NumMtWH);
			// Anything other than exactly two numbers resets the vector to zero.
			if( 2 == mtWH.Length )
				m_NumMtWH	= new Vector2(mtWH[0], mtWH[1]);
			else
				m_NumMtWH = Vector2.zero;
			// numMtXY
			float[] mtXY = String_QUALARA.toArray_Float(XNT_NumMtXY);
			if( 2 == mtXY.Length )
				m_NumMtXY	= new Vector2(mtXY[0], mtXY[1]);
			else
				m_NumMtXY = Vector2.zero;
			// numDtWH
			float[]	dtWH = String_QUALARA.toArray_Float(XNT_NumDtWH);
		}

		//=====================================
		// method public (event) override
		//=====================================
		/*****************************************************************
		 * <summary>
		 * Xml로부터 Number Node 정보를 파싱한다.
		 * </summary>
		 *****************************************************************/
		public override void parseInfo(iXmlNode_QUALARA p_xn)
		{
			// The base node is parsed first; the number-specific children then feed
			// P_Update_FromXNT, and MtWH and MtXY keep whatever CreateQuad last wrote.
			base.parseInfo(p_xn);

			string	val;

			iXmlNode_QUALARA xn_next = p_xn.children("align_h");
			val	= xn_next.text();
			XNT_NumAlign_H = val;

			xn_next = p_xn.children("color");
			val	= xn_next.text();
			XNT_NumColor = val;

			xn_next = p_xn.children("digit");
			val	= xn_next.text();
			XNT_NumDigit = val;

			// util
			P_Update_FromXNT();
		}

		/*****************************************************************
		 * <summary>
		 * Color 이름으로부터 인덱스를 구한다.
		 * => 없으면 default의 인덱스, 그것도 없으면 0
		 * </summary>
		 *****************************************************************/
		protected int parseColor( string p_val )
		{
			string	defaultVal = "default";

			// The exact name is tried first, then "default", then 0; a null name or an unloaded
			// dictionary skips straight to the fallbacks.
			if( null != m_Dict_Color && null != p_val && m_Dict_Color.ContainsKey(p_val) )
				return m_Dict_Color[p_val];
			else if( null != m_Dict_Color && m_Dict_Color.ContainsKey(defaultVal) )
				return m_Dict_Color[defaultVal];
			else
				return 0;
		}

		public override void CreateQuad(float p_z)
		{
			int			id;
			Vector3		pos;
			FUI_Area	area = null;

			// the rows of the colours (m_AreaAry_8) come from the digit file
			if( null == m_AreaAry_8 )
				Load_Digit();

			// Tries texture indices 0..34 and keeps the first where "common_digit" is found,
			// setting XNT_TD and m_Map; if none is found, nothing is built.
			for( int xnt_td = 0; xnt_td < 35; ++xnt_td )
			{
				area = m_Mgr.findArea_Default(xnt_td, "common_digit", out m_Map);
				if( null != area )
				{
					XNT_TD = xnt_td;
					break;
				}
			}

			if( null == area )
				return;

			Material	mtrl;
			// With no XNT_TDEX the material comes from XNT_TD, otherwise from P_getMtrl2.
			if( null == XNT_TDEX || 0 == XNT_TDEX.Length )
				mtrl = P_getMtrl(XNT_TD, out id);
			else
				mtrl = P_getMtrl2(out id);
			
			// A shader id of 0 is replaced by 1.
			if( 0 == id )
				id = 1;

			XNT_Shader		= id;
			XNT_Mtrl = FUI_Base.MtrlType.RT;

			// The area rectangle is shifted by the map's TexX and TexY, so its xy is the digit
			// area's position in the whole texture.
			Rect_QUALARA			uv = (Rect_QUALARA)area.UV.Raw;
			uv.offsetX(m_Map.TexX);
			uv.offsetY(m_Map.TexY);

			pos				= (Vector3)uv.xy;

			// make data info
			if( null != mtrl.mainTexture )
				XNT_NumMtWH = mtrl.mainTexture.width + "," + mtrl.mainTexture.height;
			if( null != m_Map && 0 != m_Map.TexW && 0 != m_Map.TexH )
				XNT_NumMtWH = m_Map.TexW + "," + m_Map.TexH;

			// These strings are parsed back into m_NumMtXY and related fields when P_Attach calls
			// P_Update_FromXNT.
			XNT_NumMtXY	= pos.x + "," + pos.y;
			XNT_NumDtWH	= uv.W + "," + uv.H;

			// BuildInfo
			Dbg_makeInfo_Parent();

			MeshCreation	mc = new MeshCreation();
			mc.GO	= this.gameObject;
			// A canvas size of 0 falls back to 1920 x 1080.
			mc.Canvas_W	= (0 == Page.Canvas_W) ? 1920 : Page.Canvas_W;
			mc.Canvas_H	= (0 == Page.Canvas_H) ? 1080 : Page.Canvas_H;
			mc.Map	= m_Map;
			mc.Z	= p_z;
			mc.Bound	= m_Bound;
			mc.Bound_Host	= (null == m_Host) ? null : m_Host.Bound;
			mc.Mirror_U	= 0;
			mc.Mirror_V	= 0;
			mc.Mtrl	= mtrl;
			mc.UV = uv;

			// number
			mc.Align = m_NumAlign;
			mc.Color = m_NumColor;
			mc.Digit = m_NumDigit;

			// Fills the CQ_ fields used later by CreateMesh and returns the local position.
			pos = P_createQuad_Number(mc);

			// reposition on Host
			if( null != m_Host )
			{
				// With a host, the quad is parented to it and pos is (0, 0, z), since the host
				// offset is already in the geometry.
				transform.parent		= m_Host.transform;
				transform.localPosition	= pos;
			}

			gameObject.layer	= m_Mgr.Layer;

			m_Rend	= transform.GetComponent<Renderer>();
			// The renderer is switched off here; nothing in this method turns it back on.
			if( null != m_Rend )
				m_Rend.enabled		= false;

			// BuildInfo
			Dbg_makeInfo_Bound();

			// Font Create
			if( null != m_Font )
			{
				// The font is built at z 0 and then moved to p_z - 0.1.
				m_Font.CreateQuad(0.0f);	// Pos.z = 0.0f
				m_Font.transform.localPosition = new Vector3(0.0f, 0.0f, p_z-0.1f);
			}
		}

		/*****************************************************************
		 * <summary>
		 * 숫자 Quad의 생성 정보(Geo, UV, TD, Pos, Quad)를 설정하고 위치를 반환한다.
		 * </summary>
		 * 
		 * <param name="p_mc">메시 생성 정보 (캔버스, Map, 경계, 재질, UV, Align, Color, Digit)</param>
		 *****************************************************************/
		private static Vector3 P_createQuad_Number( MeshCreation p_mc )
		{
			// Half canvas size in integer pixels, used to move canvas coordinates to a centred
			// origin.
			int	v_canvas_w = p_mc.Canvas_W/2;
			int v_canvas_h = p_mc.Canvas_H/2;

			// With zero digits there is no slot width, so the method logs and returns without
			// setting the CQ_ fields.
			if( 0 == p_mc.Digit )
			{
				Debug.LogError("digit is zero: "+p_mc.GO.name);
				return Vector3.zero;
			}

			// The frame starts centred on the origin; a host moves it by the gap between the two
			// centres, e.g. bound left 100 W 200 against host left 0 W 1000 gives -100 + 200 - 500
			// = -400.
			int	v_frame_hw		= p_mc.Bound.W/2;
			int	v_frame_hh		= p_mc.Bound.H/2;
			int v_frame_left	= -v_frame_hw;
			int	v_frame_top		= -v_frame_hh;

			Vector3		pos;
			if( null != p_mc.Bound_Host )
			{
				v_frame_left += p_mc.Bound.Left + p_mc.Bound.W/2 - (p_mc.Bound_Host.Left+p_mc.Bound_Host.W/2);
				v_frame_top += p_mc.Bound.Top + p_mc.Bound.H/2 - (p_mc.Bound_Host.Top + p_mc.Bound_Host.H/2);
				pos				= new Vector3(0,0,p_mc.Z);
			}
			else
			{
				// Without a host, pos is the bound's centre in centred canvas space, e.g. W 200,
				// xMin 100, canvas 1920 gives 100 + 100 - 960 = -760.
				pos				= new Vector3(-v_frame_left + p_mc.Bound.xMin - v_canvas_w, -v_frame_top + p_mc.Bound.yMin - v_canvas_h, p_mc.Z);
			}

			// ask texdimension
			int	tdw, tdh;
			// Texture dimensions default to 1, then take the main texture's size, then the map's
			// nonzero size.
			if( null == p_mc.Mtrl.mainTexture )
			{
				tdw		= 1;
				tdh		= 1;
			}
			else
			{
				tdw		= p_mc.Mtrl.mainTexture.width;
				tdh		= p_mc.Mtrl.mainTexture.height;
			}

			if( null != p_mc.Map )
			{
				if( 0 != p_mc.Map.TexW )
					tdw = p_mc.Map.TexW;
				if( 0 != p_mc.Map.TexH )
					tdh = p_mc.Map.TexH;
			}

			// Slot width is bound width over digits, and height is the colour row scaled by
			// slot/max digit: 300/5 = 60, row H 40, max 30 gives 80, and bound H 100 centres it
			// with top += 10.
			int	fontW = (int)(p_mc.Bound.width / p_mc.Digit);
			int	fontH = (int)(FUI_Number.m_AreaAry_8[p_mc.Color].UV.H * ((float)fontW/(float)FUI_Number.MaxDigitW));
			v_frame_top	+= (p_mc.Bound.H - fontH)/2;

			FUI_Base	quad;
			FUI_Area	area = FUI_Number.m_AreaAry_8[p_mc.Color];
			quad	= p_mc.GO.GetComponent<FUI_Base>();
			quad.CQ_Geo	= new Rect(v_frame_left, v_frame_top, p_mc.Bound.width, fontH);
			// Each quad starts showing the whole row of the chosen colour; setValue later narrows
			// U to single glyphs.
			quad.CQ_UV	= new Rect(p_mc.UV.xMin, p_mc.UV.yMin + area.UV.yMin, area.UV.W, area.UV.H);
			quad.CQ_TD	= new Vector2(tdw, tdh);
			quad.CQ_Pos	= pos;
			quad.CQ_Quad	= FUI_Base.P_RectAA2String(p_mc.AA_Quad);

			return pos;
		}

		public override void CreateMesh()
		{
			// Digit count is parsed again from XNT_NumDigit, and slot width is truncated to an
			// int, e.g. 300/7 = 42, so the row spans 294.
			int		digit, width;
			Geometry_QUALARA	geo;
			Material	mtrl;
			List<Geometry_QUALARA>	ary = new List<Geometry_QUALARA>();
			mtrl = P_takeMtrl(null);

			int.TryParse(XNT_NumDigit, out digit);
			int	start_x = (int)CQ_Geo.x;
			width = (int)(CQ_Geo.width / digit);

			// iter all digit for each fonts
			for( int i = 0; i < digit; ++i )
			{
				geo = Geometry_QUALARA.Create_Quad(new Rect(start_x, CQ_Geo.yMin, width, CQ_Geo.height), 0.0f, Color.white, CQ_UV, (int)CQ_TD.x, (int)CQ_TD.y, Vector2.zero);
				ary.Add(geo);
				start_x += width;
			}

			geo = Geometry_QUALARA.Combine_List(ary);
			m_Rend = Geometry_QUALARA.Generate(geo, gameObject, mtrl, CQ_Pos);
			
			// apply material
			if( null != m_Rend )
				m_Rend.sharedMaterial = mtrl;

			// P_Attach reads the new mesh back into the working buffers; setValue can change the
			// mesh only after this.
			P_Attach(null);	// for one-time using only;
		}

		protected override void P_Attach( FUI_Mgr p_mgr = null )
		{
			// get Geometry & make a buffer
			float	x;
			// Starting from the extreme float values lets the first vertex set both bounds.
			float	v_xmin = float.MaxValue;
			float	v_xmax = float.MinValue;

			base.P_Attach(p_mgr);

			// get Vertex
			if( null != m_Mesh )
			{
				m_Vertices_Origin	= m_Mesh.vertices;
				// The clone lets edits to the working copy leave the original vertex array
				// untouched.
				m_Vertices_New		= (Vector3[])m_Vertices_Origin.Clone();
			
				// positioning
				for( int i = 0; i < m_Vertices_Origin.Length; ++i )
				{
					x = m_Vertices_Origin[i].x;
					v_xmin = Mathf.Min(v_xmin, x);
					v_xmax = Mathf.Max(v_xmax, x);
				}

				m_VerticesWidth	= v_xmax - v_xmin;
				m_VerticesMin	= v_xmin;
				m_VerticesMax	= v_xmax;
			}

			// reset
			P_Update_FromXNT();

			// The arrays are sized after P_Update_FromXNT so their length matches the parsed digit
			// count that P_setValue iterates.
			m_Ary_Width = new float[m_NumDigit];
			m_Ary_X = new float[m_NumDigit];
			m_Ary_UV = new Rect_QUALARA[m_NumDigit];
		}
	}
}
