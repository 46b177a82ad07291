namespace Sys
{
	// The main of a scene: the scene's MonoBase runs it (Env.Construct hands it over, Update calls Framemove, OnGUI calls OnGUI).
	public abstract class iMain
	{
		public abstract void Init();
		public abstract void Framemove();
		public abstract void OnGUI();
	}
}
