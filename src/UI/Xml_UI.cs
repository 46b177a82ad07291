using System.Text;
using UnityEngine;
using QUALARA;

namespace UI
{
	// Reads a texture statement (Resources "fenratra/ui/ts/<id>"): where one sheet sits in the UI atlas, and its named rectangles.
	// Format: plain XML, pixels, y down, "a,b" lists:
	//   <ts>
	//     <image>
	//       <path>comm_1</path>              the sheet (FENRATRA/ui/<path>)
	//       <dimension>1024,512</dimension>  its size
	//       <texture>2048,2048</texture>     the atlas' size (optional)
	//       <position>1024,0</position>      its top-left corner inside the atlas
	//     </image>
	//     <area>                             one per named rectangle of the sheet
	//       <name>common_digit</name>
	//       <file>common_digit.png</file>    the picture it was cut from (optional)
	//       <position>0,0</position>         its top-left corner in the sheet
	//       <dimension>320,400</dimension>   its size
	//       <margin>0,0,0,0</margin>         trimmed margins left,top,right,bottom (optional), handed on as Rect(l, t, r, b)
	//     </area>
	//   </ts>
	// The root's name is free; absent numbers are 0.
	public static class Xml_UI
	{
		public delegate void D_Image(string p_path, int p_w, int p_h, int p_tw, int p_th, int p_x, int p_y);
		public delegate void D_Area(string p_name, string p_file, Rect p_content, Rect p_margin);

		public static void Parse(StringBuilder p_sb, object p_ud, D_Image p_image, D_Area p_area)
		{
			// Only the root's children are walked, so the root's own name never matters; a child
			// other than image or area is skipped.
			iXmlNode_QUALARA xn = new XmlReader_QUALARA().Parse(p_sb).children();
			for (int i = 0; i < xn.length(); ++i)
			{
				iXmlNode_QUALARA node = xn.eq(i);
				int[] pos = P_toArray(node, "position", 2);
				int[] dim = P_toArray(node, "dimension", 2);
				switch (node.name())
				{
				case "image":
					{
						int[] tex = P_toArray(node, "texture", 2);
						p_image(node.children("path").text(), dim[0], dim[1], tex[0], tex[1], pos[0], pos[1]);
					}
					break;
				case "area":
					{
						int[] mar = P_toArray(node, "margin", 4);
						// The margin rides in a Rect only as four numbers: its width and height
						// fields hold the right and bottom margins, not sizes.
						p_area(node.children("name").text(), node.children("file").text(),
							new Rect(pos[0], pos[1], dim[0], dim[1]), new Rect(mar[0], mar[1], mar[2], mar[3]));
					}
					break;
				}
			}
		}

		/// <summary>
		/// Always exactly p_count values: extra numbers are dropped and missing ones stay 0, so "5"
		/// with count 2 gives [5, 0] and "1,2,3" gives [1, 2].
		/// </summary>
		private static int[] P_toArray(iXmlNode_QUALARA p_xn, string p_name, int p_count)
		{
			int[] v_ret = new int[p_count];
			int[] ary = String_QUALARA.toArray_Int(p_xn.children(p_name).text());
			System.Array.Copy(ary, v_ret, Mathf.Min(ary.Length, p_count));
			return v_ret;
		}
	}
}
