/*
 * Declares the serializable data holders for an extended contract-detail result: customer and
 * bill-to data, contract terms and billing dates, and a list of equipment entries, each pairing an
 * EquipmentDetailExt with contract equipment data and meters. Every member is a plain field behind
 * a get/set property, with no logic. Strings start as string.Empty and non-nullable dates at
 * DateTime.MinValue, while nullable dates start null, so callers test for unset values in two
 * different ways. Child objects and arrays are created with their owner, but the
 * AdditionalParameters key/value lists start null and must be assigned before items are added.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Customer part of the extended contract detail: identity, site address, meter and AR
    /// contacts, billing flags and two further address blocks. Strings start empty and both flags
    /// false, so reading an unset member gives empty text rather than null; a setter still accepts
    /// null, so that holds only until something assigns it.
    /// </summary>
    [Serializable]
    public class ContractCustomerDetailExt
    {
        /// <summary>
        /// Free-form key/value pairs with no initializer, so the list is null until assigned and
        /// callers must create it before calling Add. List keeps insertion order and allows
        /// duplicate keys.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Nothing in this class checks format or emptiness, so an empty CustomerNumber can mean
        /// either not supplied or never set.
        /// </summary>
        private string _CustomerNumber = string.Empty;
        public string CustomerNumber
        {
            get { return _CustomerNumber; }
            set { _CustomerNumber = value; }
        }

        private string _Name = string.Empty;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Address = string.Empty;
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _City = string.Empty;
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }

        private string _State = string.Empty;
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        private string _Zip = string.Empty;
        public string Zip
        {
            get { return _Zip; }
            set { _Zip = value; }
        }

        private string _Country = string.Empty;
        public string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }

        /// <summary>
        /// Two independent phone slots; nothing links or orders them, and either can be empty while
        /// the other is filled.
        /// </summary>
        private string _PhoneNumber1 = string.Empty;
        public string PhoneNumber1
        {
            get { return _PhoneNumber1; }
            set { _PhoneNumber1 = value; }
        }

        private string _PhoneNumber2 = string.Empty;
        public string PhoneNumber2
        {
            get { return _PhoneNumber2; }
            set { _PhoneNumber2 = value; }
        }

        private string _FaxNumber = string.Empty;
        public string FaxNumber
        {
            get { return _FaxNumber; }
            set { _FaxNumber = value; }
        }

        private string _Website = string.Empty;
        public string Website
        {
            get { return _Website; }
            set { _Website = value; }
        }

        /// <summary>
        /// Meter contact name, phone and email form a group that EquipmentDetailExt repeats per
        /// machine; the two copies are separate fields, so changing one does not change the other.
        /// </summary>
        private string _MeterContactName = string.Empty;
        public string MeterContactName
        {
            get { return _MeterContactName; }
            set { _MeterContactName = value; }
        }

        private string _MeterContactPhone = string.Empty;
        public string MeterContactPhone
        {
            get { return _MeterContactPhone; }
            set { _MeterContactPhone = value; }
        }

        private string _MeterContactEmail = string.Empty;
        public string MeterContactEmail
        {
            get { return _MeterContactEmail; }
            set { _MeterContactEmail = value; }
        }

        /// <summary>
        /// Both flags default to false, so an instance that was never filled in reads as inactive
        /// with no PO requirement.
        /// </summary>
        private bool _IsActive = false;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private bool _IsPoRequired = false;
        public bool IsPoRequired
        {
            get { return _IsPoRequired; }
            set { _IsPoRequired = value; }
        }

        /// <summary>
        /// InvoiceMethod and TaxCode are free text; no set of allowed values is enforced here.
        /// </summary>
        private string _InvoiceMethod = string.Empty;
        public string InvoiceMethod
        {
            get { return _InvoiceMethod; }
            set { _InvoiceMethod = value; }
        }

        private string _TaxCode = string.Empty;
        public string TaxCode
        {
            get { return _TaxCode; }
            set { _TaxCode = value; }
        }

        /// <summary>
        /// Taxable is held as a string, not a bool like IsActive, so no conversion or validation
        /// happens here and any text is kept as given.
        /// </summary>
        private string _Taxable = string.Empty;
        public string Taxable
        {
            get { return _Taxable; }
            set { _Taxable = value; }
        }

        /// <summary>
        /// The AR contact name, phone and email are a separate group from the meter contact fields
        /// and are set independently.
        /// </summary>
        private string _ARContactName = string.Empty;
        public string ARContactName
        {
            get { return _ARContactName; }
            set { _ARContactName = value; }
        }

        private string _ARContactPhone = string.Empty;
        public string ARContactPhone
        {
            get { return _ARContactPhone; }
            set { _ARContactPhone = value; }
        }

        private string _ARContactEmail = string.Empty;
        public string ARContactEmail
        {
            get { return _ARContactEmail; }
            set { _ARContactEmail = value; }
        }

        /// <summary>
        /// The CustomerBill fields form a block distinct from the Address/City/State/Zip/Country
        /// block above; nothing copies one into the other, so an empty CustomerBill block does not
        /// fall back to the main address.
        /// </summary>
        private string _CustomerBillNumber = string.Empty;
        public string CustomerBillNumber
        {
            get { return _CustomerBillNumber; }
            set { _CustomerBillNumber = value; }
        }

        private string _CustomerBillName = string.Empty;
        public string CustomerBillName
        {
            get { return _CustomerBillName; }
            set { _CustomerBillName = value; }
        }

        private string _CustomerBillToAttn = string.Empty;
        public string CustomerBillToAttn
        {
            get { return _CustomerBillToAttn; }
            set { _CustomerBillToAttn = value; }
        }

        private string _CustomerBillToAddress = string.Empty;
        public string CustomerBillToAddress
        {
            get { return _CustomerBillToAddress; }
            set { _CustomerBillToAddress = value; }
        }

        private string _CustomerBillToCity = string.Empty;
        public string CustomerBillToCity
        {
            get { return _CustomerBillToCity; }
            set { _CustomerBillToCity = value; }
        }

        private string _CustomerBillToState = string.Empty;
        public string CustomerBillToState
        {
            get { return _CustomerBillToState; }
            set { _CustomerBillToState = value; }
        }

        private string _CustomerBillToZip = string.Empty;
        public string CustomerBillToZip
        {
            get { return _CustomerBillToZip; }
            set { _CustomerBillToZip = value; }
        }

        private string _CustomerBillToCountry = string.Empty;
        public string CustomerBillToCountry
        {
            get { return _CustomerBillToCountry; }
            set { _CustomerBillToCountry = value; }
        }

        /// <summary>
        /// The OverageAlternateBillto fields form a third address block with its own attention
        /// line; as with the CustomerBill block, empty values are not filled from any other block.
        /// </summary>
        private string _OverageAlternateBillto_Number = string.Empty;
        public string OverageAlternateBillto_Number
        {
            get { return _OverageAlternateBillto_Number; }
            set { _OverageAlternateBillto_Number = value; }
        }

        private string _OverageAlternateBillto_Name = string.Empty;
        public string OverageAlternateBillto_Name
        {
            get { return _OverageAlternateBillto_Name; }
            set { _OverageAlternateBillto_Name = value; }
        }

        private string _OverageAlternateBillto_Address = string.Empty;
        public string OverageAlternateBillto_Address
        {
            get { return _OverageAlternateBillto_Address; }
            set { _OverageAlternateBillto_Address = value; }
        }

        private string _OverageAlternateBillto_City = string.Empty;
        public string OverageAlternateBillto_City
        {
            get { return _OverageAlternateBillto_City; }
            set { _OverageAlternateBillto_City = value; }
        }

        private string _OverageAlternateBillto_State = string.Empty;
        public string OverageAlternateBillto_State
        {
            get { return _OverageAlternateBillto_State; }
            set { _OverageAlternateBillto_State = value; }
        }

        private string _OverageAlternateBillto_Zip = string.Empty;
        public string OverageAlternateBillto_Zip
        {
            get { return _OverageAlternateBillto_Zip; }
            set { _OverageAlternateBillto_Zip = value; }
        }

        private string _OverageAlternateBillto_Country = string.Empty;
        public string OverageAlternateBillto_Country
        {
            get { return _OverageAlternateBillto_Country; }
            set { _OverageAlternateBillto_Country = value; }
        }

        private string _OverageAlternateBillto_Attention = string.Empty;
        public string OverageAlternateBillto_Attention
        {
            get { return _OverageAlternateBillto_Attention; }
            set { _OverageAlternateBillto_Attention = value; }
        }

    }

    /// <summary>
    /// Contract-terms part of the extended detail: identifiers with paired descriptions, status,
    /// dates, billing cycles, base rate, blanket PO and notes, plus child arrays for misc charges
    /// and base-rate escalation details. Dates follow two conventions: StartDate, UpdateDate and
    /// the FirstBaseBilling dates are non-nullable and use DateTime.MinValue for unset, while
    /// ExpirationDate and ContractBaseRateEscalationStart are nullable and use null.
    /// </summary>
    [Serializable]
    public class ContractDetailExt
    {
        /// <summary>
        /// Null until assigned, like the customer list; the child arrays further down are created
        /// eagerly but this list is not.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        private string _ContractNumber = string.Empty;
        public string ContractNumber
        {
            get { return _ContractNumber; }
            set { _ContractNumber = value; }
        }

        /// <summary>
        /// Each code field here (ContractType, ContractBillCode, and BillGroup further down) has a
        /// matching Description field; each pair is stored as given, and nothing keeps a code and
        /// its description consistent.
        /// </summary>
        private string _ContractType = string.Empty;
        public string ContractType
        {
            get { return _ContractType; }
            set { _ContractType = value; }
        }

        private string _ContractTypeDescription = string.Empty;
        public string ContractTypeDescription
        {
            get { return _ContractTypeDescription; }
            set { _ContractTypeDescription = value; }
        }

        private string _ContractBillCode = string.Empty;
        public string ContractBillCode
        {
            get { return _ContractBillCode; }
            set { _ContractBillCode = value; }
        }

        private string _ContractBillCodeDescription = string.Empty;
        public string ContractBillCodeDescription
        {
            get { return _ContractBillCodeDescription; }
            set { _ContractBillCodeDescription = value; }
        }

        private string _ContractStatus = string.Empty;
        public string ContractStatus
        {
            get { return _ContractStatus; }
            set { _ContractStatus = value; }
        }

        /// <summary>
        /// Non-nullable, so DateTime.MinValue marks the value as not supplied; check against that
        /// value, since HasValue is not available.
        /// </summary>
        private DateTime _StartDate = DateTime.MinValue;
        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        /// <summary>
        /// Nullable, so null means no expiration was recorded; test it with HasValue, unlike
        /// StartDate.
        /// </summary>
        private DateTime? _ExpirationDate;
        public DateTime? ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }

        /// <summary>
        /// The three FirstBaseBilling dates share the MinValue convention used by StartDate;
        /// nothing checks that the period start falls on or before the period end, or that the
        /// billing date relates to either.
        /// </summary>
        private DateTime _FirstBaseBillingDate = DateTime.MinValue;
        public DateTime FirstBaseBillingDate
        {
            get { return _FirstBaseBillingDate; }
            set { _FirstBaseBillingDate = value; }
        }

        private DateTime _FirstBaseBillingPeriodStartDate = DateTime.MinValue;
        public DateTime FirstBaseBillingPeriodStartDate
        {
            get { return _FirstBaseBillingPeriodStartDate; }
            set { _FirstBaseBillingPeriodStartDate = value; }
        }

        private DateTime _FirstBaseBillingPeriodEndDate = DateTime.MinValue;
        public DateTime FirstBaseBillingPeriodEndDate
        {
            get { return _FirstBaseBillingPeriodEndDate; }
            set { _FirstBaseBillingPeriodEndDate = value; }
        }

        /// <summary>
        /// BaseRateBillingCycle and OverageBillingCycle are separate free-text values, so base and
        /// overage charges can be described with different cycles.
        /// </summary>
        private string _BaseRateBillingCycle = string.Empty;
        public string BaseRateBillingCycle
        {
            get { return _BaseRateBillingCycle; }
            set { _BaseRateBillingCycle = value; }
        }

        /// <summary>
        /// Type sits beside ContractType and ContractTypeDescription and is set independently of
        /// them.
        /// </summary>
        private string _Type = string.Empty;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Decimal keeps rate values exact. Zero is both the default and a possible real rate, so a
        /// zero value alone does not show whether the rate was set.
        /// </summary>
        private decimal _ContractBaseRate = decimal.Zero;
        public decimal ContractBaseRate
        {
            get { return _ContractBaseRate; }
            set { _ContractBaseRate = value; }
        }

        /// <summary>
        /// Nullable, so null means no escalation start was recorded. The escalation steps are held
        /// in ContractBaseRateEscalationDetailsArray, and nothing keeps this date and that array in
        /// step.
        /// </summary>
        private DateTime? _ContractBaseRateEscalationStart;
        public DateTime? ContractBaseRateEscalationStart
        {
            get { return _ContractBaseRateEscalationStart; }
            set { _ContractBaseRateEscalationStart = value; }
        }

        private string _OverageBillingCycle = string.Empty;
        public string OverageBillingCycle
        {
            get { return _OverageBillingCycle; }
            set { _OverageBillingCycle = value; }
        }

        private string _BlanketPO = string.Empty;
        public string BlanketPO
        {
            get { return _BlanketPO; }
            set { _BlanketPO = value; }
        }

        /// <summary>
        /// No initializer, so the field starts at default(DateTime), which equals
        /// DateTime.MinValue, the same unset marker the other non-nullable dates set explicitly.
        /// </summary>
        private DateTime _UpdateDate;
        public DateTime UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; }
        }

        private string _ContractNotes = string.Empty;
        public string ContractNotes
        {
            get { return _ContractNotes; }
            set { _ContractNotes = value; }
        }

        private string _BillGroup = string.Empty;
        public string BillGroup
        {
            get { return _BillGroup; }
            set { _BillGroup = value; }
        }

        private string _BillGroupDescription = string.Empty;
        public string BillGroupDescription
        {
            get { return _BillGroupDescription; }
            set { _BillGroupDescription = value; }
        }

        /// <summary>
        /// Created along with the contract detail, so callers can use it without a null check
        /// unless a setter replaces it with null.
        /// </summary>
        private ContractMiscChargesArray _ContractMiscChargesArray = new ContractMiscChargesArray();
        public ContractMiscChargesArray ContractMiscChargesArray
        {
            get { return _ContractMiscChargesArray; }
            set { _ContractMiscChargesArray = value; }
        }

        /// <summary>
        /// Also created eagerly; the same caveat applies if a setter stores null.
        /// </summary>
        private ContractBaseRateEscalationDetailsArray _ContractBaseRateEscalationDetailsArray = new ContractBaseRateEscalationDetailsArray();
        public ContractBaseRateEscalationDetailsArray ContractBaseRateEscalationDetailsArray
        {
            get { return _ContractBaseRateEscalationDetailsArray; }
            set { _ContractBaseRateEscalationDetailsArray = value; }
        }
    }

    /// <summary>
    /// Ordered list of equipment entries; GetContractDetailExtResponse exposes one as
    /// ContractEquipmentsArray.
    /// </summary>
    [Serializable]
    public class ContractEquipmentsExtArray : List<ContractEquipmentExt> { }

    /// <summary>
    /// One equipment entry made of three parts: EquipmentDetailExt (identity, condition, location
    /// and meter contact), ContractEquipmentDetail and EquipmentMetersArray. All three are created
    /// with the entry.
    /// </summary>
    [Serializable]
    public class ContractEquipmentExt
    {
        /// <summary>
        /// Backing list for the _AdditionalParameters property at the end of the class; it has no
        /// initializer and stays null until assigned.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;

        private EquipmentDetailExt _EquipmentDetail = new EquipmentDetailExt();
        public EquipmentDetailExt EquipmentDetail
        {
            get { return _EquipmentDetail; }
            set { _EquipmentDetail = value; }
        }

        private ContractEquipmentDetail _ContractEquipmentDetail = new ContractEquipmentDetail();
        public ContractEquipmentDetail ContractEquipmentDetail
        {
            get { return _ContractEquipmentDetail; }
            set { _ContractEquipmentDetail = value; }
        }

        private EquipmentMetersArray _EquipmentMetersArray = new EquipmentMetersArray();
        public EquipmentMetersArray EquipmentMetersArray
        {
            get { return _EquipmentMetersArray; }
            set { _EquipmentMetersArray = value; }
        }

        /// <summary>
        /// The public property is named _AdditionalParameters, with a leading underscore, unlike
        /// AdditionalParameters on the sibling types, so code that reads these types generically
        /// has to handle both names.
        /// </summary>
        public List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }

    /// <summary>
    /// Machine-level data for one equipment entry: asset, serial, make, model and item identity,
    /// condition, install date, location and meter contact. Strings start empty, IsActive starts
    /// false and InstallDate starts null.
    /// </summary>
    [Serializable]
    public class EquipmentDetailExt
    {
        /// <summary>
        /// AssetId and SerialNumber are independent identifiers; nothing here requires either to be
        /// non-empty or unique within a ContractEquipmentsExtArray.
        /// </summary>
        private string _AssetId = string.Empty;
        public string AssetId
        {
            get { return _AssetId; }
            set { _AssetId = value; }
        }

        private string _SerialNumber = string.Empty;
        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        private string _Make = string.Empty;
        public string Make
        {
            get { return _Make; }
            set { _Make = value; }
        }

        private string _Model = string.Empty;
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }

        private string _ItemNumber = string.Empty;
        public string ItemNumber
        {
            get { return _ItemNumber; }
            set { _ItemNumber = value; }
        }

        private string _ItemDescription = string.Empty;
        public string ItemDescription
        {
            get { return _ItemDescription; }
            set { _ItemDescription = value; }
        }

        /// <summary>
        /// Equipment-level flag, separate from ContractCustomerDetailExt.IsActive, so a customer
        /// and a machine can report different states.
        /// </summary>
        private bool _IsActive = false;
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private string _Condition = string.Empty;
        public string Condition
        {
            get { return _Condition; }
            set { _Condition = value; }
        }

        /// <summary>
        /// Nullable, so null means no install date was recorded.
        /// </summary>
        private DateTime? _InstallDate;
        public DateTime? InstallDate
        {
            get { return _InstallDate; }
            set { _InstallDate = value; }
        }

        /// <summary>
        /// LocationNumber through LocationRemarks describe where the machine is placed and are
        /// independent of the customer's Address block.
        /// </summary>
        private string _LocationNumber = string.Empty;
        public string LocationNumber
        {
            get { return _LocationNumber; }
            set { _LocationNumber = value; }
        }

        private string _LocationAddress = string.Empty;
        public string LocationAddress
        {
            get { return _LocationAddress; }
            set { _LocationAddress = value; }
        }

        private string _LocationCity = string.Empty;
        public string LocationCity
        {
            get { return _LocationCity; }
            set { _LocationCity = value; }
        }

        private string _LocationState = string.Empty;
        public string LocationState
        {
            get { return _LocationState; }
            set { _LocationState = value; }
        }

        private string _LocationZip = string.Empty;
        public string LocationZip
        {
            get { return _LocationZip; }
            set { _LocationZip = value; }
        }

        private string _LocationCountry = string.Empty;
        public string LocationCountry
        {
            get { return _LocationCountry; }
            set { _LocationCountry = value; }
        }

        private string _LocationRemarks = string.Empty;
        public string LocationRemarks
        {
            get { return _LocationRemarks; }
            set { _LocationRemarks = value; }
        }

        private string _MeterContactName = string.Empty;
        public string MeterContactName
        {
            get { return _MeterContactName; }
            set { _MeterContactName = value; }
        }

        private string _MeterContactPhone = string.Empty;
        public string MeterContactPhone
        {
            get { return _MeterContactPhone; }
            set { _MeterContactPhone = value; }
        }

        private string _MeterContactEmail = string.Empty;
        public string MeterContactEmail
        {
            get { return _MeterContactEmail; }
            set { _MeterContactEmail = value; }
        }

        /// <summary>
        /// Kept separately from ItemDescription; neither value is derived from the other.
        /// </summary>
        private string _contractEquipmentDescription = string.Empty;
        public string ContractEquipmentDescription
        {
            get { return _contractEquipmentDescription; }
            set { _contractEquipmentDescription = value; }
        }


    }
}
