namespace FENRATRA
{
	// The in-app purchases: the value is the index passed to the billing (AndroidStatic.AndroidPay).
	public class AdBuyInfo_FENRATRA
	{
		/// <summary>
		/// The member order is the contract: inserting or reordering shifts every index already
		/// sent to the billing.
		/// </summary>
		public enum PayCode
		{
			Gold01,
			Gold02,
			Gold03,
			Diamond01,
			Diamond02,
			Diamond03,
			Diamond04,
			UpgradeAll,
			UnlockAll,
			WinDouble,
			Gift01,
			Gift02,
			Gift03,
			Gift04,
			Gift05,
			Gift06,
			Gift07,
			Gift08,
		}
	}
}
