/*
 * Data holders for equipment. EquipmentInfo flattens one meter of one piece of equipment together
 * with three customer views (location, customer, billing), contacts, item facts, meter readings
 * and contract facts. ESN_AssetList summarizes an asset with its activity dates, and ESN_Accessory
 * ties a subcomponent item to its equipment. None has behavior. Non-nullable DateTime fields read
 * DateTime.MinValue until set, while the nullable dates in ESN_AssetList read null, so only there
 * can a missing date be told apart from a real one.
 */
using System;

namespace SolmeNo
{
    /// <summary>
    /// One equipment row with its location, customer, billing, meter and contract facts; one row per meter.
    /// </summary>
    public class EquipmentInfo
    {
        public int EquipmentID { get; set; }
        public string EquipmentNumber { get; set; }
        /// <summary>
        /// Three address blocks follow: the Location* fields, the unprefixed customer fields and
        /// the Billing* fields. Each is filled on its own, so they may name three different
        /// customers or the same one.
        /// </summary>
        public string LocationCustomerNumber { get; set; }
        public string LocationCustomerName { get; set; }
        public string LocationAddress { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationZip { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string BillingCustomerNumber { get; set; }
        public string BillingCustomerName { get; set; }
        public string BillingAddress { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZip { get; set; }
        public string LocationRemarks { get; set; }
        public string Contact { get; set; }
        public string ContactPhone { get; set; }
        public string EquipmentContact { get; set; }
        public string DecisionMakerContact { get; set; }
        public string MeterContact { get; set; }
        public string ShippingContact { get; set; }
        public string Territory { get; set; }
        public string Technician { get; set; }
        public string IPAddress { get; set; }
        public string MACAddress { get; set; }
        public string Item { get; set; }
        public string ItemDescription { get; set; }
        public string Make { get; set; }
        public string MakeDescription { get; set; }
        public string Model { get; set; }
        public string ModelDescription { get; set; }
        public string SerialNumber { get; set; }
        public int MeterID { get; set; }
        public string MeterType { get; set; }
        public string MeterDescription { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsRequired { get; set; }
        /// <summary>
        /// MeterDigits is stored apart from the readings; nothing in this class limits
        /// LastMeterDisplay or LastMeterActual to that many digits. The readings are long, so
        /// counts above int.MaxValue (2,147,483,647) still fit.
        /// </summary>
        public int MeterDigits { get; set; }
        public long LastMeterDisplay { get; set; }
        public long LastMeterActual { get; set; }
        public DateTime LastMeterDate { get; set; }
        public DateTime MeterDueDate { get; set; }
        /// <summary>
        /// MeterIsDue and MeterIsOverDue are separate flags beside MeterDueDate; this class does
        /// not derive them from the date, so they hold whatever the filler sets.
        /// </summary>
        public bool MeterIsDue { get; set; }
        public bool MeterIsOverDue { get; set; }
        public int ContractID { get; set; }
        public string ContractNumber { get; set; }
        /// <summary>
        /// MeterIsOnContract and EquipmentIsOnContract are kept apart, so a meter's flag can differ
        /// from its equipment's; an unset ContractID reads 0.
        /// </summary>
        public bool MeterIsOnContract { get; set; }
        public bool EquipmentIsOnContract { get; set; }
        public DateTime LastOrderDate { get; set; }
    }

    /// <summary>
    /// One asset (equipment) with its customer and last activity dates.
    /// </summary>
    public class ESN_AssetList
    {
        public string AssetID { get; set; }
        public string AuxiliaryID { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
        public string MACAddress { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// InstallDate and the four Last* dates are nullable and read null when absent; CreateDate
        /// and UpdateDate are not, and read DateTime.MinValue until set.
        /// </summary>
        public DateTime? InstallDate { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime? LastServiceCallDate { get; set; }
        public DateTime? LastContractInvoiceDate { get; set; }
        public DateTime? LastSupplyInvoiceDate { get; set; }
        public DateTime? LastServiceInvoiceDate { get; set; }
    }

    /// <summary>
    /// A subcomponent (accessory) of a piece of equipment.
    /// </summary>
    public class ESN_Accessory
    {
        public int ItemID { get; set; }
        public string Item { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Quantity is a double, so fractional quantities such as 0.5 are held; ItemID and
        /// EquipmentID tie the accessory's item to its equipment.
        /// </summary>
        public double Quantity { get; set; }
        public int EquipmentID { get; set; }
        public string EquipmentNumber { get; set; }
        public string Model { get; set; }
        public string Serial { get; set; }
    }
}
