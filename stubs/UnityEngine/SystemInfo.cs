// Stand-in for UnityEngine.SystemInfo (Unity 4): a fixed made-up device id.
namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>
		/// Unlike Unity's per-device id, the same on every machine.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "0a1b2c3d4e5f60718293a4b5c6d7e8f9"; } }
	}
}
