namespace DG.Utils.LBI
{
	/// <summary>
	/// Interface for price check module objects.
	/// </summary>
	public interface IStockPriceCheck
	{
		/// <summary>
		/// Error cases come back as a StockPriceCheckInfo with exception text, not as an exception.
		/// </summary>
		StockPriceCheckInfo CheckPriceForItem(string sConnectString, int iExportModuleID, int iItemID, int iVendorID);
		StockPriceCheckInfo[] CheckPricesForVendor(string sConnectString, int iExportModuleID, int iVendorID);
	}
}
