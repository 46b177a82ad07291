/*
 * Owns one UI root object: it keeps named FUI_Page objects and the texture resources they draw
 * from. Create builds a fresh root object, parses page XML into pages, then fills a fixed table of
 * 35 TexRes slots with atlas maps and registers the supplied ones by name. Attach instead rebinds
 * an existing root, loading maps from resource text through loadTS and collecting pages from child
 * objects. Area lookups then search those maps by slot, by registered name or in the separate Ex
 * resource. Cleanup only detaches textures and forces unloading, while Destroy tears down pages
 * and materials; both expect Create or Attach to have filled every slot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FUI
{
public class FUI_Mgr : MonoBehaviour
{
	/// <summary>
	/// Values index the default texture table: Comm_1 to Comm_9 are 0 to 8, Gift_1 and Gift_2 are 9
	/// and 10, and Main_1 to Main_6 are 11 to 16. Game_1 reuses Main_1's value, so Game_1 and
	/// Game_2 are 11 and 12 and overlap the Main range.
	/// </summary>
	public enum TexLayer
	{
		Comm_1 , Comm_2 , Comm_3 ,
		Comm_4 , Comm_5 , Comm_6 ,
		Comm_7 , Comm_8 , Comm_9 ,
		Comm_Begin = Comm_1,
		Comm_End = Comm_9,

		Gift_1, Gift_2,
		Gift_Begin = Gift_1,
		Gift_End = Gift_2,

		Main_1 , Main_2 , Main_3 ,
		Main_4 , Main_5 , Main_6 ,
		Main_Begin = Main_1,
		Main_End = Main_6,

		Game_1 = Main_1 , Game_2 ,
		Game_Begin = Game_1,
		Game_End = Game_2,
	}

	public const string GOName_Root = "UI";

	/// <summary>
	/// One texture atlas: three materials that share one texture but use different shaders, plus
	/// the map of named areas in that atlas.
	/// </summary>
	public class TexRes
	{
		public Material m_Mtrl_1;
		public Material m_Mtrl_2;
		public Material m_Mtrl_3;
		public FUI_Map Map = new FUI_Map();

		public TexRes()
		{
		}

		/// <summary>
		/// Each call builds three new materials, all pointing at the same texture.
		/// </summary>
		public void Load(Texture2D p_t2d)
		{
			m_Mtrl_1 = new Material( Shader.Find( "QUALARA/UI2D_1" ) );
			m_Mtrl_1.mainTexture = p_t2d;

			m_Mtrl_2 = new Material( Shader.Find( "QUALARA/UI2D_2" ) );
			m_Mtrl_2.mainTexture = p_t2d;

			m_Mtrl_3 = new Material( Shader.Find( "QUALARA/UI2D_3" ) );
			m_Mtrl_3.mainTexture = p_t2d;
		}

		/// <summary>
		/// Only unhooks the texture; the materials and the map stay in place for a later texture
		/// assignment.
		/// </summary>
		public void Cleanup()
		{
			if( null != m_Mtrl_1 ) if( null != m_Mtrl_1.mainTexture ) m_Mtrl_1.mainTexture = null;
			if( null != m_Mtrl_2 ) if( null != m_Mtrl_2.mainTexture ) m_Mtrl_2.mainTexture = null;
			if( null != m_Mtrl_3 ) if( null != m_Mtrl_3.mainTexture ) m_Mtrl_3.mainTexture = null;
		}

		/// <summary>
		/// Fields are nulled after destruction, so a second Destroy only clears the map again.
		/// </summary>
		public void Destroy()
		{
			Map.Clear();

			if( null != m_Mtrl_1 )
			{
				QUALARA.GO_QUALARA.Destroy(m_Mtrl_1);
				m_Mtrl_1 = null;
			}
			if( null != m_Mtrl_2 )
			{
				QUALARA.GO_QUALARA.Destroy(m_Mtrl_2);
				m_Mtrl_2 = null;
			}
			if( null != m_Mtrl_3 )
			{
				QUALARA.GO_QUALARA.Destroy(m_Mtrl_3);
				m_Mtrl_3 = null;
			}
		}
	}

	/// <summary>
	/// The first 17 names (comm, gift, main) sit at the indices given by TexLayer; the array holds
	/// 34 names against 35 default slots.
	/// </summary>
	public static string[] IDary_Main = new string[]{"comm_1","comm_2","comm_3",
	                                                 "comm_4","comm_5","comm_6",
	                                                 "comm_7","comm_8","comm_9",
	                                                 "gift_1","gift_2",
	                                                 "main_1","main_2","main_3",
	                                                 "main_4","main_5","main_6",
	                                                 "achieve_1","achieve_2",
	                                                 "buy_1","buy_2",
	                                                 "mission_1","mission_2",
	                                                 "sign_1",
	                                                 "select_1",
	                                                 "chase_2",
	                                                 "chapter_2",
	                                                 "deposer_2",
	                                                 "quick_2",
	                                                 "stage_2",
	                                                 "setup_1",
	                                                 "about_2",
	                                                 "item_1",
	                                                 "ranking_2"};

	/// <summary>
	/// Here game_1 and game_2 sit at indices 11 and 12, matching TexLayer.Game_1 and Game_2.
	/// </summary>
	public static string[] IDary_Game = new string[]{"comm_1","comm_2","comm_3",
	                                                 "comm_4","comm_5","comm_6",
	                                                 "comm_7","comm_8","comm_9",
	                                                 "gift_1","gift_2",
	                                                 "game_1","game_2"};

	public int Layer
	{
		get { return m_Layer; }
	}

	/// <summary>
	/// Set only by Create from its p_layer argument; Attach leaves it unchanged.
	/// </summary>
	protected int m_Layer;

	/// <summary>
	/// Holds only the slots that Create or Attach register by name, never the padding slots or the
	/// Ex resource.
	/// </summary>
	private Dictionary<string,TexRes> m_Dict_TexRes = new Dictionary<string,TexRes>();
	/// <summary>
	/// Every slot is null until Create or Attach fills it; the getters, Cleanup and Destroy use
	/// slots without null checks.
	/// </summary>
	private TexRes[] m_TRary_Default = new TexRes[Count_DefaultTexLayer];
	private TexRes m_TR_2 = new TexRes();

	/// <summary>
	/// These read the Ex resource's materials, which stay null until m_TR_2.Load has run.
	/// </summary>
	public Material Mtrl_Ex_1
	{
		get { return m_TR_2.m_Mtrl_1; }
	}
	public Material Mtrl_Ex_2
	{
		get { return m_TR_2.m_Mtrl_2; }
	}
	public Material Mtrl_Ex_3
	{
		get { return m_TR_2.m_Mtrl_3; }
	}
	public FUI_Map Dict_Ex_Area
	{
		get { return m_TR_2.Map; }
	}

	/// <summary>
	/// Read by setSharedMtrl_Default: when true, layers 0 and 1 keep the first material set for a
	/// queue.
	/// </summary>
	public bool CombinedTex { get; set; }
	
	public const int Count_DefaultTexLayer = 35;

	/// <summary>
	/// One entry per queue index, so p_queue must be 0 to 3.
	/// </summary>
	private Material[] m_MtrlAA_Shared_Default = new Material[4];
	private Material[] m_MtrlAry_Shared_Ex = new Material[4];

	/// <summary>
	/// Write-only; forwards visibility to every registered page.
	/// </summary>
	public bool Disp
	{
		set
		{
			foreach( KeyValuePair<string,FUI_Page> Kv in m_Dict_Page )
			{
				Kv.Value.Disp = value;
			}
		}
	}
	
	public FUI_Map getMap(int p_layer) { return m_TRary_Default[p_layer].Map; }
	
	public Material getResMtrl_Default_1(int p_layer) { return m_TRary_Default[p_layer].m_Mtrl_1; }
	public Material getResMtrl_Default_2(int p_layer) { return m_TRary_Default[p_layer].m_Mtrl_2; }
	public Material getResMtrl_Default_3(int p_layer) { return m_TRary_Default[p_layer].m_Mtrl_3; }
	
	/// <summary>
	/// The returned material depends only on p_queue.
	/// </summary>
	public Material getSharedMtrl_Default(int p_layer,int p_queue)
	{
		if( CombinedTex )
		{
			if( p_layer < 2 ) p_layer = 0;
		}
		
		return m_MtrlAA_Shared_Default[p_queue];
	}
	public Material getSharedMtrl_Ex(int p_idx) { return m_MtrlAry_Shared_Ex[p_idx]; }

	/// <summary>
	/// Example: with CombinedTex on, setting queue 2 for layer 0 and then for layer 1 keeps the
	/// layer-0 material; layer 2 or higher, or CombinedTex off, always overwrites.
	/// </summary>
	public void setSharedMtrl_Default(int p_layer,int p_queue,Material p_val)
	{
		if( CombinedTex )
		{
			if( p_layer < 2 )
			{
				if( null != m_MtrlAA_Shared_Default[p_queue] ) return;		// ここでは既に設定しているなら上書きしない
			}
		}
		
		m_MtrlAA_Shared_Default[p_queue] = p_val;
	}
	public void setSharedMtrl_Ex(int p_idx,Material p_val) { m_MtrlAry_Shared_Ex[p_idx] = p_val; }

	private Dictionary<string,FUI_Page> m_Dict_Page = new Dictionary<string, FUI_Page>();
	
	public FUI_Page Find(string p_name)
	{
		if( m_Dict_Page.ContainsKey( p_name ) ) return m_Dict_Page[p_name];
		return null;
	}

	/// <summary>
	/// Pages are destroyed before the TexRes materials; shared material slots are only set to null,
	/// and those materials are not passed to Destroy.
	/// </summary>
	public void Destroy()
	{
		foreach( KeyValuePair<string,FUI_Page> Kv in m_Dict_Page )
			Kv.Value.Destroy();
		
		m_Dict_Page.Clear();
		
		// 解放
		{
			int i=0;
			for( ; i!=m_TRary_Default.Length ; ++i )
				m_TRary_Default[i].Destroy();
		}
		m_TR_2.Destroy();
		
		// 解放
		{
			int i=0;
			for( ; i!=m_MtrlAA_Shared_Default.Length ; ++i )
				m_MtrlAA_Shared_Default[i] = null;
		}
		for( int i=1 ; i!=m_MtrlAry_Shared_Ex.Length ; ++i )
			m_MtrlAry_Shared_Ex[i] = null;
	}

	/// <summary>
	/// p_map is set to the slot's map even when the area is missing, so callers get the map either
	/// way.
	/// </summary>
	public FUI_Area findArea_Default(int p_idx,string p_name,out FUI_Map p_map)
	{
		p_map = m_TRary_Default[p_idx].Map;
		if( m_TRary_Default[p_idx].Map.Dict.ContainsKey(p_name) )
			return m_TRary_Default[p_idx].Map.Dict[p_name];
		return null;
	}

	/// <summary>
	/// Returns the first registered map that contains p_name. Dictionary enumeration order is
	/// unspecified, so if two atlases share a name, which one wins is not fixed. Both outputs are
	/// null on a miss.
	/// </summary>
	public FUI_Area findArea(string p_name,out FUI_Map p_map)
	{
		p_map = null;

		foreach( KeyValuePair<string,TexRes> Kv in m_Dict_TexRes )
		{
			TexRes TR = Kv.Value;
			if( null == TR ) continue;
			if( TR.Map.Dict.ContainsKey(p_name) )
			{
				p_map = TR.Map;
				return TR.Map.Dict[p_name];
			}
		}
		
		return null;
	}

	/// <summary>
	/// An unknown id yields a null map; a known id with a missing area yields the map but a null
	/// area.
	/// </summary>
	public FUI_Area findArea(string p_id,string p_name,out FUI_Map p_map)
	{
		p_map = null;

		if( !m_Dict_TexRes.ContainsKey(p_id) ) return null;
		TexRes TR = m_Dict_TexRes[p_id];
		if( null == TR ) return null;

		p_map = TR.Map;

		if( TR.Map.Dict.ContainsKey(p_name) )
			return TR.Map.Dict[p_name];
		
		return null;
	}

	/// <summary>
	/// p_map is set before the null check, so it is never null on return.
	/// </summary>
	public FUI_Area findArea_Ex(string p_name,out FUI_Map p_map)
	{
		p_map = m_TR_2.Map;

		if( null == m_TR_2.Map.Dict ) return null;

		if( m_TR_2.Map.Dict.ContainsKey(p_name) )
			return m_TR_2.Map.Dict[p_name];

		return null;
	}

	/// <summary>
	/// Names come from p_ary_name for each of the first min(p_ary_map.Length, 35) maps, so
	/// p_ary_name must be at least that long and hold distinct names, or Add throws. Example: 13
	/// maps fill and register slots 0 to 12, and slots 13 to 34 get empty, unregistered maps.
	/// </summary>
	public static FUI_Mgr Create(string p_id,System.Text.StringBuilder p_sb,int p_layer,string[] p_ary_name,FUI_Map[] p_ary_map,FUI_Map p_dict2)
	{
		// root gameobject
		string GOname = "UI_" + p_id;
		// Any object already under this name is handed to Destroy before a new one is made.
		QUALARA.GO_QUALARA.Destroy(GOname);
		Transform ThisTrans = QUALARA.GO_QUALARA.New(GOname);
		
		FUI_Mgr v_ret = ThisTrans.gameObject.AddComponent<FUI_Mgr>();
		
		v_ret.m_Layer = p_layer;
		
		// Pages are parsed before the slots below are filled, so on this freshly added component
		// the texture slots are still null during FUI_Page.Create.
		v_ret.Parse(p_sb);

		int LenL = Mathf.Min(p_ary_map.Length,v_ret.m_TRary_Default.Length);
		int i=0;
		for( ; i!=LenL ; ++i )
		{
			if( null == v_ret.m_TRary_Default[i] ) v_ret.m_TRary_Default[i] = new TexRes();
			FUI_Map Map;
			// A null entry still gets a slot, backed by an empty map.
			if( null == p_ary_map[i] )
			{
				Map = new FUI_Map();
			}
			else
			{
				Map = new FUI_Map(p_ary_map[i]);
			}
			v_ret.m_TRary_Default[i].Map = Map;
			v_ret.m_Dict_TexRes.Add(p_ary_name[i],v_ret.m_TRary_Default[i]);
		}
		for( ; i!=v_ret.m_TRary_Default.Length ; ++i )
		{
			FUI_Map Map = new FUI_Map();
			v_ret.m_TRary_Default[i] = new TexRes();
			v_ret.m_TRary_Default[i].Map = Map;
		}

		// ★EX
		if( null != p_dict2 )
		{
			// Without p_dict2, the Ex resource keeps the empty map from its field initializer.
			v_ret.m_TR_2.Map = new FUI_Map(p_dict2);
		}

		return v_ret;
	}
	
	/// <summary>
	/// Only page children of the root build pages; a null page is skipped, and two pages with the
	/// same Name make Add throw.
	/// </summary>
	public void Parse(System.Text.StringBuilder p_sb)
	{
		QUALARA.XmlReader_QUALARA XR = new QUALARA.XmlReader_QUALARA();
		QUALARA.iXmlNode_QUALARA[] ChildAry;
		string[] NameAry = P_Load( XR.Parse(p_sb) , out ChildAry );
		
		// 解析
		for( int i=0; i<ChildAry.Length ; ++i )
		{
			QUALARA.iXmlNode_QUALARA XN = ChildAry[i];
			switch( NameAry[i] )
			{
			case "page":
				{
					FUI_Page Page = FUI_Page.Create( XN , this );
					if( null != Page )
					{
						m_Dict_Page.Add(Page.Name,Page);
					}
				}
				break;
			default:
				{
					Debug.LogWarning("Unknown XmlNode: " + NameAry[i]);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns the child names and fills p_ary with the child nodes at the same indices, so Parse
	/// can switch on a name and use the matching node.
	/// </summary>
	private string[] P_Load(QUALARA.iXmlNode_QUALARA p_xn,out QUALARA.iXmlNode_QUALARA[] p_ary)
	{
		QUALARA.iXmlNode_QUALARA Childs = p_xn.children();
		int Len = Childs.length();
		
		QUALARA.iXmlNode_QUALARA xn;
		
		string[] NameA = new string[Len];
		p_ary = new QUALARA.iXmlNode_QUALARA[Len];
		for( int i=0 ; i<Len ; ++i )
		{
			xn = Childs.eq(i);
			p_ary[i] = xn;
			NameA[i] = xn.name();
		}
		
		return NameA;
	}

	/// <summary>
	/// Returns null when no root object named "UI_" plus the id exists.
	/// </summary>
	public static FUI_Mgr Attach(string p_id,string[] p_ary,int p_tw,int p_th)
	{
		string GOname = "UI_" + p_id;
		Transform ThisTrans = QUALARA.GO_QUALARA.Find(GOname);
		if( null == ThisTrans ) return null;
		
		FUI_Mgr v_ret = ThisTrans.GetComponent<FUI_Mgr>();
		v_ret.Attach( p_ary , p_tw , p_th );
		return v_ret;
	}

	/// <summary>
	/// Returns at once if pages are already registered, so only the first Attach binds. The p_ary
	/// names become slots 0 to n-1, with maps from loadTS, and more than 35 names overruns the
	/// table. A null p_ary leaves every slot with an empty map.
	/// </summary>
	public void Attach(string[] p_ary,int p_tw,int p_th)
	{
		if( m_Dict_Page.Count > 0 ) return;

		m_Dict_TexRes.Clear();

		int i=0;
		for( ; null!=p_ary && i!=p_ary.Length ; ++i )
		{
			m_TRary_Default[i] = new TexRes();
			m_TRary_Default[i].Map = loadTS( p_ary[i] , p_tw , p_th );
			m_Dict_TexRes.Add( p_ary[i] , m_TRary_Default[i] );
		}
		for( ; i!=m_TRary_Default.Length ; ++i )
		{
			m_TRary_Default[i] = new TexRes();
			m_TRary_Default[i].Map = new FUI_Map();
		}

		// Children without an FUI_Page are skipped, and exceptions from GetComponent are
		// swallowed. Pages are keyed by the child object's name, so duplicate child names throw.
		foreach( Transform i_obj in transform )
		{
			FUI_Page Page = null;
			try
			{
				Page = i_obj.GetComponent<FUI_Page>();
			}
			catch(System.Exception)
			{
			}
			if( null == Page ) continue;
			
			Page.Attach( this );
			
			// member に追加
			m_Dict_Page.Add(i_obj.name,Page);
		}
	}

	public void makeSub(string p_name)
	{
		string v_name = string.Empty;
		foreach( KeyValuePair<string,FUI_Page> Kv in m_Dict_Page )
			Kv.Value.makeSub(v_name);
	}

	public void CreateQuad()
	{
		foreach( KeyValuePair<string,FUI_Page> Kv in m_Dict_Page )
			Kv.Value.CreateQuad();
	}

	/// <summary>
	/// Clearing mainTexture first drops the materials' references, so UnloadUnusedAssets can
	/// release textures nothing else holds; the forced GC then collects managed leftovers.
	/// </summary>
	public void Cleanup()
	{
		// 解放
		for( int i=0 ; i<m_TRary_Default.Length ; ++i )
			m_TRary_Default[i].Cleanup();
		
		m_TR_2.Cleanup();
		
		foreach( KeyValuePair<string,FUI_Page> Kv in m_Dict_Page )
			Kv.Value.Cleanup();
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public void Load_Texture(int p_idx , string p_name)
	{
		Texture2D T2D = null;
		m_TRary_Default[p_idx].Load(T2D);
	}
	
	public void Load_Texture2(string p_name)
	{
		Texture2D T2D = null;
		m_TR_2.Load(T2D);
	}

	/// <summary>
	/// Pages adapt against a 1920x1080 reference, and the result is the screen's scale per axis
	/// plus their mean. Example: 2560x1080 gives x 1.333, y 1.0 and z 1.167.
	/// </summary>
	public Vector3 Adapt()
	{
		foreach( KeyValuePair<string,FUI_Page> Kv in m_Dict_Page )
			Kv.Value.Adapt(1920,1080);

		// トリプル
		float v_x = Screen.width / 1920.0f;
		float v_y = Screen.height / 1080.0f;
		return new Vector3( v_x , v_y , (v_x+v_y)*0.5f );
	}

	/// <summary>
	/// Builds an atlas map from a text asset under fenratra/ui/ts/; if loading fails, the empty map
	/// is returned.
	/// </summary>
	public static FUI_Map loadTS(string p_id,int p_tex_w,int p_tex_h)
	{
		FUI_Map v_ret = new FUI_Map();
		
		string v_path;
		
		System.Text.StringBuilder TextureStatement = new System.Text.StringBuilder();
		
		v_path = "fenratra/ui/ts/"+p_id;
		if( !QUALARA.String_QUALARA.Load_FromResources( v_path , TextureStatement ) ) return v_ret;

		UI.Xml_UI.Parse(	TextureStatement ,
							null ,
							delegate( string p_val , int p_w , int p_h , int p_tw , int p_th , int p_x , int p_y )
							{
								// The texture size comes from the caller's p_tex_w and p_tex_h,
								// not from the parsed p_tw and p_th.
								v_ret.Path = p_val;
		
								v_ret.TexW = p_tex_w;
								v_ret.TexH = p_tex_h;
								v_ret.TexX = p_x;
								v_ret.TexY = p_y;
		
								v_ret.ImgW = p_w;
								v_ret.ImgH = p_h;
							} ,
							delegate( string p_name , string p_file , Rect p_r_content , Rect p_r_margin )
							{
								FUI_Area Area = new FUI_Area();
								Area.Name = p_name;
								// Only the content rectangle becomes the UV; the margin rectangle
								// is not stored.
								Area.UV = (QUALARA.Rect_QUALARA)p_r_content;
								
								// Duplicate area names are logged, and the first definition is
								// kept.
								if( v_ret.Dict.ContainsKey(p_name) )
								{
									FUI_Area Other = v_ret.Dict[p_name];
									Debug.LogError(p_name+" already exist"
										+" old: "+Other.UV.ToString_XYWH()
										+", new: "+Area.UV.ToString_XYWH());
								}
								else
								{
									v_ret.Dict.Add(p_name,Area);
								}
							} );

		return v_ret;
	}
}
}
