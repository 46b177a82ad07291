/*
 * Composes UI images into one shared square RenderTexture by placing textured quads in front of
 * the GRT camera and rendering them. P_Init picks the texture size, attaches the camera, and
 * creates and clears the RenderTexture the first time. The Init_* methods add quads to m_List_GO,
 * place them from UICore atlas maps and load their pictures. Overlay swaps pictures on the first
 * two quads and redraws only those; Framemove then renders two more frames before releasing the
 * overlay textures. The End_* methods and Cleanup destroy the quads, while the RenderTexture is
 * kept for reuse.
 */
using	UnityEngine;
using	QUALARA;
using	System.Collections.Generic;

namespace FENRATRA {

public class GRT_UI_FENRATRA {

	private	const	int			SPLIT_HORI = 2;		// 水平分割数
	private	const	int			SPLIT_VERT = 4;		// 垂直分割数
	private	const	int			Ovl_X_0 = -512;
	private	const	int			Ovl_Y_0 = 512;
	private	const	int			Ovl_WH_0 = 1024;
	public	const	int			TexW_Game = 2048;
	public	const	int			TexH_Game = 2048;
	public	const	int			TexW_Main = 2048;
	public	const	int			TexH_Main = 2048;

	static	bool				m_Inited_Comm = false;
	/// <summary>
	/// Frames still to render after an Overlay change: set to 2, and counted down by Framemove to
	/// 0.
	/// </summary>
	static	int					m_OverlayDelay = 0;

	static	int					m_W;
	static	int					m_H;

	static	Material			m_Mtrl_Clear;
	static	RenderTexture		m_RT;
	static	Texture2D			m_T2D_Ovl_1;
	static	Texture2D			m_T2D_Ovl_2;

	/// <summary>
	/// Pictures currently shown on the two overlay quads; an Overlay call with the same name skips
	/// that quad unless it is forced.
	/// </summary>
	static	string				m_Name_1;
	static	string				m_Name_2;

	public	static List<GameObject>	m_List_GO = new List<GameObject>();
	public static int OverlayDelay { get { return m_OverlayDelay; } }
	public static RenderTexture RT { get { return m_RT; } }

	//--------------------------------------------
	// フレームごとに処理(オーバレイ処理)
	public static void Framemove()
	{
		// After Overlay sets 2, the next Framemove renders and drops the count to 1. The one after
		// renders again, drops it to 0 and releases resources. At 0 nothing happens.
		if ( 1 < m_OverlayDelay) {			// この数だけフレームを遅らせる
			GRT.Cam.Render();				// ゲーム画面状態にしておく
			--m_OverlayDelay;
		} else if ( 1 == m_OverlayDelay) {	// 指定数分、ゲーム画面にして元に戻し。
			GRT.Cam.Render();
			--m_OverlayDelay;				// これ以上は下がらない。
			GRT.Enabled = false;			// 表画面に戻してGRT忘れ防止(これ保険)

			// 画像リソース解放。
			GameObject		go;
			for ( int ii=0; ii<2; ii++) {
				go = m_List_GO[ii];
				if ( null == go)			continue;
				if ( null == go.renderer)	continue;
				if ( null == go.renderer.material)	continue;
				// Dropping these texture references lets UnloadUnusedAssets free the loaded
				// overlay pictures.
				go.renderer.material.mainTexture = null;
			}

			GO_QUALARA.Destroy( m_T2D_Ovl_1);	m_T2D_Ovl_1 = null;
			GO_QUALARA.Destroy( m_T2D_Ovl_2);	m_T2D_Ovl_2 = null;
			Resources.UnloadUnusedAssets();		// 不要アセットをアンロードさせる。
			System.GC.Collect();				// そして、 GCもさせる。
		} 
	}

	public static void Overlay( string p_id, bool p_2nd=true)
	{
		// The picture names become p_id_1 and p_id_2; passing false hides the second quad.
		Overlay( p_id + "_1", !p_2nd ? null : (p_id + "_2"));
	}

	public static void Overlay_Refresh()
	{
		if ( null==m_Name_1 && null==m_Name_2)	return;
		// Forces a redraw of both remembered pictures even though their names have not changed.
		Overlay( m_Name_1, m_Name_2, true);
	}

	public static void Overlay( string p_name_1, string p_name_2, bool p_force=false)
	{
		// Set up the GRT camera.
		GRT.Cam.clearFlags = CameraClearFlags.Nothing;

		int		X, Y;

		int		cnt = 0;
		GameObject	go = null;
		if ( 0 == m_List_GO.Count) return;
		for ( int ii=0; ii<2; ii++) {
			go = m_List_GO[ii];
			if ( null == go)	return;

			if ( 0 == ii) {
				// An unchanged name hides the quad so the render below leaves its area untouched;
				// cnt counts the quads that need drawing.
				if ( m_Name_1==p_name_1 && !p_force) {
					go.renderer.enabled = false;
					continue;
				} else {
					m_Name_1 = p_name_1;
				}
				++cnt;
			} else if ( 1 == ii) {
				if ( null==p_name_2) {
					go.renderer.enabled = false;
					continue;
				}
				if ( m_Name_2==p_name_2 && !p_force) {
					go.renderer.enabled = false;
					continue;
				} else {
					m_Name_2 = p_name_2;
				}
				++cnt;
			}
			go.renderer.enabled = true;

			// Get the UV coordinates for an image.
			FUI.FUI_Map		map = null;
			string			pic_name = null;
			if ( 0 == ii) {
				pic_name = p_name_1;
			} else {
				pic_name = p_name_2;
			}
			// Linear search over the atlas IDs: the last matching index wins, and no match leaves
			// map null.
			for ( int jj=0; jj<FUI.FUI_Mgr.IDary_Main.Length; jj++) {
				if ( FUI.FUI_Mgr.IDary_Main[jj] == pic_name) {
					map = UICore.Mgr.getMap(jj);
				}
			}

			Transform	trans = go.transform;
			if ( null == map) {
				// For an unknown picture the quad gets zero scale, so it draws nothing.
				X = Y = 0;
				trans.localScale = new Vector3( 0.0f, 0.0f, 1.0f);
			} else {
				// Converts the top-left texel (TexX, TexY) into a quad centre in a view spanning
				// -1024..1024. X reduces to TexX + ImgW/2 - 1024 and Y to 1024 - TexY - ImgH/2.
				// For TexX 0, TexY 0, ImgW 256 and ImgH 128 this gives (-896, 960), so the quad
				// covers x -1024..-768 and y 896..1024, the top-left corner. Integer halving
				// shifts odd sizes by half a unit.
				X = map.TexX - map.ImgW/2 - (Ovl_WH_0-map.ImgW);
				Y = Ovl_WH_0 - map.TexY - map.ImgH/2;
				trans.localScale = new Vector3( map.ImgW, map.ImgH, 1.0f);
			}
			trans.localPosition = new Vector3( X, Y, 0.0f);

			// Load the overlay.
			string		file_name = "FENRATRA/ui/";			// ファイル名を設定する
			// マルチテクスチャではないため、resourcesから取得
			Texture2D	t2d;
			if ( 0 == ii) {
				t2d = m_T2D_Ovl_1;
			} else {
				t2d = m_T2D_Ovl_2;
			}
			if ( !string.IsNullOrEmpty( pic_name)) {
				go.renderer.material.mainTexture = T2D_QUALARA.Load_fromResources_inPkg( file_name + pic_name, t2d);
			}
		}

		// オーバーレイに変更がなければリターン
		if ( 0 == cnt) return;

		// With clear flags Nothing, this draws only the enabled quads over the existing content,
		// so unchanged pictures, whose quads were hidden above, stay as they were.
		GRT.Cam.Render();

		GRT.Enabled = true;
		m_OverlayDelay = 2;
	}

	private static void P_genCommon( int p_ofs)
	{
		GameObject			go = null;
		int					X, Y;
		GRT.Cam.clearFlags = CameraClearFlags.Nothing;

		Material			mtrl = null;
		FUI.FUI_Map			map;
		Texture2D			t2d = null;

		// Creates nine quads from atlas maps 0..8 with pictures comm_1..comm_9. p_ofs takes the
		// place of the 1024 top edge in the Y formula that Overlay uses.
		for ( int ii=0; ii<=8; ii++) {
			mtrl = new Material( Shader.Find("FENRATRA/Unlit/Texture"));
			go = GameObject.CreatePrimitive(PrimitiveType.Quad);
			go.layer = Sys.Env.Layer.GRT;
			go.name += "_GRT_UI_Comm_" + (ii+1);
			m_List_GO.Add( go);

			// Get the UV coordinates for an image.
			map = null;
			t2d = null;

			map = UICore.Mgr.getMap( ii);

			X = map.TexX - map.ImgW/2 - (Ovl_WH_0-map.ImgW);
			Y = p_ofs - map.TexY - map.ImgH/2;

			go.renderer.material = mtrl;
			Transform		trans = go.transform;
			trans.localScale = new Vector3( map.ImgW, map.ImgH, 1.0f);
			trans.localPosition = new Vector3( X, Y, 0.0f);

			// Load the overlay.
			string			pic_name = "comm_" + (ii+1);
			string			file_name = "FENRATRA/ui/";			// ファイル名を設定する
			mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg( file_name + pic_name, t2d);
		}

		GRT.Enabled = true;
	}

	private static void P_Clear()
	{
		int			mask = GRT.Cam.cullingMask;
		// With nothing culled in, the render only applies the camera's current clear flags to the
		// target.
		GRT.Cam.cullingMask = 0;	// 事前にクリアしておく。

		GRT.Cam.Render();

		GRT.Cam.cullingMask = mask;
	}

	public static void Init_Main_1()
	{
		// Initialize the render camera.
		P_Init( false);
		P_genCommon( Ovl_WH_0);
	}

	public static void Init_Main_2()
	{
		GameObject			go = null;
		int					X, Y;
	
		GRT.Cam.clearFlags = CameraClearFlags.Nothing;

		Material			mtrl = null;
		FUI.FUI_Map			map;
		Texture2D			t2d = null;

		// Creates six quads from atlas maps 11..16 with pictures main1..main6.
		for ( int ii=0; ii<=5; ii++) {
			mtrl = new Material( Shader.Find("FENRATRA/Unlit/Texture"));
			go = GameObject.CreatePrimitive(PrimitiveType.Quad);
			go.layer = Sys.Env.Layer.GRT;
			go.name += "_GRT_UI_Main_" + (ii+1);
			m_List_GO.Add( go);

			// Get the UV coordinates for an image.
			map = null;
			t2d = null;

			map = UICore.Mgr.getMap( ii+11);

			X = map.TexX - map.ImgW/2 - (Ovl_WH_0-map.ImgW);
			Y = Ovl_WH_0 - map.TexY - map.ImgH/2;

			go.renderer.material = mtrl;
			Transform		trans = go.transform;
			trans.localScale = new Vector3( map.ImgW, map.ImgH, 1.0f);
			trans.localPosition = new Vector3( X, Y, 0.0f);

			// Load the overlay.
			string			pic_name = "main" + (ii+1);
			string			file_name = "FENRATRA/ui/";			// ファイル名を設定する
			mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg( file_name + pic_name, t2d);
		}

		GRT.Enabled = true;
	}

	public static void Init_Main_3()
	{
		int			max = 2;
		for ( int ii=0; ii<max; ii++) {
			GameObject			go = GameObject.CreatePrimitive(PrimitiveType.Quad);
			go.layer = Sys.Env.Layer.GRT;
			GO_QUALARA.Destroy( go.GetComponent<Collider>());			// コライダを削除

			Material			mtrl = new Material( Shader.Find("FENRATRA/Unlit/Texture"));	// マテリアルを生成
			go.name += "_GRT_MainOvl_" + (ii+1);
			go.renderer.material = mtrl;
			m_List_GO.Add( go);

			Transform			trans = go.transform;
			// Each quad covers the 1024x1024 top-left quarter of the 2048-unit view, centred at
			// (-512, 512); z -ii puts the two at different depths.
			trans.localScale = new Vector3( 1024, 1024, 1.0f);
			trans.localPosition = new Vector3( Ovl_X_0, Ovl_Y_0, -ii);
		}
	}

	public static void End_Main()
	{
		GRT.Enabled = false;					// GRTカメラを無効にする
		P_Clear_Quad();
		Resources.UnloadUnusedAssets();		// 不要アセットをアンロードさせる。
		System.GC.Collect();				// そして、 GCもさせる。
	}

	public static void Init_Game_0()
	{
		P_Init( true);
	}

	public static void Init_Game_1()
	{
		P_genCommon( Ovl_WH_0);
	}

	public static void Init_Game_2()
	{
		int			max = 2;
		for ( int ii=0; ii<max; ii++) {
			GameObject			go = GameObject.CreatePrimitive(PrimitiveType.Quad);
			go.name += "_Main2_" + (ii+1);
			go.layer = Sys.Env.Layer.GRT;

			Material			mtrl = new Material( Shader.Find("FENRATRA/Unlit/Texture"));
			go.renderer.material = mtrl;
			m_List_GO.Add( go);
		}
	}

	public static void Init_Game_3()
	{
		int				ii;
		int				X, Y;
		GameObject		go;
		Transform		trans;

		Material		mtrl;
		FUI.FUI_Map		map;
		Texture2D		t2d = null;

		string[]	names = new string[] {
			"gift_1",
			"gift_2",
		};

		// Reuses the first two quads of m_List_GO for gift_1 and gift_2, placed from atlas maps 9
		// and 10.
		for( ii=0; ii<names.Length; ii++) {
			// Get the UV coordinates for an image.
			go = m_List_GO[ii];
			mtrl = go.renderer.material;
			map = UICore.Mgr.getMap( ii+9);

			X = map.TexX - map.ImgW/2 - (Ovl_WH_0-map.ImgW);
			Y = Ovl_WH_0 - map.TexY - map.ImgH/2;
			trans = go.transform;
			trans.localScale = new Vector3( map.ImgW, map.ImgH, 1.0f);
			trans.localPosition = new Vector3( X, Y, -ii);

			// Load the overlay.
			if ( null == names[ii]) continue;
			string			file_name = "FENRATRA/ui/" + names[ii];		// ファイル名を設定する
			mtrl.mainTexture = T2D_QUALARA.Load_fromResources_inPkg( file_name, t2d);
		}
		GRT.Enabled = true;
	}

	public static void Init_Game_4()
	{
		int				ii;
		int				X, Y;
		GameObject		go;
		Transform		trans;

		string[]		names = new string[] {
			"game1",
			"game2",
		};

		FUI.FUI_Map		map;
		Texture2D		t2d = null;

		for ( ii=0; ii<names.Length; ii++) {
			// Get the UV coordinates for an image.
			go = m_List_GO[ii];
			map = UICore.Mgr.getMap( ii+11);

			X = map.TexX - map.ImgW/2 - (Ovl_WH_0-map.ImgW);
			Y = Ovl_WH_0 - map.TexY - map.ImgH/2;
			trans = go.transform;
			trans.localScale = new Vector3( map.ImgW, map.ImgH, 1.0f);
			trans.localPosition = new Vector3( X, Y, -ii);

			// Load the overlay.
			string			file_name = "FENRATRA/ui/" + names[ii];		// ファイル名を設定する
			// The quad's current texture is passed to the loader, and the loader's return value is
			// put back on the material.
			t2d = (Texture2D)trans.renderer.material.mainTexture;
			t2d = T2D_QUALARA.Load_fromResources_inPkg( file_name, t2d);
			trans.renderer.material.mainTexture = t2d;
		}
		GRT.Enabled = true;
	}

	public static void End_Game_1()
	{
		GRT.Enabled = false;					// GRTカメラを無効にする
		P_Clear_Quad();
		Resources.UnloadUnusedAssets();		// 不要アセットをアンロードさせる。
		System.GC.Collect();				// そして、 GCもさせる。
	}

	public static void End_Game_3()
	{
	}

	public static void End_Game_4()
	{
		End_Game_1();
		// Also detaches the RenderTexture from the camera, which End_Game_1 leaves attached.
		GRT.Cam.targetTexture = null;					// RenderTextureを無効にする
	}

	private static void P_Clear_Quad()
	{
		for ( int ii=0; ii<m_List_GO.Count; ii++) {
			m_List_GO[ii].renderer.enabled = false;
			m_List_GO[ii].renderer.material = null;
			GO_QUALARA.Destroy( m_List_GO[ii]);
		}
		m_List_GO.Clear();

	}

	public static void Cleanup()
	{
		// Forgetting the names makes the next Overlay redraw both quads.
		m_Name_1 = null;
		m_Name_2 = null;

		FUI.FUI_Map.RT = null;
		P_Clear_Quad();
	}

	private static void P_Init( bool p_game)
	{
		P_Clear_Quad();

		GameObject		obj;

		RenderTextureFormat		rt_fmt = RenderTextureFormat.ARGB32;	// argb8888形式(レティーナ対応)

		switch ( Requirement_FENRATRA.Level) {
		// High and Medium render at 2048 pixels and all others at 1024. The camera view stays 2048
		// units tall, so at 1024 each pixel covers two units and the UI is drawn at half
		// resolution.
		case Requirement_FENRATRA.HwLevel.High	: m_W = m_H = TexW_Game; break;
		case Requirement_FENRATRA.HwLevel.Medium	: m_W = m_H = TexW_Game; break;
		case Requirement_FENRATRA.HwLevel.Low	:
		default								: m_W = m_H = Ovl_WH_0; break;
		}

		GRT.Attach();
		GRT.Cam.orthographicSize = Ovl_WH_0;

		// This is set before the early return so a reused RenderTexture is published again. When
		// none exists yet it publishes null until it is set again at the end.
		FUI.FUI_Map.RT = m_RT;

		GRT.Cam.targetTexture = m_RT;
		GRT.Cam.targetTexture = m_RT;
		GRT.TF_FX.localPosition = new Vector3( 0.0f, 0.0f, -100.0f);

		// The RenderTexture is created only once and kept; later calls reuse it without clearing
		// it.
		if ( null != m_RT) return;

		m_RT = new RenderTexture( m_W, m_H, 0, rt_fmt);

		GRT.Cam.targetTexture = m_RT;
		GRT.Cam.targetTexture = m_RT;

		m_Mtrl_Clear = new Material( Shader.Find("QUALARA/GRT_UI_Clear"));

		obj = GameObject.CreatePrimitive(PrimitiveType.Quad);
		obj.layer = Sys.Env.Layer.GRT;
		obj.transform.localScale = new Vector3(m_W, m_H, 0.0f);
		obj.renderer.material = m_Mtrl_Clear;
		// 真っ黒の画像で初期化

		GRT.Cam.clearFlags = CameraClearFlags.Color;
		// The Color clear flag wipes the whole target before the clear-shader quad is drawn, and
		// the quad is destroyed once this single render is done.
		GRT.Cam.Render();
		GO_QUALARA.Destroy( obj);

		FUI.FUI_Map.RT = m_RT;
	}
} // class GRT_UI_FENRATRA

}
