// Stand-in for UnityEngine.Material (Unity 4): a shader and its named properties (textures with offset
// and scale, colours, floats), kept so the code can read back what it set. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		const string MainTex = "_MainTex";
		const string MainColor = "_Color";

		Shader m_Shader;
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Material(Shader p_shader)
		{
			m_Shader = p_shader;
		}

		// A copy of the source's shader and properties.
		public Material(Material p_source)
		{
			m_Shader = p_source.m_Shader;
			name = p_source.name;
			m_Textures = new Dictionary<string, Texture>(p_source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(p_source.m_Offsets);
			m_Scales = new Dictionary<string, Vector2>(p_source.m_Scales);
			m_Colors = new Dictionary<string, Color>(p_source.m_Colors);
			m_Floats = new Dictionary<string, float>(p_source.m_Floats);
		}

		public Shader shader
		{
			get { return m_Shader; }
			set { m_Shader = value; }
		}

		public Texture mainTexture
		{
			get { return GetTexture(MainTex); }
			set { SetTexture(MainTex, value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset(MainTex); }
			set { SetTextureOffset(MainTex, value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale(MainTex); }
			set { SetTextureScale(MainTex, value); }
		}

		public Color color
		{
			get
			{
				Color c;
				// An unset colour reads as white here, whatever the shader declares; Unity fills a
				// new material's properties from the shader's defaults.
				return m_Colors.TryGetValue(MainColor, out c) ? c : Color.white;
			}
			set { SetColor(MainColor, value); }
		}

		public void SetTexture(string p_name, Texture p_tex)
		{
			m_Textures[p_name] = p_tex;
		}

		public Texture GetTexture(string p_name)
		{
			Texture t;
			return m_Textures.TryGetValue(p_name, out t) ? t : null;
		}

		public void SetTextureOffset(string p_name, Vector2 p_offset)
		{
			m_Offsets[p_name] = p_offset;
		}

		public Vector2 GetTextureOffset(string p_name)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(p_name, out v) ? v : Vector2.zero;
		}

		public void SetTextureScale(string p_name, Vector2 p_scale)
		{
			m_Scales[p_name] = p_scale;
		}

		public Vector2 GetTextureScale(string p_name)
		{
			Vector2 v;
			return m_Scales.TryGetValue(p_name, out v) ? v : Vector2.one;
		}

		public void SetColor(string p_name, Color p_color)
		{
			m_Colors[p_name] = p_color;
		}

		public void SetFloat(string p_name, float p_value)
		{
			m_Floats[p_name] = p_value;
		}
	}
}
