/*
 * Prepares the tutorial overlay, choosing either the in-game or the main-menu variant. It replaces
 * the materials of the overlay's images with new ones built from Tutorial_FENRATRA.Shad_NoMask,
 * keeping each image's texture. Init must run before OrgPos_BG and OrgW_BG are read, because it
 * records them after the layout change. The skip button is wired only for the main-menu variant,
 * and skipping hides the overlay and hands off to SoundMgr_FENRATRA.SkipTutorial.
 */
using UnityEngine;

using FENRATRA;
using static QUALARA.UICore;

namespace FENRATRA{
	public class UIEV_Tutorial{
		static Vector3 m_OrgPos_BG;
		static float m_OrgW_BG;

		public static Vector3 OrgPos_BG{ get{ return m_OrgPos_BG; } } 
		public static float OrgW_BG{ get{ return m_OrgW_BG; } } 

		public static void Init ( bool p_game ){
			if( p_game ) UI3D.Tutorial = UI3D.Tutorial_inGame;
			else			UI3D.Tutorial = UI3D.Tutorial_inMain;
			UI3D.Tutorial.Show();
			UI3D.Tutorial.dispChilren(false);
			if( !p_game ){
				UI3D.Tutorial.Btn.Skip.E_Check = E_Check_Skip;
				UI3D.Tutorial.Btn.Skip.E_Click = E_Click_Skip;
			}
			
			// The background's world position is saved before Raise and written back afterwards,
			// so whatever Raise moves, BG ends up at its earlier world position.
			Vector3 v = UI3D.Tutorial.Img.BG.TF.position; 
			UI3D.Tutorial.Raise( -46 ); 
			UI3D.Tutorial.Img.BG.TF.position = v;
			// Only the arrow receives its new material through sharedMaterial; every other image
			// is assigned through material.
			P_replaceMtrl( UI3D.Tutorial.Img.Arrow.TF, true );		// 共有境界解除はｴﾗｰがでるから問題ない効果も
			Transform[] Ary = new Transform[] {
				UI3D.Tutorial.Img.Operate.TF,
				UI3D.Tutorial.Img.Operate2.TF,
				UI3D.Tutorial.Img.Dialog.TF,
				UI3D.Tutorial.Img.Tip_Control.TF,
				UI3D.Tutorial.Img.Tip_Operate.TF,
				UI3D.Tutorial.Img.Tip_TempItem.TF,
			};
			for( int i = 0 ; i < Ary.Length ; i++ ){
				P_replaceMtrl( Ary[i] );
			}
			for( int i = 0 ; i < UI3D.Tutorial.Img.Ary_Photo.Length ; i++ ){
				P_replaceMtrl( UI3D.Tutorial.Img.Ary_Photo[i].TF );
			}
			for( int i = 0 ; i < UI3D.Tutorial.Img.Ary_Item.Length ; i++ ){
				P_replaceMtrl( UI3D.Tutorial.Img.Ary_Item[i].TF );
			}
			for( int i = 0 ; i < UI3D.Tutorial.Img.Ary_Prologue.Length ; i++ ){
				P_replaceMtrl( UI3D.Tutorial.Img.Ary_Prologue[i].TF );
			}
			for( int i = 0 ; i < UI3D.Tutorial.Img.Ary_Prologue_Spring.Length ; i++ ){
				P_replaceMtrl( UI3D.Tutorial.Img.Ary_Prologue_Spring[i].TF );
			}
			for( int i = 0 ; i < UI3D.Tutorial.Img.Ary_Serif.Length ; i++ ){
				P_replaceMtrl( UI3D.Tutorial.Img.Ary_Serif[i].TF );
			}

			// Captured after Raise and the position restore, so these values describe BG as it is
			// laid out now.
			m_OrgPos_BG = UI3D.Tutorial.Img.BG.TF.localPosition;
			m_OrgW_BG   = UI3D.Tutorial.Img.BG.Fui.Bound.W;
		}
		
		static void P_replaceMtrl( Transform p_tf ){
			P_replaceMtrl( p_tf, false );
		}
		static void P_replaceMtrl( Transform p_tf, bool p_shared ){
			// sharedMaterial is read first because reading renderer.material makes Unity create a
			// per-renderer copy. material serves only as a fallback, and a renderer that has
			// neither is left untouched.
			Material mtrl = p_tf.renderer.sharedMaterial;
			if( null == mtrl )	mtrl = p_tf.renderer.material;		// これで取ると新たなマテリアルが発生するので1度sharedでとる
			if( null == mtrl )	return;
			// A new Material is created on every call, and only mainTexture is copied from the old
			// one, so other material properties do not carry over.
			Material mtrlNew = new Material( Tutorial_FENRATRA.Shad_NoMask );
			mtrlNew.mainTexture = mtrl.mainTexture;
			if( p_shared )	p_tf.renderer.sharedMaterial = mtrlNew;
			else			p_tf.renderer.material = mtrlNew;
		}
		
		static bool E_Check_Skip( Clickable p_tgt ){
			// While m_CannotSkip is set, the skip button refuses taps.
			if( Tutorial_FENRATRA.m_CannotSkip )	return false;
			return true;
		}
		static void E_Click_Skip( Clickable p_tgt ){
			P_Cleanup();
			SoundMgr_FENRATRA.SkipTutorial();
		}

		static void P_Cleanup(){
			UI3D.Tutorial.Hide();
			UI3D.Tutorial.Btn.Skip.E_Click=null;
		}
	}
}
