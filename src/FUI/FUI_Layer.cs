/*
 * Two FUI_Base subclasses that each report a fixed default depth and, after the base attach step,
 * move their game object onto a layer stored in a static property shared by every instance of that
 * class.
 */
using UnityEngine;
using QUALARA;

namespace FUI 
{
	public class FUI_BG : FUI_Base
	{
		public static int Layer { get; set; }
		
		public const string XnTag = "bg";
		public const int Z = 900;
		public override float DefaultZ { get { return Z; } }
		public override void Attach(FUI_Mgr p_mgr)
		{
			base.Attach(p_mgr);
			this.gameObject.layer = Layer;
		}
	}
	public class FUI_BG2 : FUI_Base
	{
		public static int Layer { get; set; }
		
		public const string XnTag = "bg2";
		/// <summary>
		/// One below FUI_BG's 900.
		/// </summary>
		public const int Z = 899;
		public override float DefaultZ { get { return Z; } }
		public override void Attach(FUI_Mgr p_mgr)
		{
			base.Attach(p_mgr);
			this.gameObject.layer = Layer;
		}
	}
}
