namespace FUI
{
	// A decoration of a frame (the lanterns "ufrm_*" of the main page), drawn just in front of the dialogs (DefZ.Uframe).
	public class FUI_Uframe : FUI_Base
	{
		public const string XnTag = "ufrm";

		/// <summary>
		/// The z that FUI_Page.CreateQuad passes for this element.
		/// </summary>
		public override float DefaultZ { get { return -1f; } }
	}
}
