using System;
using System.Collections.Generic;


namespace SolmeNo
{
    /// <summary>
    ///  An ESN_ARInvoice_Contract object holds Constructor properties specific to contract bill invoices. 
    /// Contract invoices are invoices for contracts including base, overage, lease, and adjustment charges.
    /// These invoices are generally auto generated based on a batch process, but might be also manually created on an as needed basis.
    /// The ESN_ARInvoice_Contract_Details contains the line item details for this invoice.
    /// </summary>
    public class ESN_ARInvoice_Contract : ESN_ARInvoice
    {
        /// <summary>
        /// One entry per contract billed on this invoice; null until assigned.
        /// </summary>
        public List<ESN_ARInvoice_Contract_Details> Details { get; set; }
    }

    /// <summary>
    /// Per-contract billing: base and overage periods with their charges, plus breakdown lists that
    /// start null.
    /// </summary>
    public class ESN_ARInvoice_Contract_Details
    {
        public string ContractNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpDate { get; set; }
        public string ContractRemarks { get; set; }
        public DateTime BaseFromDate { get; set; }
        public DateTime BaseToDate { get; set; }
        public decimal BaseCharge { get; set; }
        public DateTime OverageFromDate { get; set; }
        public DateTime OverageToDate { get; set; }
        public decimal OverageCharge { get; set; }

        public List<ESN_ARInvoice_Contract_Base_Detail> BaseDetails { get; set; }
        public List<ESN_ARInvoice_Contract_Overage_Detail> OverageDetails { get; set; }
        public List<ESN_ARInvoice_Contract_MiscCharge_Detail> MiscChargeDetails { get; set; }
        public List<ESN_ARInvoice_Contract_Adjustment_Detail> AdjustmentDetails { get; set; }
        public List<ESN_ARInvoice_Contract_Lease_Detail> LeaseDetails { get; set; }

    }

    /// <summary>
    /// Base charge for one piece of equipment on the contract, with its location.
    /// </summary>
    public class ESN_ARInvoice_Contract_Base_Detail
    {
        public string EquipmentNumber { get; set; }
        public string SerialNumber { get; set; }
        public string Item { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string LocationCustomerName { get; set; }
        public string LocationAddress { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationZip { get; set; }
        public string LocationCountry { get; set; }
        public decimal BaseCharge { get; set; }
    }

    /// <summary>
    /// A miscellaneous charge billed with the contract.
    /// </summary>
    public class ESN_ARInvoice_Contract_MiscCharge_Detail
    {
        public string MiscChargeCode { get; set; }
        public string Description { get; set; }
        public decimal Qty { get; set; }
        public decimal Rate { get; set; }
    }

    /// <summary>
    /// Overage for one meter group. Total, Covered and Billable are counts; Rate and the charges
    /// are money.
    /// </summary>
    public class ESN_ARInvoice_Contract_Overage_Detail
    {
        public int MeterGroupID { get; set; }
        public string MeterGroup { get; set; }
        public string MeterGroupDescription { get; set; }
        public decimal Total { get; set; }
        public decimal Covered { get; set; }
        public decimal Billable { get; set; }
        public decimal Rate { get; set; }
        public decimal BaseCharge { get; set; }
        public decimal OverageCharge { get; set; }

        public List<ESN_ARInvoice_Contract_Overage_Meter_Detail> MeterDetails { get; set; }
    }

    /// <summary>
    /// One meter's share of its group's overage. The Dist fields are this meter's portion of the
    /// group figures.
    /// </summary>
    public class ESN_ARInvoice_Contract_Overage_Meter_Detail
    {
        public string EquipmentNumber { get; set; }
        public string MeterType { get; set; }
        public string MeterTypeDescription { get; set; }
        public decimal BeginMeter { get; set; }
        public decimal EndMeter { get; set; }
        public decimal CreditCopies { get; set; }
        public decimal Total { get; set; }
        public decimal DistCovered { get; set; }
        public decimal DistBillable { get; set; }
        public decimal DistBaseCharge { get; set; }
        public decimal DistOverageCharge { get; set; }
    }
    /// <summary>
    /// A manual adjustment line, split into base and overage amounts.
    /// </summary>
    public class ESN_ARInvoice_Contract_Adjustment_Detail
    {
        public string AdjustmentDescription { get; set; }
        public decimal BaseCharge { get; set; }
        public decimal OverageCharge { get; set; }
    }
    /// <summary>
    /// Lease charge billed for one piece of equipment.
    /// </summary>
    public class ESN_ARInvoice_Contract_Lease_Detail
    {
        public string EquipmentNumber { get; set; }
        public decimal LeaseCharge { get; set; }
    }
}
