using UnityEngine;

namespace FUI
{
	// An untextured quad that dims and blocks what is below it (FUI_Base.CreateQuad gives it the shared "QUALARA/Shelter" material).
	public class FUI_Shelter : FUI_Base
	{
		public const string XnTag = "shelter";

		/// <summary>
		/// The z that FUI_Page.CreateQuad passes when it creates this element.
		/// </summary>
		public override float DefaultZ { get { return -21f; } }
	}

	// A 1x3 shelter drawn over the atlas: its material (FUI_Base.P_takeMtrl, MtrlType.Shelter_RT) is one "QUALARA/Shelter"
	// material on the atlas RenderTexture, shared by all of them.
	public class FUI_Shelter13V : FUI__Puzzle_13
	{
		public const string XnTag = "shelter13v";

		public static Material Mtrl_Shelter_RT { get; set; }

		public override float DefaultZ { get { return -21f; } }

		public override void CreateQuad(float p_z)
		{
			base.CreateQuad(p_z);
			// Set after base.CreateQuad, which sets MtrlType.RT, so the shelter material replaces
			// it.
			XNT_Mtrl = MtrlType.Shelter_RT;
		}
	}
}
