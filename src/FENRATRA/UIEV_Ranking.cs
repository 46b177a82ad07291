/*
 * Runs the ranking screen. Init creates five empty arena record slots, greys every arena button
 * except the first, fills the score fields with placeholders and sends one HTTP query. Framemove
 * then polls that query each frame. When it succeeds, the XML reply is parsed into the slots and
 * the records of the selected arena are shown. The selection is the button position in m_Selected,
 * which is turned into an arena number through mapIndex. All state is static and is created in
 * Init, so Init must run before Framemove or any click handler, and P_Cleanup runs on every exit
 * path.
 */
namespace FENRATRA {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using QUALARA;


	public class UIEV_Ranking {

		// Property ------------------------
	
		static RD_Arena[] m_Ary_RD = null;
		
		
		/// <summary>
		/// Button position, 0 to 4, of the chosen arena. Init does not reset it, so a later visit
		/// reopens on the arena chosen before.
		/// </summary>
		static int m_Selected = 0;
		
		public static int mCurrentSeleted {
			get { return m_Selected; }
		}
		
		/// <summary>
		/// Maps button position to arena number. For example, button 2 loads arena image "04" and
		/// reads m_Ary_RD[3].
		/// </summary>
		static int[] mapIndex =  { 1, 2, 4, 5, 3 };
		
		
		// Property: Texture
		static Texture2D m_T2D_Photo;
		
		// Property: Shader
		static Shader m_Shad_Gray = null;
		/// <summary>
		/// Taken once from the first button's material and kept across later Init calls as the
		/// shader for the selected button.
		/// </summary>
		static Shader m_Shad_Normal = null;
		
		// Property: Http
		static Http_FENRATRA m_Http;
		public static Http_FENRATRA Http { get {return m_Http;}}
		
		
		
		/// <summary>
		/// Set when a type-2 record with rank 10000 or more arrives, from any arena. Only Init
		/// clears it. It decides whether the 10000th-place row is shown.
		/// </summary>
		static bool isSelfRank;

		// Funciton ------------------------
	
		public static void Init()
		{
			UI3D.Ranking.Show ();
			
			isSelfRank = false;
			

			GRT_UI_FENRATRA.Overlay ("select_1", "ranking_2", false);
			
			
			
			// Recreated on each Init so records from an earlier visit are not shown. P_applyRecord
			// reads these objects through User, AdmLine and the first three Ary_Top entries, even
			// before a reply arrives.
			m_Ary_RD = new RD_Arena[5];
			for(int a=0; a<m_Ary_RD.Length; a++) {
				m_Ary_RD[a] = new RD_Arena();
			}
			
			
			
			
			UIEV_FX.ShowMask ();
			
			m_Http = new Http_FENRATRA(false, "RankHttp_Main");
			
			P_Request();
			ReLoadChara();
			
			UI3D.Ranking.Btn.Next.E_Check = E_Check_Next;
			UI3D.Ranking.Btn.Next.E_Click = E_Click_Next;
			
			for(int a=0; a<UI3D.Ranking.Btn.Ary_Arena.Length; a++) {
				UI3D.Ranking.Btn.Ary_Arena[a].E_Check = E_Check_Arena;
				UI3D.Ranking.Btn.Ary_Arena[a].E_Click = E_Click_Arena;
				
				// Arena numbers are padded to two digits for the resource path, so position 4 maps
				// to arena 3 and loads ".../arena/03".
				UI3D.Ranking.Btn.Ary_Arena[a].Fui.getMtrl().mainTexture = 
					(Texture)T2D_QUALARA.Load_fromResources_inPkg("FENRATRA/UI/image2/arena/"+mapIndex[a].ToString("D2"));
			}	
						
			for(int a=0; a<UI3D.Ranking.Fnt.Ary_ArenaName.Length; a++) {
				string getName="stage_font_arena-name_"+mapIndex[a].ToString("D2");
				UI3D.Ranking.Fnt.Ary_ArenaName[a].changeUV(null,getName);
				
				
				
			}	
			
			for(int a=0; a<UI3D.Ranking.Img.Ary_Photo_S.Length; a++) {
				UI3D.Ranking.Img.Ary_Photo_S[a].Hide();
			}	
			
			UI3D.Ranking.Img.Photo_S.changeUV(null, "ranking_mark_"+Chara_FENRATRA.getName_Design(Player_FENRATRA.me.Data.Selected));
			UI3D.Ranking.Img.Photo_L.Hide();
			
			
			m_Shad_Gray = Shader.Find("QUALARA/UI2D_Gray");
	        // Read before the loop below greys buttons 1 to 4. Button 0 still holds its own shader
	        // at this point, so this order is what makes the captured shader the normal one.
	        if(m_Shad_Normal == null) {
		        m_Shad_Normal = UI3D.Ranking.Btn.Ary_Arena[0].Fui.Mtrl.shader;
	        }

			for(int a=1; a<UI3D.Ranking.Btn.Ary_Arena.Length; a++) {
		        UI3D.Ranking.Btn.Ary_Arena[a].Fui.Mtrl.shader = m_Shad_Gray;
	        }
			
			// Update_Arena below reapplies the shaders for m_Selected. If the selection kept from
			// a previous visit is not 0, button 0 ends up grey and the kept button is shown
			// normal.
			UpdatePage();

			
			for(int a=0; a<UI3D.Ranking.Fnt.Ary_ArenaName.Length; a++) {
				UI3D.Ranking.Fnt.Ary_ArenaName[a].Disp = a == m_Selected;
			}	
			
	        Update_Arena(m_Selected);
	        
	        // Placeholders that stay until P_applyRecord writes the parsed values.
	        UI3D.Ranking.Num.ServerRankRecord1.setValue("-----");
	        UI3D.Ranking.Num.ServerRankRecord2.setValue("-----");
	        UI3D.Ranking.Num.ServerRankRecord3.setValue("-----");
	        UI3D.Ranking.Num.OneWRank.setValue("10000");
	        UI3D.Ranking.Num.OneWRecord.setValue("--:--:--");
	        UI3D.Ranking.Num.ServerSelfRank.setValue("-----");
	        UI3D.Ranking.Num.ServerSelfRankRecord.setValue("--:--:--");
	        // The 10000th-place row stays hidden until a parsed reply sets isSelfRank.
	        ShowLessOneWUI(false);
	        
	        
	        // Turns the sync icon 30 degrees every 0.1 seconds. The turning is only visible while
	        // NetSync is shown.
	        Timer_QUALARA.Interval("raking_sync_rot", 0.1f, (td_) =>{
	        	
				UI3D.Ranking.Img.NetSync.TF.Rotate(0,0,-30);
				
				
	        });
		
		}

		/// <summary>
		/// Loads the player's selected character, then refreshes the character sound and the top
		/// bar from it.
		/// </summary>
		static void ReLoadChara ()
	    {
	    	Chara_FENRATRA.Load( Player_FENRATRA.me.Data.Selected ); 
		    SoundMgr_FENRATRA.ReSizeChara();
	        Chara_FENRATRA.Update_Topbar();	

	    }
		static void UpdatePage() {
			UI3D.Ranking.Img.SelfNotServer.Disp = false;
			UpdateAreaLock();
			UpdateLeftTimes();
			UpdateValue();
		}
		/// <summary>
		/// Always shows 10000, whatever the server returns.
		/// </summary>
		public static void UpdateValue() {
			
			UI3D.Ranking.Num.OneWCount.setValue(10000);	
			
			
		}
		/// <summary>
		/// Update Left Times!
		/// </summary>
		static void UpdateLeftTimes() {
			// With tries left, the count is shown and the diamond cost is hidden. With none left,
			// the count labels are hidden and a cost of 10 diamonds is shown.
			if(Rank_FENRATRA.CurrentLeftTimes > 0) {
				UI3D.Ranking.Num.LeftTimes.setValue(Rank_FENRATRA.CurrentLeftTimes);
				UI3D.Ranking.Num.DiamondNums.Hide();
				UI3D.Ranking.Img.LeftDiamond.Hide();
				UI3D.Ranking.Img.LeftDiaFont.Hide();
			} else {
				UI3D.Ranking.Num.LeftTimes.Hide();
				UI3D.Ranking.Img.LeftTimesFont01.Hide();
				UI3D.Ranking.Img.LeftTimesFont02.Hide();
				UI3D.Ranking.Num.DiamondNums.setValue(10);
			}
		}
		
		static void UpdateAreaLock() {
		
			// When mUnLockBool is 1, every lock overlay is hidden. Otherwise each overlay shows
			// where its Rank_FENRATRA flag is false.
			if(UIEV_Unlock.mUnLockBool != 1) {
				
				UI3D.Ranking.Img.ChinaTownLock.Disp = !Rank_FENRATRA.mChiLock;
				UI3D.Ranking.Img.MountainLock.Disp = !Rank_FENRATRA.mMouLock;
				UI3D.Ranking.Img.EmeraldStarLock.Disp = !Rank_FENRATRA.mEmeLock;
				UI3D.Ranking.Img.WestTownLock.Disp = !Rank_FENRATRA.mWesLock;
			} else {
				UI3D.Ranking.Img.ChinaTownLock.Disp = false;
				UI3D.Ranking.Img.MountainLock.Disp = false;
				UI3D.Ranking.Img.EmeraldStarLock.Disp = false;
				UI3D.Ranking.Img.WestTownLock.Disp = false;
			}
			
			// Each description is set from its overlay after the overlay is set, so a description
			// shows exactly when its arena's lock is hidden.
			UI3D.Ranking.Img.ChinaTownFontDes.Disp = !UI3D.Ranking.Img.ChinaTownLock.Disp;
			UI3D.Ranking.Img.MountainFontDes.Disp = !UI3D.Ranking.Img.MountainLock.Disp;
			UI3D.Ranking.Img.EmeraldStarFontDes.Disp = !UI3D.Ranking.Img.EmeraldStarLock.Disp;
			UI3D.Ranking.Img.WestTownFontDes.Disp = !UI3D.Ranking.Img.WestTownLock.Disp;
		
		}
		
		
		static void P_Request() {
			
			// The reply arrives in E_onData. NetSync stays visible until Framemove hides it.
			m_Http.QueryAll(E_onData, "rank_main");
			UI3D.Ranking.Img.NetSync.Show();
			
		}
		
		public static void Framemove() {
			

			// In the callbacks passed here, the first hides the spinner, the second sends
			// P_Request again, and the third ends the fade and leaves through Back. A true result
			// ends the fade, hides the spinner and shows the records.
			if(m_Http.Framemove( 
				()=>{ UI3D.Ranking.Img.NetSync.Hide();}, 
				()=>{ P_Request(); }, 
				()=>{ 
					UIEV_FX.Fade_End(); 
					Back(); 
				}
			)) {
				UIEV_FX.Fade_End();
				UI3D.Ranking.Img.NetSync.Hide();
				P_applyRecord();
			}

			// Halo may be absent, in which case nothing turns. Otherwise it turns by the
			// configured speed times the frame time, so the rate does not depend on the frame
			// rate.
			if(UI3D.Ranking.Img.Halo == null) {
				return;
			}
			UI3D.Ranking.Img.Halo.TF.Rotate(Vector3.forward, Time.deltaTime * GameCfg_FENRATRA.Lottery.Halo.Speed);
		}	
		
		
		/// <summary>
		/// Clicks are refused while the diamond purchase view is active or a request is still
		/// pending. E_Check_Arena uses the same rule.
		/// </summary>
		static bool E_Check_Next( UICore.Clickable p_tgt ) {
			if(UIEV_BuyD.isActive) { return false;}
			if(m_Http.isConnecting) { return false;}
			return true;
		}
		
		static bool E_Check_Arena( UICore.Clickable p_tgt ) {
			if(UIEV_BuyD.isActive) { return false;}
			if(m_Http.isConnecting) { return false;}
			return true;
		}
		static void E_Click_Next( UICore.Clickable p_tgt ) {
			
			
			// Current receives the arena number, for example 4 for button 2. Rank_FENRATRA.Load
			// receives the button position plus one, which is 3 for that same button.
			Arena_FENRATRA.Current = mapIndex[m_Selected];
			
			UIEV_Result.rankBestUserTime = m_Ary_RD[mapIndex[m_Selected]-1].User.Time;
			
			
			
			Rank_FENRATRA.Load(m_Selected+1);
		}
		
		public static void DisPage() 
		{
			
			P_Cleanup(); 
	    }
	
		static void E_Click_Arena( UICore.Clickable p_tgt ) {
		
			// Button 0 is never blocked. For the others, a message is queued when the lock flag is
			// false. If any message is waiting, it runs and the selection stays as it was.
			// P_applyRecord runs in every case.
			if(UIEV_Unlock.mUnLockBool != 1) {			
				switch(p_tgt.Index) {
					case 0:
						break;
					case 1:
						if(!Rank_FENRATRA.mChiLock) {
							MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NeedChaseUnlock_11));
						}
						break;
					case 2:
						if(!Rank_FENRATRA.mMouLock) {
							MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NeedChaseUnlock_13));
						}
						break;
					case 3:
						if(!Rank_FENRATRA.mEmeLock) {
							MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NeedChaseUnlock_22));
						}
						break;
					case 4:
						if(!Rank_FENRATRA.mWesLock) {
							MessageS_FENRATRA.Add(new MessageData_FENRATRA(MessageDescrip_FENRATRA.NeedChaseUnlock_23));
						}
						break;
				}
				
				if(MessageS_FENRATRA.Peek() != null) {
					MessageS_FENRATRA.Run();
				} else {
					UpdateValue();
					m_Selected = p_tgt.Index;
					Update_Arena(m_Selected);
					
				}
			} else {
				UpdateValue();
				m_Selected = p_tgt.Index;
				Update_Arena(m_Selected);
			}
		
		
			P_applyRecord();
	        
		}
	
	
		static void E_onData(object p_data, object p_from, List<QUALARA_Resource> p_res) {
			
			
			// The request is closed with false first. It is closed again with true only when
			// non-empty text was parsed, so a null or empty reply leaves it at false.
			m_Http.End(false);
			
			WWW l_www = (WWW)p_data;
			if(l_www == null) { return; }
	
			string l_txt = null;
			l_txt = l_www.text;
			if(l_txt != null && l_txt.Length > 0) {
				P_ParseXml(l_txt);
				m_Http.End(true);
			}
		}
		
		static void P_ParseXml(string p_val) {
			XmlReader_QUALARA l_XmlReader = new XmlReader_QUALARA();
			iXmlNode_QUALARA l_root = null;
			try {
				#region Real Device XML include 0xefbbbf
				// Encoding.ASCII turns each non-ASCII character into the byte '?'. When the text
				// is longer than three bytes and starts with three such bytes, they are dropped
				// and the remainder is parsed.
				byte[] l_xmlData = System.Text.Encoding.ASCII.GetBytes(p_val);
				string l_s;
				if(l_xmlData.Length > 3 && l_xmlData[0] == '?' && l_xmlData[1] == '?' && l_xmlData[2] == '?') {
					byte[] n_ary = new byte[l_xmlData.Length - 3];
					for(int i = 0; i < n_ary.Length; ++i) {
						n_ary[i] = l_xmlData[i+3];
					}
					l_s = System.Text.Encoding.ASCII.GetString(n_ary);
				} else {
					l_s = p_val;
				}				
				l_root = l_XmlReader.Parse(l_s);
				#endregion
			} catch (Exception l_e) {
				// A parse exception is logged and l_root stays null, which leads to P_Error.
				Debug.LogException(l_e);
			}
			if(l_root == null) {
				P_Error(); return;
			}
			
			// Each child element is handed to P_Parse_Result, which returns true for every
			// element.
			l_root.traversalChildren(P_Parse_Result);
		}
		
		
		/// <summary>
		/// Only "r" elements are used, each read into a new RD_Player. Arena must be 1 to 5. Type 1
		/// is the user's own record, type 2 the 10000th-place line, and type 3 a top entry stored
		/// at Rank-1, so rank 2 goes to Ary_Top[1]. A repeated record overwrites the earlier one.
		/// </summary>
		static bool P_Parse_Result(iXmlNode_QUALARA p_xn, string p_name, object p_ud) 
		{

			switch(p_name) {
				case "r":
					RD_Player l_RDTmp = new RD_Player();
					p_xn.traversalChildren(P_Parse_Record, l_RDTmp);
					if(l_RDTmp.Arena > 0 && l_RDTmp.Arena <= 5) {
						RD_Arena l_RAry = m_Ary_RD[l_RDTmp.Arena-1];
						switch(l_RDTmp.Type) {
							case 1:
								l_RAry.User = l_RDTmp;
								break;
							case 2:
								
								l_RAry.AdmLine = l_RDTmp;
								
								if(l_RDTmp.Rank >= 10000) {
									
									isSelfRank = true;
									
								}
								
								break;
							case 3:
								l_RAry.Ary_Top[l_RDTmp.Rank - 1] = l_RDTmp;
								break;
						}
					}
					break;
			}
			
			return true;
		}
		
		/// <summary>
		/// Reads the tags a, k, s, p and t as integers into the record passed through p_ud. Any
		/// other tag is ignored.
		/// </summary>
		static bool P_Parse_Record(iXmlNode_QUALARA p_xn, string p_name, object p_ud) {
			RD_Player l_RDTmp = (RD_Player)p_ud;
			switch(p_name) {
				case "a":
					l_RDTmp.Arena = p_xn.parseText_Int();
					break;
				case "k":
					l_RDTmp.Rank = p_xn.parseText_Int();
					break;
				case "s":
					l_RDTmp.Time = p_xn.parseText_Int();
					break;
				case "p":
					l_RDTmp.Photo = p_xn.parseText_Int();
					break;
				case "t":
					l_RDTmp.Type = p_xn.parseText_Int();
					break;
			}
			return true;
		}
		
		static void P_Error() {
			Debug.Log("Net Error.");
		}
		
		static void P_applyRecord() 
		{
			
			
				
			// The button position goes through mapIndex: position 1 reads arena 2, stored in slot
			// 1.
			RD_Arena l_RDTmp = m_Ary_RD [mapIndex [m_Selected] - 1];
			
			
			UICore.Number[] l_Ary_Num = { UI3D.Ranking.Num.ServerRankRecord1, UI3D.Ranking.Num.ServerRankRecord2, UI3D.Ranking.Num.ServerRankRecord3 };
			
			for(int a=0; a<3; a++) {
				// A time of zero or less shows "--:--:--".
				l_Ary_Num[a].setValue(P_formatMS(l_RDTmp.Ary_Top[a].Time));
			}
	
			UI3D.Ranking.Num.OneWRecord.setValue(P_formatMS(l_RDTmp.AdmLine.Time));
			UI3D.Ranking.Num.ServerSelfRankRecord.setValue(P_formatMS(l_RDTmp.User.Time));
			
			
			
			// Only ranks from 1 to 10000 are shown as a number. Anything else shows the
			// SelfNotServer image instead.
			if(l_RDTmp.User.Rank > 0 && l_RDTmp.User.Rank <= 10000) {
				UI3D.Ranking.Num.ServerSelfRank.Show();
				UI3D.Ranking.Num.ServerSelfRank.setValue(l_RDTmp.User.Rank + string.Empty);
				UI3D.Ranking.Img.SelfNotServer.Hide();
			} else {
				UI3D.Ranking.Img.SelfNotServer.Show();
				UI3D.Ranking.Num.ServerSelfRank.Hide();
			}
			
			#region ⊿Θ毙

			// Photo is one-based, with 0 meaning no photo. Photo 3 loads the design name at index
			// 2. The previous texture is passed back to the loader.
			if(l_RDTmp.User.Photo > 0) {
				String l_name = "FENRATRA/UI/image2/char/rank-" + Chara_FENRATRA.getName_Design(l_RDTmp.User.Photo - 1);
				m_T2D_Photo = T2D_QUALARA.Load_fromResources_inPkg(l_name, m_T2D_Photo);
				UI3D.Ranking.Img.Photo_L.Fui.Mtrl.mainTexture = m_T2D_Photo;
				UI3D.Ranking.Img.Photo_L.Show();
			} else {
				UI3D.Ranking.Img.Photo_L.Hide();
			}
			
			
			for(int a=0; a<3; a++) {
				if(l_RDTmp.Ary_Top[a].Photo > 0) {
					string l_name = Chara_FENRATRA.getName_Design(l_RDTmp.Ary_Top[a].Photo - 1);
					UI3D.Ranking.Img.Ary_Photo_S[a].changeUV(null, "ranking_mark_"+l_name);
					UI3D.Ranking.Img.Ary_Photo_S[a].Show();
				} else {
					UI3D.Ranking.Img.Ary_Photo_S[a].Hide();
				}
	
			}
			
			// The icon is changed whenever a photo exists, but it is only shown when isSelfRank is
			// true.
			if(l_RDTmp.AdmLine.Photo > 0) {
				string l_name = Chara_FENRATRA.getName_Design(l_RDTmp.AdmLine.Photo - 1);
				UI3D.Ranking.Img.Photo_S.changeUV(null, "ranking_mark_"+l_name);
				if(isSelfRank){
					UI3D.Ranking.Img.Photo_S.Show();
				}
			} else {
				UI3D.Ranking.Img.Photo_S.Hide();
			}	
			
			if(isSelfRank) {
				
				ShowLessOneWUI(true);
				
			}
			
			#endregion
			
		}
		
		
		/// <summary>
		/// Shows or hides every part of the 10000th-place row together.
		/// </summary>
		static void ShowLessOneWUI(bool isShow) 
		{

			
			UI3D.Ranking.Num.OneWRecord.Disp = isShow;
			UI3D.Ranking.Num.OneWRank.Disp = isShow;
			UI3D.Ranking.Num.OneWCount.Disp = isShow;
			UI3D.Ranking.Img.Photo_S.Disp = isShow;
			UI3D.Ranking.Fnt.OneWLineName.Disp = isShow;
			
			UI3D.Ranking.Img.OneWBG.Disp = isShow;
			UI3D.Ranking.Img.OneWBGFront.Disp = isShow;
			UI3D.Ranking.Img.OneWBGLine.Disp = isShow;
			UI3D.Ranking.Fnt.OneWLineDes[0].Disp = isShow;
			UI3D.Ranking.Fnt.OneWLineDes[1].Disp = isShow;
			
		}
		
		
		/// <summary>
		/// The value is in milliseconds: 83500 gives Format_MS(83.5f).
		/// </summary>
		static string P_formatMS(int p_val) {
			if(p_val > 0) {
				return String_QUALARA.Format_MS(p_val/1000.0f);
			}
			return "--:--:--";
		}
	    
		static void Update_Arena(int mSelete) {
	        UpdateAry_ArenaName(mSelete);
	        UpdateAry_Arena(mSelete);
	    }
		
		static void UpdateAry_Arena(int mSelete) {
	        // Assumes exactly five arena buttons and five name labels, as mapIndex does.
	        for( int i = 0; i < 5; i++ ) {
		        UI3D.Ranking.Btn.Ary_Arena[i].Fui.Mtrl.shader = i == mSelete ? m_Shad_Normal : m_Shad_Gray;
	        }
	    }
	
	        
	    static void UpdateAry_ArenaName(int mSelete) {
	        for( int i = 0; i < 5; i++ ) {
		        UI3D.Ranking.Fnt.Ary_ArenaName[i].Disp = i == mSelete;
			
				
			
	        }
	    }	
	
		/// <summary>
		/// Clears the button and photo textures, destroys the loaded photo and cleans up the HTTP
		/// client. Every exit path calls it first.
		/// </summary>
		static void P_Cleanup() {
			for(int a=0; a<UI3D.Ranking.Btn.Ary_Arena.Length; a++) {
				UI3D.Ranking.Btn.Ary_Arena[a].Fui.getMtrl().mainTexture = null;
			}
			UI3D.Ranking.Hide ();
			UI3D.Ranking.Img.Photo_L.Fui.Mtrl.mainTexture = null;
			GO_QUALARA.Destroy(m_T2D_Photo);
			m_T2D_Photo= null;
			
	        m_Http.Cleanup();
	        
	        
		}
		
		/// <summary>
		/// Returns to the main screen.
		/// </summary>
		public static void Back() {
			P_Cleanup();
			Main_FENRATRA.Step = Main_FENRATRA.MainStep.Main_Enter;
		}
		
		/// <summary>
		/// Each To_ method cleans up, then sets the target screen's return step to Rank_Enter so
		/// that screen comes back here.
		/// </summary>
		public static void To_Setup() {
			P_Cleanup();
			UIEV_Setup.Step_Back = Main_FENRATRA.MainStep.Rank_Enter;
		}
		public static void To_Diamond() {
			P_Cleanup();
			UIEV_Diamond.Step_Back = Main_FENRATRA.MainStep.Rank_Enter;
		}
		public static void To_Chara() {
			P_Cleanup();
			UIEV_Chara.Step_Back = Main_FENRATRA.MainStep.Rank_Enter;
		}
		public static void To_Gold() {
			P_Cleanup();
			UIEV_Gold.Step_Back = Main_FENRATRA.MainStep.Rank_Enter;
		}
	}
}
