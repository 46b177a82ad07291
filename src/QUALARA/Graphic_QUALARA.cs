/*
 * Reads pixels back from Unity textures. Render textures are copied into a readable Texture2D
 * through the active render target, and sub-rectangles measured from the top are converted to
 * Unity's bottom-up pixel rows, optionally flipped. Two helpers turn pixel data into a 0/1 text
 * mask saved to a file or into a color map of alpha bands.
 */
using UnityEngine;

namespace QUALARA
{
	public class Graphic_QUALARA
	{
		public Graphic_QUALARA()
		{			
		}

		public static Texture2D RT_2_Texture2D(RenderTexture p_val)
		{
			return RT_2_Texture2D(p_val, false, TextureFormat.ARGB32, false);
		}

		public static Texture2D RT_2_Texture2D(RenderTexture p_val, bool p_auto, TextureFormat p_fmt, bool p_mip)
		{
			// ReadPixels reads from RenderTexture.active, so that is switched to p_val first and
			// left there afterwards; Apply uploads the read pixels.
			RenderTexture.active = p_val;
			Texture2D tex2d;
			if(p_auto)
			{
				tex2d = new Texture2D(p_val.width, p_val.height);
			}
			else
			{
				tex2d = new Texture2D(p_val.width, p_val.height, p_fmt, p_mip);
			}
			tex2d.ReadPixels(new Rect(0f, 0f, p_val.width, p_val.height), 0, 0);
			tex2d.Apply();
			return tex2d;
		}

		public static byte [] RT_GetBytes(RenderTexture p_val)
		{
			Texture2D tex2d = RT_2_Texture2D(p_val);
			byte [] bts = tex2d.EncodeToPNG();
			return bts;
		}

		public static Color [] GetPixels(Rect_QUALARA p_rect, Texture p_tex, bool p_inv)
		{
			int i;
			int j;
			return GetPixels(p_rect, p_tex, p_inv, out i, out j);
		}

		public static Color [] GetPixels(Rect_QUALARA p_rect, Texture p_tex, bool p_inv, out int p_w, out int p_h)
		{
			p_w = 0;
			p_h = 0;
			int i;
			int j;
			System.Type type = p_tex.GetType();
			Texture2D tex2d;
			// The type must match exactly: any other texture type, subclasses included, returns
			// null with zero sizes.
			if (typeof(Texture2D) == type)
			{
				tex2d = (Texture2D)p_tex;
			}
			else if (typeof(RenderTexture) == type)
			{
				tex2d = Graphic_QUALARA.RT_2_Texture2D((RenderTexture)p_tex);
			}
			else
			{
				return null;
			}
			Rect_QUALARA rectPixel;
			if(p_rect == null)
			{
				rectPixel = new Rect_QUALARA(0f, 0f, tex2d.width, tex2d.height);
			}
			else
			{
				// The rectangle is measured from the top, while Texture2D rows count from the
				// bottom: a rectangle 20 high at top 10 on a texture 256 high reads from y 226.
				rectPixel = new Rect_QUALARA(p_rect.X, tex2d.height - p_rect.Top - p_rect.height, p_rect.width, p_rect.height);
			}
			p_w = rectPixel.W;
			p_h = rectPixel.H;
			Color [] ary = tex2d.GetPixels(rectPixel.X, rectPixel.Y, rectPixel.W, rectPixel.H);
			if(p_inv)
			{
				Color [] aryInv = new Color[ary.Length];
				// Reverses the row order so that row 0 becomes the top row.
				for (j=0; j<p_h; j++)
				{
					for (i=0; i<p_w; i++)
					{
						aryInv[(p_h - j - 1) * p_w + i] = ary[j * p_w + i];
					}
				}
				ary = aryInv;
			}
			return ary;
		}

		public static void Dbg_Pixels(Color [] p_ary, int p_w, int p_h)
		{
			int i;
			int j;
			Color32 nc = new Color32(0, 0, 0, 0);
			Color32 wc;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (j=0; j<p_h; j++)
			{		
				for (i=0; i<p_w; i++)
				{
					wc = (Color32)p_ary[j * p_w + i];
					// A pixel with any non-zero channel is written as 1.
					if (wc.a != nc.a || wc.r != nc.r || wc.g != nc.g || wc.b != nc.b)
					{
						sb.Append("1");
					}
					else
					{
						sb.Append("0");
					}
				}
				sb.Append("\r\n"); 
			}
			File_QUALARA.Save("test.txt", sb);
		}

		public static Color [] generateVisibleAlpha(Texture p_tex)
		{
			Color [] ret = null;
			Color32 pxc;
			Color32 wc;
			Color [] Colors = new Color [] {Color.magenta, Color.blue, Color.cyan, Color.green, Color.yellow, new Color32(255, 165, 0, 1), Color.red, Color.gray};
			ret = Graphic_QUALARA.GetPixels(null, p_tex, false);
			if(ret == null)
			{return ret;}
			for (int i=0; i<ret.Length; i++)
			{
				pxc = (Color32)ret[i];
				// Alpha 0 maps to white and 255 to black; any other alpha picks a color in bands
				// of 32, so alpha 100 picks index 3, green.
				switch((int)pxc.a)
				{
				case 0:
					wc = (Color32)Color.white;
					break;
				case 255:
					wc = (Color32)Color.black;
					break;
				default:
					wc = (Color32)Colors[(int)pxc.a/32];
					break;
				}
				ret[i] = (Color)wc;
			}
			return ret;
		}
	}
}
