/*
 * Builds a race stage in three ways: from the story tables, from the free-mode tables, or from an
 * XML config file. Each way gathers the ids for the route, start points, cars, NPCs, bonuses and
 * curves into a LoadSeq. P_Load then rebuilds the /Stage hierarchy, loads each part in a fixed
 * order, marks the game ready, starts sound and begins the fade-in. The selected chapter and stage
 * are static and are combined as chapter*10+stage to key the story tables. Awake records the
 * instance.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using QUALARA;
using Sys;
using System.Globalization;

namespace FENRATRA
{
	public class Stage_FENRATRA : MonoBase
	{
		/// <summary>
		/// Ids gathered before loading. An empty id is only logged by P_Load; the matching loader
		/// is still called with it.
		/// </summary>
		public class LoadSeq
		{
            /// <summary>
            /// Only Load_Story and Load_Free fill this array. The XML path leaves it null and
            /// passes it to Car_FENRATRA.loadConfig unchanged.
            /// </summary>
            public Value_FENRATRA.AiCarData[] Ary_ACD;
            public string Bonus = string.Empty;
            public string CSP = string.Empty;
            public string Route = string.Empty;
            public string Curve = string.Empty;
            public string NPC = string.Empty;
		}

        /// <summary>
        /// Serializable so Unity can serialize it through the public Info field.
        /// </summary>
        [Serializable]
        public class StageInfo
        {
            public int Index;
            public string State = "未加载";
        }

        public StageInfo Info;

        /// <summary>
        /// Arena id, such as "are007". Load_Story and Load_Free set it from the arena number, and
        /// LoadConfig_Arena sets it from XML. LoadData_Arena loads nothing while it is empty.
        /// </summary>
        string m_Arena;

        /// <summary>
        /// Reset sets these to 10 and 25. P_Load_Camera can overwrite them, and P_Init_Camera
        /// copies them to the game camera.
        /// </summary>
        float m_CameraDistance;
        float m_CameraAngleX;

        /// <summary>
        /// Loaded and applied to CamMgr_FENRATRA.Game near the end of each P_Load.
        /// </summary>
        CamCfg_FENRATRA m_CamCfg_Default;

        /// <summary>
        /// Set from the story or free data. The same number also forms the NPC id "npc_" +
        /// Obstacle.
        /// </summary>
        public int Obstacle { get; set; }

		/// <summary>
		/// The setter logs each change.
		/// </summary>
		public static int SelectedChapter 
        { 
            get { return m_SelectedChapter; }
            set
            {
                m_SelectedChapter = value;
                Debug_FENRATRA.Log("Selected chapter: " + m_SelectedChapter);
            }
        }
        static int m_SelectedChapter;

		public static int SelectedStage 
        { 
            get { return m_SelectedStage; }
            set
            {
                m_SelectedStage = value;
                Debug_FENRATRA.Log("Selected stage: " + m_SelectedStage);
            }
        }
        static int m_SelectedStage;
	
		static Stage_FENRATRA m_Instance;

		/// <summary>
		/// Stores the most recently awakened stage, so Instance is null until some Awake has run.
		/// </summary>
		void Awake()
		{
			m_Instance = this;
		}

		public static Stage_FENRATRA Instance
		{
			get { return m_Instance; }
		}

        public static bool UseHierarchy { get { return false; } }

        static Dictionary<string, int> ll;
        static Dictionary<string, int> lm;
        static Dictionary<string, int> ln;

        /// <summary>
        /// Example: (TimeAttack, "s01", true) gives "FENRATRA/Config/TimeAttack/s01.txt". The
        /// Load_* callers pass false and get no extension.
        /// </summary>
        public static string makePath(Game_FENRATRA.PlayMode p_mode, string p_id, bool p_ext)
        {
            string path = "FENRATRA/Config/" + p_mode.ToString() + "/" + p_id;
            if (p_ext)
                path += ".txt";

            return path;
        }

        /// <summary>
        /// Copies the free-mode AI car data for the current game mode and the arena chosen in
        /// UIEV_Quick. fad.Count sets the size, so Ary_Data must hold at least Count entries.
        /// </summary>
        public static Value_FENRATRA.AiCarData[] makeACD_Free()
        {
            Value_FENRATRA.AiCarData[] NewAry;
            Value_FreeAI_FENRATRA.FreeAiData fad = Value_FENRATRA.FreeAI.getData((int)(Game_FENRATRA.GameMode), UIEV_Quick.getArena());
            NewAry = new Value_FENRATRA.AiCarData[fad.Count];

            for (int i = 0; i < fad.Count; i++)
                NewAry[i] = fad.Ary_Data[i]; 

            return NewAry;
        }

        public static Value_FENRATRA.AiCarData[] makeACD_Story()
        {
            // Chapter 2, stage 3 gives key 23. Stages are assumed to stay below 10; chapter 1,
            // stage 13 would give the same key.
            int index = SelectedChapter * 10 + SelectedStage;
            Value_FENRATRA.AiCarData[] NewAry;
            Value_StoryAI_FENRATRA.StoryAiData sad = Value_FENRATRA.StoryAI.Dict_Data[index];
            NewAry = new Value_FENRATRA.AiCarData[sad.Count];

            for (int i = 0; i < sad.Count; i++)
                NewAry[i] = sad.Ary_Data[i];
            
            return NewAry;
        }

        /// <summary>
        /// Uses the same chapter*10+stage key as makeACD_Story. isValidStage tests that key with
        /// ContainsKey before it is used here.
        /// </summary>
        public bool Load_Story()
        {
            LoadSeq p_seq = new LoadSeq();
            int index = SelectedChapter * 10 + SelectedStage;
            Value_Story_FENRATRA.StoryData sd = Value_FENRATRA.Story.Dict_Data[index];
            // Arena 7 gives "are007". The arena id also serves as the route id.
            m_Arena = "are" + sd.Arena.ToString("D3");
            p_seq.Route = "are" + sd.Arena.ToString("D3");          
            p_seq.Bonus = sd.Bonus;
            p_seq.CSP = sd.StartPoint;
            p_seq.NPC = "npc_" + sd.Obstacle;
            p_seq.Ary_ACD = makeACD_Story();

            Obstacle = sd.Obstacle;

            return P_Load(p_seq);
        }

        public bool Load_Free()
        {
            LoadSeq p_seq = new LoadSeq();

            // The free tables are keyed by the game mode as an int plus the arena chosen in
            // UIEV_Quick. The same lookup is repeated inside makeACD_Free.
            Value_Free_FENRATRA.FreeData fd = Value_FENRATRA.Free.getData((int)(Game_FENRATRA.GameMode), UIEV_Quick.getArena());
            Value_FreeAI_FENRATRA.FreeAiData fad = Value_FENRATRA.FreeAI.getData((int)(Game_FENRATRA.GameMode), UIEV_Quick.getArena());
            m_Arena = "are" + fd.Arena.ToString("D3");
            p_seq.Route = "are" + fd.Arena.ToString("D3");     
            p_seq.Bonus = fd.Bonus;
            p_seq.CSP = fd.StartPoint;
            p_seq.NPC = "npc_" + fd.Obstacle;
            p_seq.Ary_ACD = makeACD_Free();
            Obstacle = fd.Obstacle;

            return P_Load(p_seq);
        }

        public bool Load_TimeAttack(string p_id)
        {
            // Example: Load_TimeAttack("t1") reads "FENRATRA/Config/TimeAttack/t1".
            string path = makePath(Game_FENRATRA.PlayMode.TimeAttack, p_id, false);
            return Load(path);
        }

        public bool Load_SpeedRace(string p_id)
        {
            string path = makePath(Game_FENRATRA.PlayMode.SpeedRace, p_id, false);
            return Load(path);
        }

        public bool Load_Knockout(string p_id)
        {
            string path = makePath(Game_FENRATRA.PlayMode.Knockout, p_id, false);
            return Load(path);
        }

		public bool Load( string p_path )
		{
			StringBuilder sb = String_QUALARA.Load_FromResources( p_path );
			return Load( sb );
		}

		/// <summary>
		/// Returns false without touching the stage if parsing yields no root. Otherwise
		/// P_loadConfig fills seq from each child element. Obstacle is not changed on this path.
		/// </summary>
		public bool Load( StringBuilder p_sb )
		{
			LoadSeq seq = new LoadSeq();

			iXmlNode_QUALARA rt = new XmlReader_QUALARA().Parse( p_sb );

			if( rt == null )
				return false;

			rt.traversalChildren( P_loadConfig, seq );

			return P_Load( seq );
		}
        
		/// <summary>
		/// Reset must run first, because later steps look up the objects it creates, such as
		/// /Curves/Enter and /Stage/Arena. Missing ids are only logged, and the method ends by
		/// returning true.
		/// </summary>
		bool P_Load(LoadSeq p_seq)
        {
			Reset();

            #region route
			if( p_seq.Route == null || p_seq.Route.Length == 0 )
				Debug_FENRATRA.LogError( "route id not found." );

            RouteData_FENRATRA.Load_Ref(p_seq.Route);

            // The curve length comes from the vertex count of the route spline just loaded, so
            // Load_Ref must come before it. The enter and exit curves are set with an empty id and
            // zeros before sampling and building the 3D line.
            Curve_FENRATRA.Default.Length = Route_FENRATRA.Default.RouteData.Spline.Ary_Vertex.Length;
            RouteData_FENRATRA.setCurve_Enter(Route_FENRATRA.Default.RouteData.Spline.Curve, string.Empty, 0, 0);
            RouteData_FENRATRA.setCurve_Exit(Route_FENRATRA.Default.RouteData.Spline.Curve, string.Empty, 0, 0);
            Route_FENRATRA.Default.RouteData.Sampling();
            Route_FENRATRA.Default.Apply_Line3D();
            #endregion

			#region car start position
			if( p_seq.CSP == null || p_seq.CSP.Length == 0 )
				Debug_FENRATRA.LogError( "csp id not found." );

		    // Start positions load after the route and before the cars.
		    P_Load_CSPRef( p_seq.CSP );
 
			#endregion

			#region cars
            Car_FENRATRA.loadConfig(p_seq.Ary_ACD);

            if( p_seq.NPC == null || p_seq.NPC.Length == 0 )
                Debug_FENRATRA.LogError( "npc id not found." );

            NpcMgr_FENRATRA.loadConfig( p_seq.NPC );

			#endregion

			#region bonus
			// A missing bonus or curve id is only a warning, while a missing route, csp or npc id
			// is logged as an error.
			if( p_seq.Bonus == null || p_seq.Bonus.Length == 0 )
				Debug_FENRATRA.LogWarning( "bonus id not found." );

			P_Load_Bonus( p_seq.Bonus );
			#endregion

			#region curve
			if( p_seq.Curve == null || p_seq.Curve.Length == 0 )
				Debug_FENRATRA.LogWarning( "curve id not found." );

			P_Load_Curve( p_seq.Curve );
			#endregion


			// The arena and car data load after the route, start points, cars, NPCs, bonuses and
			// curves are set up.
			P_Load_Scene();

            #region camera -> move
            if( null != Camera_Game_FENRATRA.Instance )
                Camera_Game_FENRATRA.Instance.UpdateCamera();
            #endregion

            m_CamCfg_Default = CamCfg_FENRATRA.Load_Defaut();
            m_CamCfg_Default.Apply(CamMgr_FENRATRA.Game);

            // The game is set to Ready and the step to fade-in before sound starts. Init runs
            // before any SE or BGM plays.
            Game_FENRATRA.State	= GameState_FENRATRA.Ready;
			Game_FENRATRA.Step	= Game_FENRATRA.GameStep.Game_FadeIn;

            SoundMgr_FENRATRA.Init();

            SoundMgr_FENRATRA.playSE("standBy", true);

            // A tutorial always plays "uImenu". Otherwise Story plays "game_Normal", and Free
            // plays "Shootgame" in Shoot mode and "Freegame" in every other mode. Other play types
            // start no BGM.
            if (Tutorial_FENRATRA.isTutorial) SoundMgr_FENRATRA.playBGM("uImenu");
            else
            {
                switch (Game_FENRATRA.GameType)
                {
                    case Game_FENRATRA.PlayType.Story:
                        SoundMgr_FENRATRA.playBGM("game_Normal");
                        break;

                    case Game_FENRATRA.PlayType.Free:
                        if (Game_FENRATRA.GameMode != Game_FENRATRA.PlayMode.Shoot)
                            SoundMgr_FENRATRA.playBGM("Freegame");
                        else
                            SoundMgr_FENRATRA.playBGM("Shootgame");
                        break;
                }
            }

            // The fade-in starts last, after everything above is loaded.
            UIEV_FX.Fade_Begin();

			return true;
		}

		/// <summary>
		/// Destroys the children of /Stage and recreates the empty holders under it, attaching
		/// CarMgr, CspMgr and WayMgr. Curves is created with a null parent, so it sits at the scene
		/// root as /Curves, which is the path P_Load_Curve searches.
		/// </summary>
		public void Reset()
        {
            Transform tf = GO_QUALARA.destroyChildren("/Stage");

            GO_QUALARA.New("Arena", tf);
            GO_QUALARA.New("Cars", tf).gameObject.AddComponent<CarMgr_FENRATRA>();
            GO_QUALARA.New("CarStartPosition", tf).gameObject.AddComponent<CspMgr_FENRATRA>();
            GO_QUALARA.New("CarMoveTarget", tf);
            
            Transform tf2 = GO_QUALARA.New("Curves", null);
            GO_QUALARA.New("Enter", tf2);
            GO_QUALARA.New("Exit", tf2);
            GO_QUALARA.New("Peak", tf2);

            tf2 = GO_QUALARA.New("Routes", tf);
            tf2.gameObject.AddComponent<WayMgr_FENRATRA>();

            GO_QUALARA.New("Route_CenterRing", tf2);

            Car_FENRATRA.Reset();

            // Default camera values, used unless P_Load_Camera overwrites them.
            m_CameraDistance = 10.0f;
            m_CameraAngleX = 25.0f;
        }

		/// <summary>
		/// Traversal callback in which p_ud is the LoadSeq. "arena" writes m_Arena directly rather
		/// than seq. "car" and any unknown name are ignored, and every call returns true.
		/// </summary>
		bool P_loadConfig( iXmlNode_QUALARA p_xn, string p_name, object p_ud )
		{
			LoadSeq seq = (LoadSeq)p_ud;
			
			switch( p_name )
			{
				case "arena":
					LoadConfig_Arena( p_xn );
					break;

				case "car":
					break;

				case "csp":
					seq.CSP = p_xn.text();
					break;

				case "route":
					seq.Route = p_xn.text();
                    break;

                case "bonus":
					seq.Bonus = p_xn.text();
					break;

				case "curve":
					seq.Curve = p_xn.text();
                    break;

				case "npc":
					seq.NPC = p_xn.text();
					break;
			}

			return true;
		}

		#region load - curve
		/// <summary>
		/// Returns quietly when the file under Common/Curve fails to load, leaving CurveMgr as it
		/// was. Otherwise it builds curve_enter and curve_exit children under /Curves/Enter and
		/// /Curves/Exit, skips other names, and hands both arrays over in document order.
		/// </summary>
		void P_Load_Curve( string p_id )
		{
            List<Curve_Enter_FENRATRA> l_enter = new List<Curve_Enter_FENRATRA>();
            List<Curve_Exit_FENRATRA> l_exit = new List<Curve_Exit_FENRATRA>();

			StringBuilder sb = new StringBuilder();
			XmlReader_QUALARA rdr = new XmlReader_QUALARA();

			if( false == QUALARA.String_QUALARA.Load_FromResources( "FENRATRA/Config/Common/Curve/" + p_id, sb ) )
				return;

			Transform tf_enter = GO_QUALARA.Find( "/Curves/Enter" );
			Transform tf_exit = GO_QUALARA.Find( "/Curves/Exit" );

			iXmlNode_QUALARA xn_root = rdr.Parse( sb );
            xn_root = xn_root.children();
            int num_child = xn_root.length();

            for (int i = 0; i < num_child; i++)
            {
                iXmlNode_QUALARA xn_child = xn_root.eq(i);
                string node_name = xn_child.name();

                switch (node_name)
                {
                    case "curve_enter":
                        Curve_Enter_FENRATRA ce = P_Load_Curve_Enter(xn_child, tf_enter);
                        l_enter.Add(ce);
                        break;

                    case "curve_exit":
                        Curve_Exit_FENRATRA cx = P_Load_Curve_Exit(xn_child, tf_exit);
                        l_exit.Add(cx);
                        break;
                }
            }

            CurveMgr_FENRATRA.setEnter(l_enter.ToArray());
            CurveMgr_FENRATRA.setExit(l_exit.ToArray());
		}

		Curve_Enter_FENRATRA P_Load_Curve_Enter( iXmlNode_QUALARA p_xn, Transform p_tf )
		{
			float val;
			string name = p_xn.attr( "name" );
			string text;

			Transform tf = GO_QUALARA.New( name, p_tf );
			iXmlNode_QUALARA xn_cali;
			Curve_Enter_FENRATRA ce = tf.gameObject.AddComponent<Curve_Enter_FENRATRA>();

			xn_cali = p_xn.children( "offset" );
			text = xn_cali.text();
			// Parses with the invariant culture, so "1.5" reads the same in any locale. A missing
			// or bad value makes TryParse set val to 0.
			float.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out val );
			ce.Vertical = val;

            xn_cali = p_xn.children("speed");
            text = xn_cali.text();
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            ce.Speed = val;

            ce.Apply();
			return ce;
		}

		/// <summary>
		/// Exit curves read only the offset; unlike enter curves, they have no speed.
		/// </summary>
		Curve_Exit_FENRATRA P_Load_Curve_Exit( iXmlNode_QUALARA p_xn, Transform p_tf )
		{
			float val;
			string name = p_xn.attr( "name" );
			string text;

			Transform tf = GO_QUALARA.New( name, p_tf );
			iXmlNode_QUALARA xn_cali;
			Curve_Exit_FENRATRA cx = tf.gameObject.AddComponent<Curve_Exit_FENRATRA>();

			xn_cali = p_xn.children( "offset" );
			text = xn_cali.text();
			float.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out val );
			cx.Vertical = val;

			cx.Apply();
			return cx;
		}
		#endregion load - curve

		#region load - bonus
		/// <summary>
		/// The folder depends on the mode: Raiders reads Bonus/Raiders/&lt;id&gt;, Rank reads
		/// Bonus/Rank/&lt;id&gt;, and every other mode reads Bonus/&lt;id&gt;. A null result means
		/// no bonuses are loaded.
		/// </summary>
		void P_Load_Bonus( string p_id )
		{
			iXmlNode_QUALARA rt;
            StringBuilder sb;

            if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Raiders)
                sb = String_QUALARA.Load_FromResources("FENRATRA/Config/Common/Bonus/Raiders/" + p_id);
            else if (Game_FENRATRA.GameMode == Game_FENRATRA.PlayMode.Rank)
                sb = String_QUALARA.Load_FromResources("FENRATRA/Config/Common/Bonus/Rank/" + p_id);
            else
                sb = String_QUALARA.Load_FromResources("FENRATRA/Config/Common/Bonus/" + p_id);

			if( sb == null )
				return;

			rt = new XmlReader_QUALARA().Parse( sb );

			rt.traversalChildren( P_loadBonus, null );
		}

        /// <summary>
        /// Sends bottle, coin and random elements to their loaders, ignores other names, and always
        /// returns true.
        /// </summary>
        public bool P_loadBonus(iXmlNode_QUALARA p_xn, string p_name, object p_ud)
        {
            switch (p_name)
            {
                case "bottle":
                    Bonus_Bottle_FENRATRA.Load(p_xn);
                    break;

                case "coin":
                    Bonus_CoinMgr_FENRATRA.Load(p_xn);
                    break;

                case "random":
                    Bonus_Random_FENRATRA.Load(p_xn);
                    break;
            }

            return true;
        }
		#endregion

		#region load - csp
		/// <summary>
		/// The result of Load_FromResources is not checked here. The root's children go to
		/// CarStartPosition_FENRATRA.Load, which fills Car_FENRATRA.Dict_CSP.
		/// </summary>
		void P_Load_CSPRef( string p_id )
		{
			StringBuilder sb = new StringBuilder();
			XmlReader_QUALARA rdr = new XmlReader_QUALARA();

			QUALARA.String_QUALARA.Load_FromResources( "FENRATRA/Config/Common/StartPoint/" + p_id, sb );
			iXmlNode_QUALARA rt = rdr.Parse( sb );
			rt = rt.children();

			CarStartPosition_FENRATRA.Load( rt, Car_FENRATRA.Dict_CSP );
		}
		#endregion load - csp
 
		#region load - scene
		/// <summary>
		/// The arena loads before the car data.
		/// </summary>
		void P_Load_Scene()
		{
			Log_FENRATRA.Log( "begin load scene..." );
			LoadData_Arena();
            Car_FENRATRA.loadData(this); 
        }

		/// <summary>
		/// Arena_FENRATRA.Cam is static and keeps its value between loads. The fixed CarCameraRig
		/// path is searched only when there is no Camera_Game instance and Cam is still null.
		/// </summary>
		public void LoadData_Arena()
		{
			Transform tf = GO_QUALARA.Find( "/Stage/Arena" );
			Log_FENRATRA.Log( "search GON (/Stage/Arena): " + ( null == tf ? "null" : tf.name ) );

			if( m_Arena == null || m_Arena.Length <= 0 )
				return;

			if( null != Camera_Game_FENRATRA.Instance )
				Arena_FENRATRA.Cam = Camera_Game_FENRATRA.Instance.camera;

			if( null == Arena_FENRATRA.Cam )
			{
				Transform cam_tf = GO_QUALARA.Find( "/Cameras/CarCameraRig/Pivot/Camera_Main" );
				if( null != cam_tf )
					Arena_FENRATRA.Cam = cam_tf.GetComponent<Camera>();
			}
			
            tf = Arena_FENRATRA.Load( m_Arena );
		}

		/// <summary>
		/// Takes the element text as the arena id. It is only used later, by LoadData_Arena.
		/// </summary>
		public void LoadConfig_Arena( iXmlNode_QUALARA p_xn )
		{
			iXmlNode_QUALARA rt = p_xn;
			m_Arena = rt.text();
			Log_FENRATRA.Log( "Arena: " + m_Arena );
		}

		/// <summary>
		/// Reads distance and angle_x from each child, so the last child's values win. A missing
		/// value becomes 0.
		/// </summary>
		void P_Load_Camera( iXmlNode_QUALARA p_xn )
		{
			int i_num;
			float val;
			string text;

			iXmlNode_QUALARA rt = p_xn.children();
			i_num = rt.length();
			for( int i_child = 0;  i_child < i_num;  ++i_child )
			{
				iXmlNode_QUALARA cur = rt.eq( i_child );
				iXmlNode_QUALARA xn;

				xn = cur.children( "distance" );
				text = xn.text();
				float.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out val );
				m_CameraDistance = val;

				xn = cur.children( "angle_x" );
				text = xn.text();
				float.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out val );
				m_CameraAngleX = val;

				Log_FENRATRA.Log( "load camera distance: " + m_CameraDistance + ", angle-x: " + m_CameraAngleX );
			}
		}

		/// <summary>
		/// Reparents the main camera under p_tf, copies the stored distance and angle into the
		/// static Camera_Game fields, and sets the car to follow. The main camera must carry a
		/// Camera_Game_FENRATRA component.
		/// </summary>
		void P_Init_Camera( Transform p_tf, CarMove_FENRATRA p_move )
		{
			if( Cam != null && null != Cam.Main )
			{
                Transform tf = Cam.Main.transform;
				tf.parent = p_tf;
				
				Camera_Game_FENRATRA g_cam = tf.GetComponent<Camera_Game_FENRATRA>();
				Camera_Game_FENRATRA.Distance = m_CameraDistance;//use stage data
				Camera_Game_FENRATRA.Angle_X = m_CameraAngleX;

				g_cam.CarMove = p_move;
				Log_FENRATRA.Log( "Camera distance: " + m_CameraDistance + ", Anglex: " + m_CameraAngleX + ", CarMove: " + ( null == p_move ? "null" : p_move.name ) );
			}
			else
				Log_FENRATRA.Log( "Camera not found." );
		}

		#endregion load - scene

		#region interpolation
		public static void InterpolateRoute( Stage_FENRATRA p_stage, int p_cnt, List<Route_FENRATRA> p_list )
		{
		}
		#endregion interpolation

		/// <summary>
		/// 7 gives "Route_007". D3 is only a minimum width, so 1234 gives "Route_1234".
		/// </summary>
		public static string MakeName_Route( int p_serial )
		{
			string Name = "Route_" + p_serial.ToString( "D3" );
			return Name;
		}

		/// <summary>
		/// ("P", 12) gives "P0012".
		/// </summary>
		public static string MakeName_RoutePoint( string p_prefix, int p_serial )
		{
			string Name = p_prefix + p_serial.ToString( "D4" );
			return Name;
		}

        /// <summary>
        /// Example: chapter 3 is valid only if story key 30, its stage 0, exists.
        /// </summary>
        public static bool isValidChapter(int p_val)
        {
            int num = p_val * 10;

            if (Value_FENRATRA.Story.Dict_Data.ContainsKey(num))
                return true;
            return false;
        }

        /// <summary>
        /// Builds the key from the current SelectedChapter, so the chapter must be selected first.
        /// </summary>
        public static bool isValidStage(int p_val)
        {
            int num = SelectedChapter * 10 + p_val;
            if (Value_FENRATRA.Story.Dict_Data.ContainsKey(num))
                    return true;
            return false;
        }
	}
}
