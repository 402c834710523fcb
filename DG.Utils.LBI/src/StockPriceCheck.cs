/*
 * Loads a price check module and defines the fixed per-item result that the module returns. A
 * StockPriceCheckInfo is either a cost record, holding cost, quantity and stock per facility, or
 * an error record holding exception text. HaveCostInfo and InError tell the two apart.
 */
using DG.Utils.LBI;

namespace DG.Utils.LBI
{
	/// <summary>
	/// Summary description for StockPriceCheck.
	/// </summary>
	public static class StockPriceCheckMod
	{
		
		/// <summary>
		/// The module's class must be named Export, which is the same class name that export
		/// modules use.
		/// </summary>
		public static IStockPriceCheck  GetPriceCheckMod(string sPriceCheckMod)
		{
			return (IStockPriceCheck)(AssemblyLoader.GetAssemblyObject(sPriceCheckMod, "Export"));
			
		}

	}


	public class StockPriceCheckInfo
	{
		int _itemID;
		int _vendorQuantity;
		string _itemNumber;
		string _vendorItemNumber;
		string _UOM;
		string _exceptionText;
		decimal _vendorCost;
		FacilityInfo[] _facilities;

		public int ItemID { get { return _itemID; } }
		public string ItemNumber { get { return _itemNumber; } }
		public string VendorItemNumber { get { return _vendorItemNumber; } }
		public string UnitOfMeasure { get { return _UOM; } }
		/// <summary>
		/// Null or empty exception text counts as cost info, so HaveCostInfo is always the opposite
		/// of InError.
		/// </summary>
		public bool HaveCostInfo { get { return (_exceptionText == null || _exceptionText.Length == 0); } }
		public string ExceptionText { get { return _exceptionText; } }
		public decimal VendorCost { get { return _vendorCost; } }
		public int VendorQuantity { get { return _vendorQuantity; } }
		public FacilityInfo[] Facilities { get { return _facilities; } }
		public bool InError { get { return(_exceptionText != null && _exceptionText.Length > 0); } }

		public int FacilityCount
		{
			get
			{
				// For a one-dimensional array, the upper bound plus one is the length. Three
				// facilities give 2 + 1 = 3, and an empty array gives -1 + 1 = 0.
				if(_facilities != null)
					return 1 + _facilities.GetUpperBound(0);
				return 0;
			}
		}

		public StockPriceCheckInfo(int itemID, string itemNumber, string vendorItemNumber, string UOM, decimal cost, int quantity, FacilityInfo[] facilities)
		{
			_itemID = itemID;
			_itemNumber = itemNumber;
			_vendorItemNumber = vendorItemNumber;
			_UOM = UOM;
			_exceptionText = null;
			_vendorCost = cost;
			_vendorQuantity = quantity;
			_facilities = facilities;
		}

		/// <summary>
		/// This builds an error record. Cost and quantity are zero, facilities are null and the
		/// unit of measure is left null, so FacilityCount is 0.
		/// </summary>
		public StockPriceCheckInfo(int itemID, string itemNumber, string vendorItemNumber, string exceptionText)
		{
			_itemID = itemID;
			_itemNumber = itemNumber;
			_vendorItemNumber = vendorItemNumber;
			_exceptionText = exceptionText;
			_vendorCost = 0.0M;
			_vendorQuantity = 0;
			_facilities = null;
		}

		/// <summary>
		/// Throws on an error record, whose facilities array is null. It also throws on any index
		/// outside 0 to FacilityCount - 1.
		/// </summary>
		public string FacilityID(int index)
		{
			return _facilities[index].FacilityID;
		}
		
		public int FacilityQty(int index)
		{
			return _facilities[index].Quantity;
		}

		/// <summary>
		/// The stock quantity held at one facility, set once by the constructor.
		/// </summary>
		public class FacilityInfo
		{
			string _facilityID;
			int _facilityQty;

			public string FacilityID { get { return _facilityID; } }
			public int Quantity { get { return _facilityQty; } }
			public FacilityInfo(string facilityID, int quantity)
			{
				_facilityID = facilityID;
				_facilityQty = quantity;
			}
		}
	}
}
