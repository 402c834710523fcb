// Stand-in for the ERP's business layer (DG.EA.BL), which is not served.
// Used by the tax engines of quateMex (cyriVan and quateMex TaxUtils, AddressUtil and the
// engines): the taxable documents (A/R invoice, sales order, quote and fulfilment, service call,
// contract billing, A/P voucher) and their lines hold what the ERP loaded into them. Addresses
// that AddressUtil reads as fields by name are fields. The customers are those the ERP loaded
// (whoever hosts the engines adds them). Warehouse records, service-call locations and GL period
// dates are the ERP's own lookups: they are refused with a NotSupportedException.
using System;
using System.Collections.Generic;
using DG.DB;
using DG.Utils;

namespace DG.EA.BL
{
    /// <summary>
    /// What every taxable document carries.
    /// </summary>
    public class CoDGInvoiceBase
    {
        public CoShTaxDetails TaxDetails { get; set; } = new CoShTaxDetails();
        public string ReferenceNumber { get; set; }
        public DateTime TransDate { get; set; }
        public DateTime VoidTransDateOrig { get; set; }
        public bool IsVoid { get; set; }
        public int TransactionTypeID { get; set; }
        public int BranchID { get; set; }
        public int CustomerID { get; set; }
        public int BillToID { get; set; }
        public int LocationID { get; set; }
        public int TaxCodeID { get; set; }
        public bool Taxable { get; set; }
        public int TaxExemptCodeID { get; set; }
    }

    public class CoARInvoiceBase : CoDGInvoiceBase { }

    public class ETransType
    {
        public enum eTransType { eCredit = 4, eDebit = 5, eReadjustment = 6 }
    }

    public class CoItemDetailBase : ICoCollectable
    {
        public string LineNumber { get; set; }
        public string Item { get; set; }
        public string Description { get; set; }
        public double Quantity { get; set; }
        public currency Price { get; set; }
        public double Discount { get; set; }
        public currency Amount { get; set; }
        public currency Freight { get; set; }
        public bool Stocked { get; set; }
        public int BranchID { get; set; }
        public int DivisionID { get; set; }
        public int BalanceSheetGroupID { get; set; }
        public int TaxCodeID { get; set; }
        public bool Taxable { get; set; }
        public int TaxExemptCodeID { get; set; }
        public int TaxFlag { get; set; }
        public int TaxFlagID { get; set; }
        public CoICDetailBins Bins { get; } = new CoICDetailBins();
        public CoICItem Item_obj { get { return new CoICItem { Item = Item }; } }
    }

    public class CoSalesItemDetail : CoItemDetailBase
    {
        public bool Bill { get; set; }
        public double Canceled { get; set; }
        public double BillQuantity { get; set; }
    }

    public class CoICItem
    {
        public string Item { get; set; }
    }

    public class CoICDetailBins : List<CoICDetailBin> { }

    public class CoICDetailBin
    {
        public int WarehouseID { get; set; }
    }

    public class CoARInvoiceDetail : CoSalesItemDetail { }

    public class CoARInvoiceDetails : List<CoARInvoiceDetail>
    {
        public List<CoARInvoiceDetail> Col { get { return this; } }
    }

    public class CoSOOrder : CoDGInvoiceBase
    {
        public List<CoSalesItemDetail> Details { get; } = new List<CoSalesItemDetail>();
        public double DiscountRate { get; set; }
        public currency Discount { get; set; }
        public currency Freight { get; set; }
        public int FreightTaxFlag { get; set; }
        public int FreightTaxFlagID { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAddress { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToCountry { get; set; }
        public string ShipToZip { get; set; }
    }

    public class CoSOQuote : CoDGInvoiceBase
    {
        public List<CoSalesItemDetail> Details { get; } = new List<CoSalesItemDetail>();
        public double DiscountRate { get; set; }
        public currency Freight { get; set; }
        public int FreightTaxFlag { get; set; }
        public int FreightTaxFlagID { get; set; }
        public string ShipToName;
        public string ShipToAddress;
        public string ShipToCity;
        public string ShipToState;
        public string ShipToCountry;
        public string ShipToZip;
    }

    public class CoSOFulfill : CoDGInvoiceBase
    {
        public CoSOFulfillShipTos ShipTos { get; } = new CoSOFulfillShipTos();
        public double DiscountRate { get; set; }
        public currency Discount { get; set; }
    }

    public class CoSOFulfillShipTos : List<CoSOFulfillShipTo>
    {
        public List<CoSOFulfillShipTo> Col { get { return this; } }
        public CoSOFulfillShipTo DefaultShipTo { get { return this[0]; } }
    }

    public class CoSOFulfillShipTo
    {
        public int CustomerID;
        public int TaxCodeID;
        public bool Taxable;
        public int TaxExemptCodeID;
        public int FreightTaxFlag;
        public int FreightTaxFlagID;
        public string ShipToName;
        public string Address;
        public string City;
        public string State;
        public string Country;
        public string Zip;
        public List<CoSOFulfillDetail> FulfillDetails = new List<CoSOFulfillDetail>();
    }

    public class CoSOFulfillDetail : CoSalesItemDetail
    {
        public bool FulfillNow { get; set; }
        public CoSOFulfillShipTo ShipTo { get; set; }
    }

    public class CoSCQReport : CoARInvoiceBase
    {
        public List<CoSalesItemDetail> Materials { get; } = new List<CoSalesItemDetail>();
        public List<CoSCLabor> Labors { get; } = new List<CoSCLabor>();
        public bool BSABillForServices { get; set; }
        public currency TravelBase { get; set; }
        public currency TravelRate { get; set; }
        public currency MileageRate { get; set; }
        public int TravelTaxFlag { get; set; }
        public int TravelTaxFlagID { get; set; }
        public currency MiscAmount { get; set; }
        public int MiscTaxFlag { get; set; }
        public int MiscTaxFlagID { get; set; }

        public CoAddress GetCallLocation() { throw Lookup.NotHere("The service call location"); }
        public string GetCallLocationName() { throw Lookup.NotHere("The service call location"); }
    }

    public class CoSCLabor
    {
        public bool Deleted { get; set; }
        public double LaborHours { get; set; }
        public currency LaborRate { get; set; }
        public double OvertimeHours { get; set; }
        public currency OvertimeRate { get; set; }
        public double TravelHours { get; set; }
        public double BillableMileage { get; set; }
        public int TaxFlag { get; set; }
        public int TaxFlagID { get; set; }
    }

    public class CoAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
    }

    public class CoSCBillingBase : CoARInvoiceBase
    {
        public List<CoSCBillingContract> Contracts { get; } = new List<CoSCBillingContract>();
    }

    public class CoSCQBilling : CoSCBillingBase
    {
        public bool FinalTax { get; set; }
        public List<TaxStateHolder> TaxStates { get; } = new List<TaxStateHolder>();

        public List<TaxStateHolder> GetTaxStates() { return TaxStates; }
    }

    public class CoSCBillingContract
    {
        public CoSCBillingDistributions BaseDistributions { get; } = new CoSCBillingDistributions();
        public CoSCBillingDistributions LeaseDistributions { get; } = new CoSCBillingDistributions();
        public CoSCBillingDistributions OverageDistributions { get; } = new CoSCBillingDistributions();
        public CoCollection<CoSCBillingContractMiscCharge> MiscCharges { get; } = new CoCollection<CoSCBillingContractMiscCharge>();
        public CoSCBillingEquipments Equipments { get; } = new CoSCBillingEquipments();
    }

    public class CoSCBillingDistributions : List<CoSCBillingDistribution> { }

    /// <summary>
    /// A charge of a contract billing, with its location's address.
    /// </summary>
    public class CoSCBillingDistribution : ICoCollectable
    {
        public int LocationID;
        public string Address;
        public string City;
        public string State;
        public string Country;
        public string Zip;
        public currency Amount;
        public currency DiscAmount;
        public int TaxCodeID;
        public bool Taxable;
        public int TaxExemptCodeID;
        public int TaxFlag;
        public int TaxFlagID;
        public int BranchID;
        public int DivisionID;
        public int BalanceSheetGroupID;
    }

    public class CoSCBillingContractMiscCharge : CoSCBillingDistribution { }

    public class CoSCBillingEquipments : List<CoSCBillingEquipment> { }

    public class CoSCBillingEquipment
    {
        public string LocationName { get; set; }
        public CoCollection<CoSCBillingContractMiscCharge> MiscCharges { get; } = new CoCollection<CoSCBillingContractMiscCharge>();
    }

    public class TaxStateHolder
    {
        public int TaxCodeID { get; set; }
        public bool Taxable { get; set; }
        public int TaxExemptCodeID { get; set; }
    }

    public class CoAPVoucher : CoDGInvoiceBase
    {
        public string Module { get; set; }
        public List<CoAPVoucherDetail> Details { get; } = new List<CoAPVoucherDetail>();
        public CoPOVoucherDetails PODetails { get; set; } = new CoPOVoucherDetails();
    }

    public class CoPOVoucherDetails : List<CoPOVoucherDetail> { }

    public class CoAPVoucherDetail : CoItemDetailBase
    {
        public int DetailID { get; set; }
    }

    public class CoPOVoucherDetail : CoItemDetailBase
    {
        public int ReceiptBranchID { get; set; }
        public int ReceiptDivisionID { get; set; }
        public int ReceiptBalanceSheetGroupID { get; set; }
        public int PurchaseBranchID { get; set; }
        public int PurchaseDivisionID { get; set; }
        public int PurchaseBalanceSheetGroupID { get; set; }
        public List<CoPOVoucherDetailCost> Costs { get; } = new List<CoPOVoucherDetailCost>();
    }

    public class CoPOVoucherDetailCost
    {
        public int ReceiptBranchID { get; set; }
        public int ReceiptDivisionID { get; set; }
        public int ReceiptBalanceSheetGroupID { get; set; }
        public currency Amount { get; set; }
    }

    public class CoGLPeriod
    {
        public CoGLPeriod(int iPeriod) { }

        public DateTime[] GetDateRange() { throw Lookup.NotHere("The GL period's dates"); }
    }

    /// <summary>
    /// Equal tax states (tax code, taxability, exemption) count once.
    /// </summary>
    public class CoTaxStateHolderEqComparer : IEqualityComparer<TaxStateHolder>
    {
        public bool Equals(TaxStateHolder a, TaxStateHolder b) { return a.TaxCodeID == b.TaxCodeID && a.Taxable == b.Taxable && a.TaxExemptCodeID == b.TaxExemptCodeID; }
        public int GetHashCode(TaxStateHolder s) { return s.TaxCodeID; }
    }

    public class CoSOFulfillShipToEqComparer : IEqualityComparer<CoSOFulfillShipTo>
    {
        public bool Equals(CoSOFulfillShipTo a, CoSOFulfillShipTo b) { return a.TaxCodeID == b.TaxCodeID && a.Taxable == b.Taxable && a.TaxExemptCodeID == b.TaxExemptCodeID; }
        public int GetHashCode(CoSOFulfillShipTo s) { return s.TaxCodeID; }
    }

    public class CoARInvoiceDetailEqComparer : IEqualityComparer<CoARInvoiceDetail>
    {
        public bool Equals(CoARInvoiceDetail a, CoARInvoiceDetail b) { return a.TaxCodeID == b.TaxCodeID && a.Taxable == b.Taxable && a.TaxExemptCodeID == b.TaxExemptCodeID; }
        public int GetHashCode(CoARInvoiceDetail d) { return d.TaxCodeID; }
    }

    /// <summary>
    /// The customers the ERP loaded; an unknown customer gives null.
    /// </summary>
    public class CoARCustomers
    {
        private readonly List<CoARCustomer> _loaded = new List<CoARCustomer>();

        public void Add(CoARCustomer customer) { _loaded.Add(customer); }

        public CoARCustomer this[int customerID] { get { return _loaded.Find(c => c.CustomerID == customerID); } }
    }

    public class CoIC
    {
        public CoICWarehouses Warehouses { get; } = new CoICWarehouses();
    }

    public class CoICWarehouses
    {
        public CoICWarehouse this[int warehouseID] { get { throw Lookup.NotHere("The warehouse record"); } }
    }

    public class CoICWarehouse
    {
        public string NameExternal { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
    }

    public class CoGLBranch
    {
        public int BranchID { get; set; }
        public string BranchNumber { get; set; }
        public string BranchName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
    }

    public class CoGLBalanceSheetGroup
    {
        public string BalanceSheetGroupNumber { get; set; }
    }
}
