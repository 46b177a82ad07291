// Stand-in for UnityEngine.Texture2D (Unity 4): its size is real (LoadImage reads it from the PNG IHDR or
// the JPEG SOF header); pixel calls are inert: GetPixels gives clear pixels, EncodeToPNG a blank PNG of that size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		public Texture2D(int p_width, int p_height)
		{
			m_Width = p_width;
			m_Height = p_height;
		}

		/// <summary>
		/// The format and mipmap arguments are ignored here, while in Unity they pick the texture's
		/// pixel format and whether mip levels are made.
		/// </summary>
		public Texture2D(int p_width, int p_height, TextureFormat p_format, bool p_mipmap)
		{
			m_Width = p_width;
			m_Height = p_height;
		}

		// True and the image's size for PNG or JPEG bytes; false (size kept) for anything else.
		public bool LoadImage(byte[] p_data)
		{
			int w, h;
			// Only the header is read for the size, while Unity's LoadImage also decodes the
			// pixels into the texture.
			if (!P_ReadPNGSize(p_data, out w, out h) && !P_ReadJPEGSize(p_data, out w, out h))
			{
				return false;
			}
			m_Width = w;
			m_Height = h;
			return true;
		}

		/// <summary>
		/// This is an empty body, while Unity uploads the changed pixels to the GPU here.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// All arguments are ignored here, while Unity copies a rectangle of the active render
		/// target into the texture.
		/// </summary>
		public void ReadPixels(Rect p_source, int p_destX, int p_destY)
		{
		}

		public Color[] GetPixels(int p_x, int p_y, int p_blockWidth, int p_blockHeight)
		{
			return new Color[p_blockWidth * p_blockHeight];
		}

		// A valid PNG (8-bit RGBA, all pixels clear) of the texture's size.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] line = new byte[1 + m_Width * 4];
				for (int y = 0; y < m_Height; y++)
				{
					z.Write(line, 0, line.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			P_PutBE(ihdr, 0, m_Width);
			P_PutBE(ihdr, 4, m_Height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			P_WriteChunk(png, "IHDR", ihdr);
			P_WriteChunk(png, "IDAT", raw.ToArray());
			P_WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static bool P_ReadPNGSize(byte[] p_data, out int p_w, out int p_h)
		{
			p_w = 0;
			p_h = 0;
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (p_data == null || p_data.Length < 24)
			{
				return false;
			}
			for (int i = 0; i < sig.Length; i++)
			{
				if (p_data[i] != sig[i])
				{
					return false;
				}
			}
			if (p_data[12] != 'I' || p_data[13] != 'H' || p_data[14] != 'D' || p_data[15] != 'R')
			{
				return false;
			}
			p_w = P_GetBE(p_data, 16);
			p_h = P_GetBE(p_data, 20);
			return p_w > 0 && p_h > 0;
		}

		// Walks the JPEG segments up to the first SOFn (C0..CF except C4 DHT, C8 JPG, CC DAC).
		static bool P_ReadJPEGSize(byte[] p_data, out int p_w, out int p_h)
		{
			p_w = 0;
			p_h = 0;
			if (p_data == null || p_data.Length < 4 || p_data[0] != 0xFF || p_data[1] != 0xD8)
			{
				return false;
			}
			int pos = 2;
			while (pos + 4 <= p_data.Length)
			{
				if (p_data[pos] != 0xFF)
				{
					return false;
				}
				byte marker = p_data[pos + 1];
				if (marker == 0xFF)
				{
					pos++;
					continue;
				}
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
				{
					pos += 2;
					continue;
				}
				if (marker == 0xD9 || marker == 0xDA)
				{
					return false;
				}
				int len = (p_data[pos + 2] << 8) | p_data[pos + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					if (pos + 9 > p_data.Length)
					{
						return false;
					}
					p_h = (p_data[pos + 5] << 8) | p_data[pos + 6];
					p_w = (p_data[pos + 7] << 8) | p_data[pos + 8];
					return p_w > 0 && p_h > 0;
				}
				pos += 2 + len;
			}
			return false;
		}

		static int P_GetBE(byte[] p_data, int p_ofs)
		{
			return (p_data[p_ofs] << 24) | (p_data[p_ofs + 1] << 16) | (p_data[p_ofs + 2] << 8) | p_data[p_ofs + 3];
		}

		static void P_PutBE(byte[] p_data, int p_ofs, int p_value)
		{
			p_data[p_ofs] = (byte)(p_value >> 24);
			p_data[p_ofs + 1] = (byte)(p_value >> 16);
			p_data[p_ofs + 2] = (byte)(p_value >> 8);
			p_data[p_ofs + 3] = (byte)p_value;
		}

		static void P_WriteChunk(Stream p_out, string p_type, byte[] p_data)
		{
			byte[] head = new byte[8];
			P_PutBE(head, 0, p_data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)p_type[i];
			}
			p_out.Write(head, 0, 8);
			p_out.Write(p_data, 0, p_data.Length);
			uint crc = P_Crc(0xFFFFFFFFu, head, 4, 4);
			crc = P_Crc(crc, p_data, 0, p_data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			P_PutBE(tail, 0, (int)crc);
			p_out.Write(tail, 0, 4);
		}

		static uint P_Crc(uint p_crc, byte[] p_data, int p_ofs, int p_len)
		{
			for (int i = p_ofs; i < p_ofs + p_len; i++)
			{
				p_crc ^= p_data[i];
				for (int k = 0; k < 8; k++)
				{
					p_crc = (p_crc & 1) != 0 ? 0xEDB88320u ^ (p_crc >> 1) : p_crc >> 1;
				}
			}
			return p_crc;
		}
	}
}
