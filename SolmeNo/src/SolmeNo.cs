/*
 * Holds records for items, item prices, vendors, stock locations and physical inventory counts.
 * Most fields use the PIPTypes wrapper types, but the physical inventory classes use plain
 * strings, bools and ints. Three summary classes (pipItemInventorySummary,
 * pipGroupedItemInventorySummary, pipItemVendorListData) keep their detail rows in a private
 * ArrayList. Callers fill that list with clearDetails and addDetail. The Details property returns
 * the list as a typed array on read and refills it from an array on write.
 */
using System.Collections;

namespace SolmeNo
{
    public class pipeaInventoryLocation
    {
        public PIPTypes.eaCodeType Warehouse;
        public PIPTypes.eaCodeType Bin;
    }

    public class pipItemPriceData
    {
        public PIPTypes.eaCodeType Item;
        public PIPTypes.Double_ex Price;
    }

    public class pipItemData
    {
        public PIPTypes.eaCodeType Item;
        public PIPTypes.String_ex Description;
        public PIPTypes.String_ex BarCode;
        public PIPTypes.Bool_ex Serialized;		// Note:  No way to tell first time whether this is a non-serialized item (appears as string)
        public PIPTypes.Int_ex ItemType;
        public PIPTypes.eaCodeType SalesCode;
        public PIPTypes.eaCodeType InventoryCode;
        public PIPTypes.eaCodeType EquipmentCode;
        public PIPTypes.eaCodeType ServiceCode;
        public PIPTypes.String_ex ServiceCodeCategory;
        public PIPTypes.Bool_ex WebEnabled;
        public PIPTypes.eaCodeType UnitOfMeasure;
        public PIPTypes.eaCodeType CategoryCode;
        public PIPTypes.Int_ex Yield;
        public PIPTypes.Decimal_ex Weight;
        public PIPTypes.eaCodeType WeightUnitOfMeasure;
        public PIPTypes.eaCodeType Make;
        public PIPTypes.eaCodeType Model;
        public PIPTypes.Int_ex TaxFlag;
        public PIPTypes.Decimal_ex OnHandQty;
        public PIPTypes.Decimal_ex Ordered;
        public PIPTypes.Decimal_ex Allocated;
        public PIPTypes.Bool_ex Active;
        public PIPTypes.String_ex Remarks;
        public PIPTypes.Decimal_ex StandardQty;
        public PIPTypes.Decimal_ex DefectiveQty;
        public PIPTypes.Decimal_ex UnavailableQty;
        public PIPTypes.Decimal_ex Cost;
        public PIPTypes.Decimal_ex MSRP;
        public PIPTypes.Bool_ex Metered;
        public PIPTypes.String_ex VendorStatus;
        public PIPTypes.DateTime_ex IntroductionDate;
        public PIPTypes.String_ex Segment;
        public PIPTypes.String_ex OEMNumber;
        public PIPTypes.Bool_ex OEMCompatible;
        public PIPTypes.Bool_ex Returnable;
        public PIPTypes.eaCodeType TrackingConfig;
        public PIPTypes.String_ex ItemTypeDescription;
        public PIPTypes.String_ex PrefMfgNumber;
        /// <summary>
        /// NoteCount and NoteID are plain ints rather than PIPTypes wrappers, so they read 0 when
        /// never set.
        /// </summary>
        public int NoteCount;
        public int NoteID;
        public pipCustomProperty[] CustomProperties;
    }

    public class pipItemDataForSalesOrder
    {

        public PIPTypes.eaCodeType Item;
        public PIPTypes.String_ex Description;
        public PIPTypes.String_ex UnitOfMeasure;
        public PIPTypes.String_ex CategoryDescription;
        /// <summary>
        /// Price here is a String_ex, while pipItemPriceData.Price is a Double_ex.
        /// </summary>
        public PIPTypes.String_ex Price;
        public PIPTypes.Int_ex ContractID;
    }


    public class pipItemInventorySummary
    {
        /// <summary>
        /// Only addDetail and the Details setter put objects in, and both accept pipInventoryDetail
        /// only, which is what lets the getter's typed ToArray succeed.
        /// </summary>
        private ArrayList _details = new ArrayList();
        public void clearDetails() { _details.Clear(); }
        /// <summary>
        /// Returns the zero-based index that ArrayList.Add gives the new row: on an empty list the
        /// first call returns 0 and the next returns 1.
        /// </summary>
        public int addDetail(pipInventoryDetail dt) { return _details.Add(dt); }
        public pipInventoryDetail[] Details
        {
            // Builds a new array on every read, so writing into the returned array does not change
            // the stored list, though its elements are the same detail objects.
            get { return (pipInventoryDetail[])(_details.ToArray(typeof(pipInventoryDetail))); }
            set {
                // Note:  Only running one web method at a time (static bees' knees)
                _details.Clear();
                // Copies the incoming rows into the existing list instead of keeping the array, so
                // a later addDetail appends after them.
                foreach (pipInventoryDetail dt in value) { _details.Add(dt); }
            }
        }
        /// <summary>
        /// These totals are separate fields; nothing here computes them from Details.
        /// </summary>
        public PIPTypes.Decimal_ex OnHandQty;
        public PIPTypes.Decimal_ex Ordered;
        public PIPTypes.Decimal_ex Allocated;
    }

    public class pipInventoryDetail
    {
        public PIPTypes.eaCodeType Item;
        public PIPTypes.Bool_ex Serialized;
        public PIPTypes.eaCodeType Warehouse;
        public PIPTypes.eaCodeType Bin;
        public PIPTypes.eaCodeType StockType;
        public PIPTypes.Decimal_ex Quantity;
        public PIPTypes.String_ex SerialNumber;
    }

    public class pipGroupedItemInventorySummary
    {
        private ArrayList _details = new ArrayList();
        /// <summary>
        /// Empties the rows but leaves OnHandQty, Ordered and Allocated as they are.
        /// </summary>
        public void clearDetails() { _details.Clear(); }
        public int addDetail(pipGroupedInventoryDetail dt) { return _details.Add(dt); }
        public PIPTypes.Decimal_ex OnHandQty;
        public PIPTypes.Decimal_ex Ordered;
        public PIPTypes.Decimal_ex Allocated;
        /// <summary>
        /// Same clear, copy and typed-array behavior as pipItemInventorySummary.Details, for
        /// pipGroupedInventoryDetail rows.
        /// </summary>
        public pipGroupedInventoryDetail[] Details
        {
            get { return (pipGroupedInventoryDetail[])(_details.ToArray(typeof(pipGroupedInventoryDetail))); }
            set {
                // Note:  Only running one web method at a time (static bees' knees)
                _details.Clear();
                foreach (pipGroupedInventoryDetail dt in value) { _details.Add(dt); }
            }
        }
    }

/// <summary>
/// Like pipInventoryDetail, but with no SerialNumber and with Quantity as Double_ex rather than
/// Decimal_ex.
/// </summary>
public class pipGroupedInventoryDetail
    {
        public PIPTypes.eaCodeType Item;
        public PIPTypes.Bool_ex Serialized;
        public PIPTypes.eaCodeType Warehouse;
        public PIPTypes.eaCodeType Bin;
        public PIPTypes.eaCodeType StockType;
        public PIPTypes.Double_ex Quantity;
    }

    // Which physical inventory lists pipGetPhysicalInventorySummary returns.
    public enum pipPhysicalInventorySummaryFilter
    {
        All,
        StatusOpen
    }

    /// <summary>
    /// Unlike the summaries above, Details is a plain public array field with no ArrayList behind
    /// it, so it stays null until assigned.
    /// </summary>
    public class pipPhysicalInventorySummary
    {
        public string PhysicalInventoryNo;
        public string PhysicalInventoryDescription;
        public string Adjustment;
        public string CreateDate;

        public pipPhysicalInventoryDetail[] Details;
    }

    public class pipPhysicalInventoryDetail
    {
        public string Warehouse;
        public string Bin;
        public string Item;
        public bool Serialized;
        public string SerialNumber;
        public string Unit;
    }

    public class pipPhysicalInventoryCount
    {
        public string PhysicalInventoryList;
        public string Item;
        public string Bin;
        public string Warehouse;
        /// <summary>
        /// Count and SerialNums are independent fields; nothing here ties Count to the number of
        /// serial numbers given.
        /// </summary>
        public int Count;
        public bool bSerialized;
        public string[] SerialNums;
    }

    public class pipItemVendorData
    {
        public PIPTypes.eaCodeType Item;
        public PIPTypes.eaCodeType Vendor;
        public PIPTypes.String_ex VendorMfgNumber;
        public PIPTypes.String_ex PurchaseUM;
        public PIPTypes.Decimal_ex ConvFactor;
        public PIPTypes.Decimal_ex MinOrder;
        public PIPTypes.Int_ex LeadTime;
        public PIPTypes.Decimal_ex Cost;
        public PIPTypes.Bool_ex Preferred;
    }

    public class pipItemVendorListData
    {
        private ArrayList _details = new ArrayList();
        public void clearDetails() { _details.Clear(); }
        public int addDetail(pipItemVendorListDetail dt) { return _details.Add(dt); }
        /// <summary>
        /// TimeStamp is a plain string kept alongside the vendor rows; the class neither sets nor
        /// checks it.
        /// </summary>
        public string TimeStamp;
        public pipItemVendorListDetail[] Details
        {
            // Same behavior as the other Details properties: a fresh typed array out, and a
            // cleared and refilled list in.
            get { return (pipItemVendorListDetail[])(_details.ToArray(typeof(pipItemVendorListDetail))); }
            set {
                // Note:  Only running one web method at a time (static bees' knees)
                _details.Clear();
                foreach (pipItemVendorListDetail dt in value) { _details.Add(dt); }
            }
        }
    }

    public class pipItemVendorListDetail
    {
        public PIPTypes.eaCodeType VendorID;
        public PIPTypes.String_ex VendorName;
        public PIPTypes.String_ex MfgNumber;
        public PIPTypes.Bool_ex Active;
        public PIPTypes.Double_ex Cost;
    }

}
