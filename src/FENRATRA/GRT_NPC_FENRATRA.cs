/*
 * Builds one NPC texture atlas at runtime and remaps NPC mesh UVs onto it. Init draws each model's
 * picture on a quad into a square RenderTexture through the GRT camera, copies the result into a
 * Texture2D on one static material, and records each model name's atlas cell. AdjustUV then gives
 * a mesh that material and moves its UVs into the owner's cell. End removes the drawing quads, and
 * Term destroys the atlas texture.
 */
using	UnityEngine;
using	QUALARA;
using	System.Collections.Generic;


namespace FENRATRA {

public class GRT_NPC_FENRATRA {
	private		const int				SPLIT_HORI = 2;		// 水平分割数
	private		const int				SPLIT_VERT = 2;		// 垂直分割数

	static		Material				m_Mtrl_NPC;
	/// <summary>
	/// Maps model names npc001, npc002 and so on to their zero-based atlas cell; Init fills it.
	/// </summary>
	static	Dictionary<string,int>		m_Dict_UV = new Dictionary<string, int>();
	/// <summary>
	/// Object names whose UVs were already remapped; remapping a mesh a second time would halve its
	/// UVs again. E_endAdjustUV clears it.
	/// </summary>
	static	Dictionary<string,bool>		m_Dict_OK = new Dictionary<string, bool>();

	public static	void				Term()
	{
		if ( null != m_Mtrl_NPC) {
			GO_QUALARA.Destroy( m_Mtrl_NPC.mainTexture);		// テクスチャを消す
		}
		m_Mtrl_NPC = null;
	}

	//------------------------------------
	// NPC生成
	static	List<GameObject>	m_List_GO = new List<GameObject>();

	public static void Init()
	{
		m_Dict_UV.Clear();
		m_Dict_OK.Clear();
		int		ii;
		for ( ii=0; ii<GameCfg_FENRATRA.Npc.Config.Model_Max; ii++) {
			m_Dict_UV.Add( "npc"+(ii+1).ToString("D3"), ii);
		}

		int		size;
		// Edge length of the square atlas in pixels, chosen by hardware level.
		switch ( Requirement_FENRATRA.Level) {
		case Requirement_FENRATRA.HwLevel.High	: size = 512; break;
		case Requirement_FENRATRA.HwLevel.Medium	: size = 256; break;
		case Requirement_FENRATRA.HwLevel.Low	:
		default								: size = 128; break;
		}

		RenderTextureFormat		rt_fmt = RenderTextureFormat.ARGB32;	// argb8888形式(レティーナ対応)
		RenderTexture			rt = new RenderTexture( size, size, 16, rt_fmt);

		// GRTカメラ、テクスチャを設定する
		GRT.Attach();
		GRT.Cam.targetTexture = rt;			// RenderTextureを設定する
		// Set to half the atlas edge, so the orthographic view spans exactly size world units
		// vertically and one unit equals one pixel.
		GRT.Cam.orthographicSize = size / 2;	// カメラのサイズを設定する

		GRT.Cam.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f);
		int		obj_w = size / SPLIT_HORI;		// オブジェクトの幅を求める
		int		obj_h = size / SPLIT_VERT;		// オブジェクトの高さを求める
		// These give the cell centres of the 2x2 grid. For size 256 each cell is 128 wide, so
		// model 0 sits at (-64, 64), model 1 at (64, 64), model 2 at (-64, -64) and model 3 at
		// (64, -64).
		float	ofs_x = -obj_w / 2;				// オブジェクトのオフセットを求める
		float	ofs_y =  obj_h / 2;				// オブジェクトのオフセットを求める

		for ( ii=0; ii<GameCfg_FENRATRA.Npc.Config.Model_Max; ii++) {
			//オブジェクトを生成してパラメータを設定
			GameObject			go = GameObject.CreatePrimitive(PrimitiveType.Quad);
			go.name = "npc_tex_" + ii;				// オブジェクト名を設定する
			go.layer = Sys.Env.Layer.GRT;			// レイヤーを設定

			GO_QUALARA.Destroy( go.GetComponent<Collider>());			// コライダを削除
			Material			mt = new Material( Shader.Find("Unlit/Texture"));// マテリアルを生成
			string				file_name = "FENRATRA/Texture/NPC/NPC_0" + (ii+1);	// NPCの絵画のファイル名を設定
			mt.mainTexture = T2D_QUALARA.Load_fromResources_inPkg( file_name);		// NPCの絵画を設定
			go.renderer.material = mt;				// マテリアルを設定

			Transform				trans = go.transform;
			Vector3				scale = new Vector3( obj_w, obj_h, 1.0f);
			Vector3				pos = new Vector3( ofs_x + ii % SPLIT_HORI * obj_w, ofs_y - ii/SPLIT_VERT * obj_h, 0.0f);
			trans.localScale = scale;				// スケールを設定する
			trans.localPosition = pos;				// 座標を設定
			m_List_GO.Add( go);						// リストに追加
		}

		GRT.Cam.Render();							// カメラからレンダーする
		GRT.Cam.enabled = true;						// GRTカメラを有効にする

		Texture2D		t2d = Graphic_QUALARA.RT_2_Texture2D( rt, true, TextureFormat.ARGB32, true);
		m_Mtrl_NPC = new Material( Shader.Find("Unlit/Texture"));
		m_Mtrl_NPC.mainTexture = t2d;
		t2d = null;
	}

	public static void End()						// GRT終了処理
	{
		GRT.Cam.enabled = false;					// GRTカメラを無効にする
		GRT.Cam.targetTexture = null;				// RenderTextureを無効にする
		for ( int ii=0; ii<m_List_GO.Count; ii++) {
			// マテリアルを消し、レンダラーを無効に
			Renderer			ren = m_List_GO[ii].renderer;
			GO_QUALARA.Destroy( ren.material);
			ren.material = null;
			ren.enabled = false;

			GO_QUALARA.Destroy( m_List_GO[ii]);				// オブジェクトを削除
		}
		m_List_GO.Clear();							// リストをクリア
	}

	public static void E_endAdjustUV()
	{
		m_Dict_OK.Clear();
	}

	public static void AdjustUV( Transform p_tf, string p_name_go, bool p_is_wheel)
	{
		p_tf.renderer.sharedMaterial = m_Mtrl_NPC;

		int			COL;

		float		UV1;
		float		UV2;
		float		UV3;
		string		name = p_tf.name;

		// タイヤの場合は親を含めた名前に直す。
		if ( p_is_wheel && null != p_tf.parent && null != p_tf.parent.parent) {
			name = p_tf.parent.parent.name + "/" + name;
		} 

		// The key is the full name, so each object is remapped only once. For wheels the
		// grandparent name is prefixed, so same-named wheels under different parents get separate
		// entries.
		if ( m_Dict_OK.ContainsKey( name)) return;

		if ( ! m_Dict_UV.ContainsKey( p_name_go)) return;

		Mesh		m = GO_QUALARA.getMesh( p_tf);
		if ( null == m) {
			Debug_FENRATRA.LogError( "mesh not found: " + p_name_go + "/" + p_tf.name);
			return;
		}
		Vector2[]	org = (Vector2[])m.uv.Clone();
		int			num = org.Length;

		COL = m_Dict_UV[p_name_go];

		// This is the cell offset in UV space, with row 0 at the top where v is high. COL 1 gives
		// UV1 0.5 and UV2 0.5 (top right); COL 2 gives UV1 0 and UV2 0 (bottom left). The loop
		// then halves each UV and shifts it into that quarter.
		UV1 = COL % SPLIT_HORI * 0.5f;
		UV3 = 1.0f / SPLIT_HORI;
		UV2 = 1.0f - COL / SPLIT_HORI * UV3 - UV3;

		for ( int ii=0; ii<num; ii++){
			org[ii].x = org[ii].x / SPLIT_HORI + UV1;
			org[ii].y = org[ii].y / SPLIT_VERT + UV2;			} 
		
		m.uv = org;
		m_Dict_OK.Add( name, true);
	}
} // class GRT_NPC_FENRATRA

}
