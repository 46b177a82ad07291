/*
 * Builds and drives a texture-atlas UI on top of FUI managers. A static core creates or attaches
 * one manager per scene ("main" and "game"), makes it current, and sends touch and per-frame
 * updates to that scene's page array. Each page finds its root transform by path, links named
 * child transforms into element wrappers, and shows or hides through a host-supplied E_Disp
 * callback, loading its mesh and textures on first show. Elements form a chain: positioned object,
 * visible quad, screen-bounded quad, touchable control. Button animates a press-and-rebound scale
 * before firing its click, and Switch slides a thumb between two x positions. A scene must be
 * attached, then initialized, before events and frames flow, and detached to release its manager
 * and cached textures.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using FUI;
using Sys;
using static Sys.Env;

namespace QUALARA
{
public class UICore
{
	// UI即是GameObject名稱
	public const string GOName = "UI";
	// 使用前綴，來把GameObject分類。
	public const string GOPrefix_BG = "bg_";
	public const string GOPrefix_BG2 = "bg2_";
	public const string GOPrefix_Button = "btn_";
	public const string GOPrefix_Button21 = "btn21_";
	public const string GOPrefix_Button31 = "btn31_";
	public const string GOPrefix_Button31H = "btn31h_";
	public const string GOPrefix_Button31HV = "btn31hv_";
	public const string GOPrefix_Button33 = "btn33_";
	public const string GOPrefix_Dialog = "dlg_";
	public const string GOPrefix_Dialog13V = "dlg13v_";
	public const string GOPrefix_Dialog2 = "dlg2_";
	public const string GOPrefix_Dialog33 = "dlg33_";
	public const string GOPrefix_Dialog33HV = "dlg33hv_";
	public const string GOPrefix_Dialog33Sub = "dlg33sub_";
	public const string GOPrefix_DialogB7 = "dlgb7_";
	public const string GOPrefix_Flash = "flash_";
	public const string GOPrefix_Flash31 = "flash31_";
	public const string GOPrefix_Font = "font_";
	public const string GOPrefix_FontBG = "fbg_";
	public const string GOPrefix_FontBG2 = "fbg2_";
	public const string GOPrefix_FontBG21 = "fbg21_";
	public const string GOPrefix_FontBG31 = "fbg31_";
	public const string GOPrefix_FontBG31Sub = "fbg31sub_"; 
	public const string GOPrefix_FontBG33 = "fbg33_";
	public const string GOPrefix_FontBG31HV = "fbg31hv_";
	public const string GOPrefix_Icon = "icon_";
	public const string GOPrefix_Icon21 = "icon21_";
	public const string GOPrefix_Icon31 = "icon31_";
	public const string GOPrefix_IconSub = "iconsub_";
	public const string GOPrefix_Image = "img_";
	public const string GOPrefix_Image21 = "img21_";
	public const string GOPrefix_Image31 = "img31_";
	public const string GOPrefix_Image31H = "img31h_";
	public const string GOPrefix_Image31HV = "img31hv_";
	public const string GOPrefix_Fbg2 = "fbg2_";
	public const string GOPrefix_Mask = "mask_";
	public const string GOPrefix_Number = "number_";
	public const string GOPrefix_PD = "pd_";
	public const string GOPrefix_Switch = "sw_";
	public const string GOPrefix_Text = "text_";
	public const string GOPrefix_Title = "title_";

	/// <summary>
	/// RT's size is the fallback texture size in changeUV. Scale is only assigned by Init_Main,
	/// from what the main manager's Adapt returns.
	/// </summary>
	public static Camera Cam_UI { get; set; }
	public static RenderTexture RT { get; set; }
	public static Vector3 Scale { get; set; }

	private static FUI.FUI_Mgr m_Mgr_Game;
	private static FUI.FUI_Mgr m_Mgr_Main;
	/// <summary>
	/// The current manager. Every Page lookup, changeUV and the Attach/Detach path go through it,
	/// so it must point at the scene whose pages are in use.
	/// </summary>
	private static FUI.FUI_Mgr m_Mgr;
	public static FUI.FUI_Mgr Mgr{ get { return m_Mgr; } }

	// game global UI
	public static void Create( string p_go, string p_name, string[] p_ary_id, string p_id2, FUI_Map[] p_ary_area, FUI_Map p_dict2 )
	{
		// Creates the manager from layout/<p_name>.txt, then loads one main texture per id slot
		// (slot ii gets p_ary_id[ii]). The secondary texture is loaded only when p_dict2 is given.
		// Textures load before makeSub because sub-mesh building needs their sizes, and CreateQuad
		// and Cleanup run last on the finished hierarchy.
		string v_path;
		StringBuilder v_file = new StringBuilder();

		// 取多邊形，四角UV，Alpha Texture
		v_path = "layout/" + p_name + ".txt";
		if( !String_QUALARA.Load( v_path, v_file ) )
		{
			// A failed load only writes a log line; FUI_Mgr.Create still runs with whatever the
			// builder holds.
			Debug.Log( "load file failed: " + v_path );
		}
		m_Mgr = FUI_Mgr.Create( p_go, v_file, Layer.UI, p_ary_id, p_ary_area, p_dict2 );

		// main texture 使用多放些，遊戲畫面數量不多，如果場景變換一次就load
		for( int ii=0; ii < p_ary_id.Length; ii++ )
		{
			m_Mgr.Load_Texture( ii, p_ary_id[ii] );
		}
		if( null != p_dict2 )
		{
			m_Mgr.Load_Texture2( p_id2 );
		}

		// 建立Sub_Mesh需要Texture尺寸
		m_Mgr.makeSub( p_go );

		// 把GameObject分類
		m_Mgr.CreateQuad();

		// 關閉所有子GameObject所上的FUI_儲存材質
		m_Mgr.Cleanup();
	}

	/// <summary>
	/// Raises the level-load input event, hides the previous current manager without destroying it,
	/// and makes the newly attached manager current.
	/// </summary>
	private static void P_Attach( string p_id, string[] p_ary, int p_tw, int p_th )
	{
		Input_QUALARA.E_LoadLevel();
		if( null != m_Mgr ){ m_Mgr.Disp = false; }
		m_Mgr = FUI_Mgr.Attach( p_id, p_ary, p_tw, p_th );
	}

	public static void Attach_Main( int p_tw, int p_th )
	{
		// Main sets CombinedTex false while game sets it true. Every main page then locates its
		// root transform via Init, so m_PageAry_Main must already be filled.
		P_Attach( "main", FUI_Mgr.IDary_Main, p_tw, p_th );
		m_Mgr_Main = m_Mgr;
		m_Mgr_Main.CombinedTex = false;
		for( int ii=0; ii < m_PageAry_Main.Length; ii++ )
		{
			m_PageAry_Main[ii].Init();
		}
	}

	public static void Attach_Game( int p_tw, int p_th )
	{
		P_Attach( "game", FUI_Mgr.IDary_Game, p_tw, p_th );
		m_Mgr_Game = m_Mgr;
		m_Mgr_Game.CombinedTex = true;
		for( int ii=0; ii < m_PageAry_Game.Length; ii++ )
		{
			m_PageAry_Game[ii].Init();
		}
	}

	/// <summary>
	/// Hides and destroys the current manager, drops the active page and empties the texture
	/// dictionary, so the next scene starts with nothing loaded. When m_Mgr is already null, only
	/// the page and texture state are cleared.
	/// </summary>
	public static void P_Detach()
	{
		Input_QUALARA.E_LoadLevel();
		if( null != m_Mgr )
		{
			m_Mgr.Disp = false;
			// 要重新載入圖片，假設固定尺寸得要換掉
			m_Mgr.Destroy();
			m_Mgr = null;
		}
		UICore.Page.Active = null;
		// 將UI所有 tex2d 從字典裡移除。
		// 新人頁面需要UI圖片全部自己管理，換語系時要 change uv 會爆掉。
		T2D_QUALARA.Clear();
	}

	public static void Detach_Game()
	{
		// Pages are terminated before the manager goes away because Term still looks up its
		// FUI_Page in m_Mgr.
		for( int ii=0; ii < m_PageAry_Game.Length; ii++ )
		{
			m_PageAry_Game[ii].Term();
		}
		P_Detach();
	}

	public static void Detach_Main()
	{
		for( int ii=0; ii < m_PageAry_Main.Length; ii++ )
		{
			m_PageAry_Main[ii].Term();
		}
		P_Detach();
	}

	/// <summary>
	/// Must follow Attach_Main. It switches the current manager back to the main one, records the
	/// scale Adapt returns, hooks touch input, and runs PostInit. PostInit hides every page through
	/// Disp and therefore requires Page.E_Disp to be set.
	/// </summary>
	public static void Init_Main()
	{
		m_Mgr = m_Mgr_Main;
		Scale = m_Mgr.Adapt();
		Input_QUALARA.registerTouch_Began( E_Began_Main );
		Input_QUALARA.registerTouch_Ended( E_Ended_Main );
		for( int ii=0; ii < m_PageAry_Main.Length; ii++ )
		{
			m_PageAry_Main[ii].PostInit();
		}
	}

	public static void Init_Game()
	{
		m_Mgr = m_Mgr_Game;
		// The game scene calls Adapt but leaves Scale at whatever value it last had.
		m_Mgr.Adapt();
		Input_QUALARA.registerTouch_Began( E_Began_Game );
		Input_QUALARA.registerTouch_Ended( E_Ended_Game );
		for( int ii=0; ii < m_PageAry_Game.Length; ii++ )
		{
			m_PageAry_Game[ii].PostInit();
		}
	}

	protected static Page[] m_PageAry_Main;
	protected static Page[] m_PageAry_Game;

	// 有可能頁面重疊，所以所有Template都得檢查一次
	private static bool E_Began_Main( Touch_QUALARA p_val )
	{
		// Every page is offered every touch, whether or not an earlier page consumed it, and the
		// handler always reports true.
		for( int ii=0; ii < m_PageAry_Main.Length; ii++ )
		{
			m_PageAry_Main[ii].E_Began( p_val );
		}
		return true;
	}

	private static bool E_Ended_Main( Touch_QUALARA p_val )
	{
		for( int ii=0; ii < m_PageAry_Main.Length; ii++ )
		{
			m_PageAry_Main[ii].E_Ended( p_val );
		}
		return true;
	}

	private static bool E_Began_Game( Touch_QUALARA p_val )
	{
		for( int ii=0; ii < m_PageAry_Game.Length; ii++ )
		{
			m_PageAry_Game[ii].E_Began( p_val );
		}
		return true;
	}

	private static bool E_Ended_Game( Touch_QUALARA p_val )
	{
		for( int ii=0; ii < m_PageAry_Game.Length; ii++ )
		{
			m_PageAry_Game[ii].E_Ended( p_val );
		}
		return true;
	}

	/// <summary>
	/// Hides the left arrow when p_val is at or below p_min, and the right arrow when p_val+1
	/// reaches p_max, so p_max is exclusive. With min 0 and max 3: value 0 hides left only, value 2
	/// hides right only, value 1 shows both. Null arrows are skipped.
	/// </summary>
	public static void dispArrow( Clickable p_left, Clickable p_right, int p_val, int p_min, int p_max )
	{
		if( null != p_left )
		{
			if( p_val <= p_min )
			{
				p_left.Hide();
			}
			else
			{
				p_left.Show();
			}
		}
		if( null != p_right )
		{
			if( (p_val+1) >= p_max )
			{
				p_right.Hide();
			}
			else
			{
				p_right.Show();
			}
		}
	}

	public static void P_Framemove_Main()
	{
		for( int ii=0; ii < m_PageAry_Main.Length; ii++ )
		{
			m_PageAry_Main[ii].Framemove();
		}
	}

	public static void Framemove_Game()
	{
		for( int ii=0; ii < m_PageAry_Game.Length; ii++ )
		{
			m_PageAry_Game[ii].Framemove();
		}
	}

	public static GameObject LoadAB_FX_UI( string p_name, Image[] p_ary )
	{
		// Collects each image's renderer and delegates, so the effect's renderers receive these
		// images' materials in array order.
		Renderer[] v_rend = new Renderer[p_ary.Length];
		for( int ii=0; ii < p_ary.Length; ii++ )
		{
			v_rend[ii] = p_ary[ii].TF.renderer;
		}
		return LoadAB_FX_UI( p_name, v_rend );
	}

	public static GameObject LoadAB_FX_UI( string p_name, Renderer[] p_rend )
	{
		Material v_mtrl;
		int v_idx = 0;
		AssetBundle v_asset = null;
		// Loads the effect prefab from FENRATRA/AB/<platform dir>fx/ui/<p_name> and returns null
		// if that fails. Unload(false) releases the bundle but keeps the objects already loaded
		// from it.
		GameObject v_root = GO_QUALARA.LoadAB_fromResources(
			"FENRATRA/AB/" + Path_QUALARA.PlatformDir + "fx/ui/" + p_name, ref v_asset );
		if( null == v_root ){ return v_root; }
		v_asset.Unload( false );

		// modify all transform, renderer, revert quad U.
		GO_QUALARA.Traversal_TF( v_root.transform, delegate( Transform p_tf )
		{
			// Every visited node moves to the UI layer, including the one reached after the
			// renderers run out. Each node with a renderer takes the next supplied material in
			// traversal order and has its quad U mirrored. Once every supplied renderer is used,
			// the callback returns false.
			p_tf.gameObject.layer = Layer.UI;
			if( v_idx >= p_rend.Length ){ return false; }
			if( null != p_tf.renderer )
			{
				v_mtrl = p_rend[v_idx].sharedMaterial;
				p_tf.renderer.sharedMaterial = v_mtrl;
				P_reverseQuadUV_U( GO_QUALARA.getMesh( p_tf ) );
				v_idx++;
			}
			return true;
		});
		return v_root;
	}

	public static GameObject LoadAB_FX_UI( string p_name, Renderer p_rend )
	{
		AssetBundle v_asset = null;
		GameObject v_root = GO_QUALARA.LoadAB_fromResources(
			"FENRATRA/AB/" + Path_QUALARA.PlatformDir + "fx/ui/" + p_name, ref v_asset );
		if( null == v_root ){ return v_root; }
		v_asset.Unload( false );

		// modify all transform, renderer, revert quad U.
		Material v_mtrl = p_rend.sharedMaterial;
		Mesh v_mesh = GO_QUALARA.getMesh( p_rend.transform );
		GO_QUALARA.Traversal_TF( v_root.transform, delegate( Transform p_tf )
		{
			p_tf.gameObject.layer = Layer.UI;
			if( null != p_tf.renderer ) { p_tf.renderer.sharedMaterial = v_mtrl; }
			P_setQuadUV( GO_QUALARA.getMesh( p_tf ), v_mesh, false );
			return true;
		});
		return v_root;
	}

	private static void P_reverseQuadUV_U( Mesh p_val )
	{
		// Quad vertex order is LT 0, RT 1, RB 2, LB 3. Each vertex keeps its v but takes u from
		// the diagonally opposite corner, which mirrors the quad horizontally. With left u 0.2 and
		// right u 0.4, LB and LT become 0.4 and RT and RB become 0.2. The mesh needs at least four
		// UVs.
		int iLB = 3;
		int iLT = 0;
		int iRT = 1;
		int iRB = 2;
		Vector2[] v_uv1 = p_val.uv;
		Vector2[] v_uv2 = new Vector2[4];
		v_uv2[iLB].y = v_uv1[iLB].y;
		v_uv2[iLT].y = v_uv1[iLT].y;
		v_uv2[iRT].y = v_uv1[iRT].y;
		v_uv2[iRB].y = v_uv1[iRB].y;
		v_uv2[iLB].x = v_uv1[iRT].x;
		v_uv2[iLT].x = v_uv1[iRB].x;
		v_uv2[iRT].x = v_uv1[iLB].x;
		v_uv2[iRB].x = v_uv1[iLT].x;
		p_val.uv = v_uv2;
	}

	private static void P_setQuadUV( Mesh p_dest, Mesh p_src, bool p_rev_v )
	{
		// The destination uses order LT 0, RT 1, RB 2, LB 3, while the source is read as LB 0, LT
		// 1, RB 2, RT 3, so each corner is remapped by name. With p_rev_v, the top and bottom v
		// values on each side are swapped, flipping the image vertically.
		int iLB = 3;
		int iLT = 0;
		int iRT = 1;
		int iRB = 2;
		int iLB1 = 0;
		int iLT1 = 1;
		int iRT1 = 3;
		int iRB1 = 2;
		Vector2[] v_uv1 = p_src.uv;
		Vector2[] v_uv2 = new Vector2[4];
		if( p_rev_v )
		{
			v_uv2[iLB].x = v_uv1[iLB1].x;
			v_uv2[iLT].x = v_uv1[iLT1].x;
			v_uv2[iRT].x = v_uv1[iRT1].x;
			v_uv2[iRB].x = v_uv1[iRB1].x;
			v_uv2[iLB].y = v_uv1[iLT1].y;
			v_uv2[iLT].y = v_uv1[iLB1].y;
			v_uv2[iRT].y = v_uv1[iRB1].y;
			v_uv2[iRB].y = v_uv1[iRT1].y;
		}
		else
		{
			v_uv2[iLB] = v_uv1[iLB1];
			v_uv2[iLT] = v_uv1[iLT1];
			v_uv2[iRT] = v_uv1[iRT1];
			v_uv2[iRB] = v_uv1[iRB1];
		}
		p_dest.uv = v_uv2;
	}

	public static void changeUV( Element p_base, string p_id, string p_name, bool p_flip_u = false, bool p_u3d = true )
	{
		changeUV( p_base.TF, p_id, p_name, p_flip_u, p_u3d );
	}

	public static void changeUV( Transform p_tf, string p_id, string p_name, bool p_flip_u, bool p_u3d )
	{
		int v_tw, v_th;
		FUI_Area v_area;
		FUI_Map v_base;

		// p_name selects the atlas area. Its pixel rect is shifted by the owning map's texture
		// offset and divided by the map's texture size, falling back to the render texture's size
		// when the map reports zero.
		v_area = m_Mgr.findArea( p_name, out v_base );
		if( null == v_area ){ return; }
		Rect_QUALARA v_rect = (Rect_QUALARA)v_area.UV.Raw;
		v_rect.offsetX( v_base.TexX );
		v_rect.offsetY( v_base.TexY );
		v_tw = v_base.TexW;
		v_th = v_base.TexH;
		if( 0 == v_tw ){ v_tw = RT.width; }
		if( 0 == v_th ){ v_th = RT.height; }

		// Pixel rows count from the top but v counts from the bottom. With height 1024 and rows
		// 100 to 356, the height fraction is 0.25 and v runs from 1 - 0.098 - 0.25 = 0.652 to
		// 0.902.
		float v_fi_h = (v_rect.yMax - v_rect.yMin) / v_th;
		float v_se_v_min = 1.0f - v_rect.yMin / v_th - v_fi_h;
		float v_u_right, v_u_left;
		// Without p_flip_u, the first u handed on is xMin and the second is xMax; flipping swaps
		// them, mirroring the image.
		if( p_flip_u )
		{
			v_u_right = v_rect.xMax;
			v_u_left = v_rect.xMin;
		}
		else
		{
			v_u_right = v_rect.xMin;
			v_u_left = v_rect.xMax;
		}
		GO_QUALARA.setQuadUV( GO_QUALARA.getMesh( p_tf ),
			v_u_right / v_tw, v_u_left / v_tw, v_se_v_min, v_se_v_min + v_fi_h, p_u3d );
	}

	/// <summary>
	/// A page is one pag_&lt;ID&gt; subtree. Subclasses override ID (and optionally TextureName,
	/// Init, Term, Framemove), call Init to find their root, link children, then toggle visibility
	/// via Disp.
	/// </summary>
	public class Page{ public const string GOPrefix = "pag_";
	// 外界自製淡出淡入，關閉所有頁
	public delegate void D_Disp( bool p_val, Page p_page, string p_id, ref Page p_active );
	/// <summary>
	/// Called first on every Disp write, with Active passed by reference so the handler can change
	/// the active page. It must be assigned before the first Disp write, which PostInit performs.
	/// </summary>
	public static D_Disp E_Disp;

	public static Page Active;

	protected Transform m_TF;
	public Transform TF{ get { return m_TF; } }

	protected bool m_Visible;
	public bool Disp
	{
		get { return m_Visible; }
		set
		{
			E_Disp( value, this, ID, ref Active );

			// 變動視窗，設定是否顯示
			FUI_Page v_page = UICore.m_Mgr.Find( GOPrefix + ID );
			if( null != v_page ){ v_page.Disp = value; }
			else{ Debug.LogWarning( GOPrefix + ID + " not found." ); }

			// 首次Show才載入
			if( value && !m_T2DLoaded && null != v_page )
			{
				// Mesh and textures are built only on the first show while the FUI_Page exists.
				// loadT2D is told whether the page belongs to the game scene and receives
				// TextureName to map texture names. The flag stays set until FreeIndividual or
				// Term clears it.
				v_page.CreateMesh();
				v_page.loadT2D(
					"game" == m_Scene,
					TextureName );
				m_T2DLoaded = true;
			}

			//Hide子集
			dispChilren( value );
			// Recorded after the children change; E_Began and E_Ended read it to decide whether
			// the page takes touches.
			m_Visible = value;
		}
	}

	/// <summary>
	/// Identity by default; a subclass can return a different texture name for each requested one.
	/// </summary>
	public virtual string TextureName( string p_name )
	{
		return p_name;
	}
	
	protected bool m_T2DLoaded;
	public bool T2DLoaded{ get { return m_T2DLoaded; } }

	/// <summary>
	/// Releases the page's separately loaded textures and clears the flag, so the next show
	/// rebuilds mesh and textures.
	/// </summary>
	public void FreeIndividual()
	{
		FUI_Page v_page = UICore.m_Mgr.Find( GOPrefix + ID );
		if( m_T2DLoaded )
		{
			v_page.FreeIndividual();
			m_T2DLoaded = false;
		}
	}

	// child_visible ------------------------------------------------
	protected List<Visible> m_List_Visible = new List<Visible>();

	public void dispChilren( bool p_val )
	{
		// Holds only elements linked through LinkImage, LinkButton(name), LinkDialog, LinkNumber
		// and LinkSwitch.
		for( int ii=0; ii < m_List_Visible.Count; ii++ )
		{
			m_List_Visible[ii].Disp = p_val;
		}
	}

	public void dispAllChilren( bool p_val )
	{
		// 關閉所有功能
		FUI_Page v_page = UICore.m_Mgr.Find( GOPrefix + ID );
		if( null != v_page ){ v_page.Disp = false; }
	}

	public void Hide(){ Disp = false;	}
	public void Show(){ Disp = true;	}

	protected string m_Scene = "main";
	/// <summary>
	/// With m_Scene "main" and ID "shop", Init looks for UI_main/pag_shop.
	/// </summary>
	public string GOPath { get { return "UI_" + m_Scene + "/"; } }

	public virtual string ID{ get { return string.Empty; } }

	// Child_Clickable --------------------------------------------------------
	protected List<Clickable> m_List_Clickable = new List<Clickable>();
	protected List<Boundable> m_List_Boundable = new List<Boundable>();

	private Element P_Link_Element( Element p_new, string p_name )
	{
		// Requires Init to have set m_TF. The first transform in the traversal whose name matches
		// exactly is bound to p_new, and the callback then returns false; no match gives null.
		bool v_found = false;
		GO_QUALARA.Traversal_TF( m_TF, delegate( Transform p_tf )
		{
			if( p_tf.name != p_name ){ return true; }
			p_new.Init( p_tf );
			v_found = true;
			return false;
		});

		if( !v_found ){ return null; }
		return p_new;
	}

	private Visible P_Link_Visible( Visible p_new, string p_name )
	{
		Visible v_visible = (Visible)P_Link_Element( p_new, p_name );
		if( null != v_visible ){ m_List_Visible.Add( v_visible ); }
		return v_visible;
	}

	private Clickable P_Link_Clickable( Clickable p_new, string p_name )
	{
		// Goes through P_Link_Visible, so a clickable lands in both the visible and the clickable
		// lists.
		Clickable v_click = (Clickable)P_Link_Visible( p_new, p_name );
		if( null != v_click ){ m_List_Clickable.Add( v_click ); }
		return v_click;
	}

	private Boundable P_Link_Boundable( Clickable p_new, string p_name )
	{
		// Adds only to the boundable list, not to the visible list.
		Boundable v_bound = (Boundable)P_Link_Element( p_new, p_name );
		if( null != v_bound ){ m_List_Boundable.Add( v_bound ); }
		return v_bound;
	}

	public Image LinkImage( string p_name )
	{
		return (Image)P_Link_Visible( new Image(), p_name );
	}

	public Button LinkButton( string p_name )
	{
		return (Button)P_Link_Clickable( new Button(), p_name );
	}

	public Button LinkButton( string p_name, Transform p_tf )
	{
		Button v_new;
		// Searches only immediate children of p_tf. The button goes into the clickable list only,
		// so dispChilren does not show or hide it.
		Transform v_tf = p_tf.FindChild( p_name );
		if( null == v_tf ){ return null; }

		v_new = new Button();
		v_new.Init( v_tf );
		m_List_Clickable.Add( v_new );
		return v_new;
	}
	/// <summary>
	/// Removes only from the clickable list; the element stays in the visible list.
	/// </summary>
	public void Unlink( Clickable p_val ) { m_List_Clickable.Remove( p_val ); }

	public Boundable LinkDialog( string p_name )
	{
		// Registered as a Visible only, not in the boundable list.
		return (Boundable)P_Link_Visible( new Boundable(), p_name );
	}

	public Number LinkNumber( string p_name )
	{
		return (Number)P_Link_Visible( new Number(), p_name );
	}

	public Switch LinkSwitch( string p_name )
	{
		return (Switch)P_Link_Clickable( new Switch(), p_name );
	}

	// extend
	public virtual void Init()
	{
		string v_path;

		string v_name = ID;
		v_path = GOPath + GOPrefix + v_name;
		m_TF = GO_QUALARA.Find( v_path );
	}

	public virtual void Term()
	{
		// Because the flag and the lists are cleared, elements must be linked again after the next
		// Init.
		m_T2DLoaded = false;
		FUI_Page v_page = UICore.m_Mgr.Find( GOPrefix + ID );
		if( null != v_page ){ v_page.Cleanup(); }

		//子物件全都註銷
		m_List_Visible.Clear();

		//可點按物件
		m_List_Clickable.Clear();

		//矩形串列
		m_List_Boundable.Clear();
	}

	// 所有UI Register 之後才來初始化
	public void PostInit()
	{
		// Show/Hide都會同時修改，所以用Show並無意義
		Disp = false;
	}

	// external function =========================================================
	// E_ conflict with DelegateAry_Touch's function name.
	public bool E_Began( Touch_QUALARA p_val )
	{
		// A touch reaches the page's clickables only while the page is shown and its root is
		// active. The first clickable, in link order, that reports true ends the search.
		if( !m_Visible ){ return false; }
		if( null == m_TF ){ return false; }
		if( null == m_TF.gameObject ){ return false; }
		if( !m_TF.gameObject.activeSelf ){ return false; }
		for( int ii=0; ii < m_List_Clickable.Count; ii++ )
		{
			if( m_List_Clickable[ii].E_Began( p_val ) )
			{
				return true;
			}
		}
		return false;
	}

	public bool E_Ended( Touch_QUALARA p_val )
	{
		if( !m_Visible ){ return false; }
		if( null == m_TF ){ return false; }
		if( null == m_TF.gameObject ){ return false; }
		if( !m_TF.gameObject.activeSelf ){ return false; }
		// Clickable.E_Ended and Switch.E_Ended return false, so every clickable in the page sees
		// each end event.
		for( int ii=0; ii < m_List_Clickable.Count; ii++ )
		{
			if( m_List_Clickable[ii].E_Ended( p_val ) )
			{
				return true;
			}
		}
		return false;
	}

	public virtual void Framemove()
	{
		// Unlike the touch handlers, this ignores m_Visible, so a hidden page whose root is still
		// active keeps animating its clickables.
		if( null == m_TF ){ return; }
		if( null == m_TF.gameObject ){ return; }
		if( !m_TF.gameObject.activeSelf ){ return; }
		for( int ii=0; ii < m_List_Clickable.Count; ii++ )
		{
			m_List_Clickable[ii].Framemove();
		}
	}

	public void Raise( int p_z )
	{
		// Adds p_z to the local z of each visited transform. Since positions are local, a node
		// nested below other visited nodes moves by its own offset plus theirs.
		GO_QUALARA.Traversal_TF( m_TF, delegate( Transform p_tf )
		{
			Vector3 v_pos = p_tf.localPosition;
			v_pos.z += p_z;
			p_tf.localPosition = v_pos;
			return true;
		});
	}
}

// 負責提供位置，初始值是Transform的localPosition, localScale 到後來可能會修改
// 給這些值，還有負責可以渲染的類別使用，以及實作IVisible Interface。
public class Element
{
	protected Transform m_TF;

	public FUI_Base Fui{ get; set; }

	public Transform TF { get { return m_TF; } }

	public virtual void Init( Transform p_tf )
	{
		m_TF = p_tf;

		try
		{
			// Fui stays null when the object has no FUI_Base component.
			Fui = m_TF.GetComponent<FUI_Base>();
		}
		catch( Exception )
		{
		}
	}

	/// <summary>
	/// Starts at -1 and nothing in the element itself changes it.
	/// </summary>
	protected int m_Index = -1;
	public int Index
	{
		get { return m_Index; }
		set { m_Index = value; }
	}

	public string FullName
	{
		get
		{
			// Strips the first four characters of a parent name longer than the prefix, whatever
			// those characters are. Parent pag_shop and child btn_buy give shop.btn_buy; an
			// element with no parent gives an empty string.
			if( null == m_TF || null == m_TF.parent ){ return string.Empty; }
			string str = m_TF.parent.name;
			if( str.Length > Page.GOPrefix.Length )
			{
				str = str.Substring( Page.GOPrefix.Length );
			}
			return str + "." + m_TF.name;
		}
	}

	public string Name
	{
		get
		{
			if( null == m_TF ){ return string.Empty; }
			return m_TF.name;
		}
	}
}

public class Visible : Element
{
	public override void Init( Transform p_tf )
	{
		base.Init( p_tf );
	}

	public virtual bool Disp
	{
		get
		{
			// Shown means the FUI renderer is enabled. With no renderer, the getter reports hidden
			// and the setter does nothing.
			if( null == Fui.Render ){ return false; }
			return Fui.Render.enabled;
		}
		set
		{
			if( null == Fui.Render ){ return; }
			Fui.Disp = value;
		}
	}

	public virtual void Hide() { Disp = false; }
	public virtual void Show() { Disp = true; }
}

public class Number : Visible
{
	protected FUI_Number m_Num;

	public override void Init( Transform p_tf )
	{
		base.Init( p_tf );

		// setValue does nothing when the transform lacks an FUI_Number.
		m_Num = p_tf.GetComponent<FUI_Number>();
		if( null == m_Num ){ return; }
	}

	public void setValue( object p_val )
	{
		if( null == m_Num ){ return; }
		m_Num.setValue( p_val );
	}
}

public class Boundable : Visible
{
	public const string GOName_LT = "LT";
	public const string GOName_RB = "RB";

	public Rect_QUALARA Bound;

	public virtual void RecalculateBound()
	{
		// Projects the LT and RB child markers through the UI camera and flips y with
		// Screen.height. The rect is therefore in top-left-origin screen pixels, the space touch X
		// and Y are tested in; on a 1080-high screen, a marker at screen y 900 gives 180. If
		// either marker is missing, Bound keeps its previous value.
		Transform v_tf;
		Vector3 v_pos;
		Camera v_cam = UICore.Cam_UI;
		Rect_QUALARA v_rect = new Rect_QUALARA();

		v_tf = m_TF.Find( GOName_LT );
		if( null == v_tf ){ return; }
		v_pos = v_cam.WorldToScreenPoint( v_tf.position );
		v_rect.xMin = v_pos.x;
		v_rect.yMin = Screen.height - v_pos.y;

		v_tf = m_TF.Find( GOName_RB );
		if( null == v_tf ){ return; }
		v_pos = v_cam.WorldToScreenPoint( v_tf.position );
		v_rect.xMax = v_pos.x;
		v_rect.yMax = Screen.height - v_pos.y;

		Bound = v_rect;
	}

	public void E_Scroll()
	{
		// Recomputes the cached bound after the element moves, since E_Began computes it only
		// while it is null.
		RecalculateBound();
	}
}

public class	Clickable : Boundable
{ public class Delegate
{
	public delegate bool D_Check( Clickable p_tgt );
	public delegate void D_State( Clickable p_tgt, bool p_val );
	public delegate void D_SE( Clickable p_tgt, SE_Type p_type );
	public delegate void D_Touch( Clickable p_tgt );
}
	/// <summary>
	/// -1 means no finger holds the control; otherwise this is the tracked finger id.
	/// </summary>
	protected int m_Finger = -1;
	protected int m_Began_X;		public int X{ get; set; }
	protected int m_Began_Y; 		public int Y{ get; set; }

	protected bool m_NoScale;
	protected float m_Time_Began;
	protected float m_Time_End;
	protected bool m_Down;
	protected bool m_PushUp;
	protected bool m_ValidClick;
	protected static Delegate.D_SE m_SE;			public static Delegate.D_SE E_SE { set { m_SE = value; } }
	protected Delegate.D_Check m_Check;		public Delegate.D_Check E_Check { set { m_Check = value; } }
	protected Delegate.D_Touch m_Click;		public Delegate.D_Touch E_Click { set { m_Click = value; } }

	public bool isPress{ get { return( -1 != m_Finger ); } }
	public SE_Type SeType{ get; set; }

	public virtual bool E_Began( Touch_QUALARA p_val )
	{	/// 回是表示已被吃掉.
		// Returning true consumes the touch. A second finger on an already held control and a
		// press vetoed by m_Check are both swallowed. A touch outside the bound, a disabled
		// renderer or an inactive object passes the touch on.
		if( null != Fui.Render && !Fui.Render.enabled ){ return false; }
		if( null == Bound ){ RecalculateBound(); }
		if( null == Bound ){ return false; }
		// 在裡面才需處理
		if( !Bound.Contains( p_val.X, p_val.Y ) ){ return false; }
		// 已經有手指的時候再有，先不處理。
		if( -1 != m_Finger ){ return true; }
		// 檢查自己有無被關掉
		if( !TF.gameObject.activeInHierarchy ){ return false; }
		if( null != m_Check )
		{ if( !m_Check( this ) ){ return true; } }
		// 記錄起始手指，開始時間
		m_Finger = p_val.ID;
		m_Began_X = p_val.X;
		m_Began_Y = p_val.Y;
		m_Time_Began = Time.realtimeSinceStartup;
		return true;
	}

	public virtual bool E_Ended( Touch_QUALARA p_val )
	{	/// 回是表示已被吃掉.
		// Only the finger that started the press is handled, and m_Finger is not cleared here;
		// Button.Framemove clears it when the rebound finishes. The click counts only if the
		// finger lifts inside the bound, and false is returned so other controls see the event
		// too.
		if( null != Fui.Render && !Fui.Render.enabled ){ return false; }
		// 沒有手指才需來管
		if( -1 == m_Finger ){ return false; }
		// 不是被按中那根手指就不吃掉
		if( p_val.ID != m_Finger ){ return false; }
		// 必須要有Bound
		if( null == Bound ){ return false; }
		// 把尺度拉回來
		if( !m_NoScale ) { m_TF.localScale = Vector3.one; }
		// 開始回彈
		m_PushUp = true;
		// 結束時間
		if( m_Down ){ m_Time_End = Time.realtimeSinceStartup; }
		// 看是否移動超過範圍，才算是有效按鈕。
		m_ValidClick = Bound.Contains( p_val.X, p_val.Y );
		if( m_ValidClick )
		{
			X = p_val.X;
			Y = p_val.Y;
		}
		return false;
	}

	public virtual void Framemove(){}
}

public class Image : Visible
{
	public void changeUV( string p_id, string p_name )
	{
		UICore.changeUV( this, p_id, p_name );
	}
}

public class Button : Clickable
{
	public override void Framemove()
	{	float v_time;
		float v_scale;

		// Press phase: scale = 1 - sin(elapsed * Speed) until it falls to UI_Cfg.Button.Scale.
		// With Speed 10 and Scale 0.9 that takes about 0.01 s. Then m_Down is set and, if the
		// finger already lifted, the rebound clock starts.
		if( !m_Down )
		{	if( m_Time_Began > 0 )
			{	v_time = Time.realtimeSinceStartup - m_Time_Began;
				v_time *= UI_Cfg.Button.Speed;
				v_scale = 1.0f - Mathf.Sin( v_time );
				if( v_scale < UI_Cfg.Button.Scale )
				{
					v_scale = UI_Cfg.Button.Scale;
					m_Time_Began = 0;
					// 彈性回去
					if( m_PushUp ){ m_Time_End = Time.realtimeSinceStartup; }
					// 縮到底
					m_Down = true;
				}
				m_TF.localScale = new Vector3( v_scale, v_scale, v_scale );
			}
		}
		else
		{	if( m_PushUp && m_Time_End > 0 )
			{	v_time = Time.realtimeSinceStartup - m_Time_End;
				// Rebound phase: scale = Scale + sin(elapsed * Speed) while sin stays below 1 -
				// Scale; then the button snaps to 1 and all press state is reset.
				v_time *= UI_Cfg.Button.Speed;
				v_scale = Mathf.Sin( v_time );
				if( v_scale < 1.0f - UI_Cfg.Button.Scale )
				{
					v_scale += UI_Cfg.Button.Scale;
					m_TF.localScale = new Vector3( v_scale, v_scale, v_scale );
				}
				else
				{
					m_TF.localScale = Vector3.one;
					m_Finger = -1;
					m_Time_Began = 0;
					m_Time_End = 0;
					m_PushUp = false;
					m_Down = false;
					// m_Check is asked again before firing, so a press can be vetoed at release.
					// The click handler runs before the sound callback.
					if( m_ValidClick )
					{
						if( null != m_Check ){ if( !m_Check( this ) ){ return; } }
						if( null != m_Click ){ m_Click( this ); }
						if( null != m_SE ){ m_SE( this, SeType ); }
					}
				}
			}
		}
	}
}

public class Switch : Clickable
{
	protected Delegate.D_State m_StateChange;			public Delegate.D_State E_StateChange { set { m_StateChange = value; } }

	private bool m_ToRight;
	/// <summary>
	/// A switch keeps its scale: E_Ended skips its scale reset.
	/// </summary>
	public Switch() { m_NoScale = true; }

	public Image ThumbBar{ get; set; }

	public Image Font_On{ get; set; }
	public Image Font_Off{ get; set; }
	public Image Font_On_Dark{ get; set; }
	public Image Font_On_Light{ get; set; }
	public Image Font_Off_Dark{ get; set; }
	public Image Font_Off_Light{ get; set; }

	public float X_Min{ get; set; }
	public float X_Max{ get; set; }

	/// <summary>
	/// On means the thumb sits at X_Min. Setting the value moves the thumb there or to X_Max at
	/// once, with no animation or callbacks.
	/// </summary>
	public bool isOn
	{
		get{ return !m_ToRight; }
		set
		{
			Vector3 v_pos = ThumbBar.TF.localPosition;
			m_ToRight = !value;
			v_pos.x = m_ToRight ? X_Max : X_Min;
			ThumbBar.TF.localPosition = v_pos;
			P_Update_Font();
		}
	}

	public void Init()
	{
		// Reads the starting state from the thumb's exact x: equal to X_Min means on, anything
		// else off. ThumbBar, X_Min and all six label images must be set before this runs.
		if( null == ThumbBar ){ return; }
		if( X_Min == ThumbBar.TF.localPosition.x )
		{
			m_ToRight = false;
		}
		else
		{
			m_ToRight = true;
		}

		P_Update_Font();
	}

	private void P_Update_Font()
	{
		// When off, the On label shows its dark UV and the Off label its light UV; when on, the
		// reverse.
		if( m_ToRight )
		{
			Font_On.Fui.UV_New = Font_On_Dark.Fui.UV_Origin;
			Font_Off.Fui.UV_New = Font_Off_Light.Fui.UV_Origin;
		}
		else
		{
			Font_On.Fui.UV_New = Font_On_Light.Fui.UV_Origin;
			Font_Off.Fui.UV_New = Font_Off_Dark.Fui.UV_Origin;
		}
	}

	public override void RecalculateBound()
	{
		Transform v_tf;
		Vector3 v_pos;
		Camera v_cam = UICore.Cam_UI;
		Rect_QUALARA v_rect = new Rect_QUALARA();

		v_tf = m_TF.Find( GOName_LT );
		if( null == v_tf ){ return; }
		v_pos = v_cam.WorldToScreenPoint( v_tf.position );
		v_rect.xMin = v_pos.x;
		v_rect.yMin = Screen.height - v_pos.y;

		v_tf = m_TF.Find( GOName_RB );
		if( null == v_tf ){ return; }
		v_pos = v_cam.WorldToScreenPoint( v_tf.position );
		v_rect.xMax = v_pos.x;
		v_rect.yMax = Screen.height - v_pos.y;

		Bound = v_rect;
	}

	public override bool E_Began( Touch_QUALARA p_val )
	{	/// 回是表示已被吃掉.
		// Unlike Clickable, this makes no active-object or m_Check test, and the toggle starts on
		// touch-down. The finger stays held until the slide ends, so further touches inside the
		// bound are swallowed.
		if( null != Fui.Render && !Fui.Render.enabled ){ return false; }
		if( null == Bound ){ RecalculateBound(); }
		if( null == Bound ){ return false; }
		// 在裡面才需處理
		if( !Bound.Contains( p_val.X, p_val.Y ) ){ return false; }
		// 已經有手指的時候再有，先不處理。
		if( -1 != m_Finger ){ return true; }
		m_Finger = p_val.ID;
		Trigger();
		return true;
	}

	public override bool E_Ended( Touch_QUALARA p_val )
	{	/// 回是表示已被吃掉.
		// Release is ignored; the slide finishes on its own.
		return false;
	}

	public override void Framemove()
	{
		float v_coe;
		if( m_Time_Began > 0 )
		{
			float v_time = Time.realtimeSinceStartup - m_Time_Began;

			if( UI_Cfg.Switch.Speed == 0 ){ v_coe = 1; }
			// Progress is elapsed time over Speed, clamped to 1. With X_Min -20, X_Max 20 and
			// Speed 0.2, a rightward slide 0.1 s in puts the thumb at 0.
			v_coe = v_time / UI_Cfg.Switch.Speed;
			if( v_coe >= 1 )
			{
				v_coe = 1;
				m_Time_Began = 0; //停止切換。
			}

			if( null != ThumbBar )
			{
				Vector3 v_pos = ThumbBar.TF.localPosition;
				if( m_ToRight )
				{
					v_pos.x = X_Min + ( X_Max - X_Min ) * v_coe;
				}
				else
				{
					v_pos.x = X_Max - ( X_Max - X_Min ) * v_coe;
				}
				ThumbBar.TF.localPosition = v_pos;
			}
			// 切換停止
			if( m_Time_Began == 0 )
			{
				// When the slide ends, the finger is released and the labels refresh; the state
				// callback gets the new on value before the sound callback runs.
				m_Finger = -1;
				P_Update_Font();
				if( null != m_StateChange ){ m_StateChange( this, !m_ToRight ); }
				if( null != m_SE ){ m_SE( this, SeType ); }
			}
		}
	}

	// UnityEditor會測試，所以必須設成public
	public void Trigger()
	{
		// Direction comes from the thumb's current x: exactly at X_Min slides right, toward off;
		// otherwise left.
		m_Time_Began = Time.realtimeSinceStartup;
		if( null != ThumbBar )
		{
			if( X_Min == ThumbBar.TF.localPosition.x )
			{ m_ToRight = true;	}
			else
			{ m_ToRight = false;	}
		}
	}
}

/// <summary>
/// Passed to the sound callback as each clickable's SeType, which defaults to Default.
/// </summary>
public enum SE_Type
{
	Default,
	DefaultDone,
	Cancel,
	Arrow,
	Rewarded,
	UseItem,
	None
}
}
} // namespace QUALARA
