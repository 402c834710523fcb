/*
 * Defines serializable data holders for customer, meter-reading and contract-detail data, with no
 * behavior beyond getting and setting properties. GetContractDetailResponse sits at the top of the
 * contract graph and owns a customer record, a contract record, and lists of equipment and meter
 * groups. Those in turn own escalation, meter, charge and tier lists. The collection types are
 * empty subclasses of List<T> that give each list its own named type, and EscalationDetail is
 * reused by both the contract-level and the equipment-level escalation lists. Many fields start as
 * empty strings, DateTime.MinValue or new empty child objects, while every key/value parameter
 * list starts null until a caller assigns one.
 */
using System;
using System.Collections.Generic;

#region Service Classes

#region getCollectionInfo

/// <summary>
/// Holds a single customer's number, name and active flag, plus optional key/value pairs. Its
/// string fields have no initializer, so unlike most classes here they read as null rather than
/// empty until set. IsActive defaults to false, so a new instance reads as an inactive customer.
/// </summary>
[Serializable]
public class drabeNexCustomerArray
{
    /// <summary>
    /// Starts null; code that formats, trims or compares this value must handle null, because
    /// string.Empty is not used as the default here.
    /// </summary>
    private string _customerNumber;
    private string _customerName;
    private bool _isActive;
    // declare
    private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;



    /// <summary>
    /// The public property names keep the leading underscore, so anything that matches members by
    /// name sees "_CustomerNumber", not "CustomerNumber".
    /// </summary>
    public string _CustomerNumber
    {
        get { return _customerNumber; }
        set { _customerNumber = value; }
    }

    public string _CustomerName
    {
        get { return _customerName; }
        set { _customerName = value; }
    }

    public bool _IsActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    // --add prop
    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        // The getter hands back the stored list itself rather than a copy, so pairs added through
        // it change this object. It stays null until a list is assigned, so read it with a null
        // check.
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }

}

#endregion
/// <summary>
/// InsertMeterReading
/// </summary>
[Serializable]
public class DRABENEXInsertMeterReadings : List<meterReadings>
{


}

/// <summary>
/// Groups the readings taken for one asset on one date: AssetID and MeterDate identify the asset,
/// MeterList holds one MeterReadingResponse per meter, and Status/StatusDescription carry a
/// per-asset result. DRABENEXInsertMeterReadings is a plain List of these, so a batch is built by
/// adding one meterReadings per asset.
/// </summary>
[Serializable]
public class meterReadings
{
    private string _assetID = string.Empty;
    /// <summary>
    /// The field is not nullable, so DateTime.MinValue is its unset value; test against
    /// DateTime.MinValue, not null, to detect a missing date.
    /// </summary>
    private DateTime _meterDate = DateTime.MinValue;
    /// <summary>
    /// Created empty, so callers can Add readings right away without a null check. Assigning
    /// MeterList stores the caller's list reference, so later changes to that list show up here as
    /// well.
    /// </summary>
    private MeterReadingsResponseList _meterList = new MeterReadingsResponseList();
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
    /// <summary>
    /// No initializer, so it stays null until assigned; unlike MeterList, it cannot be appended to
    /// on a fresh instance.
    /// </summary>
    private List<KeyValuePair<string, string>> _additionalParameters;

    public string AssetID
    {
        get { return _assetID; }
        set { _assetID = value; }
    }
    public DateTime MeterDate
    {
        get { return _meterDate; }
        set { _meterDate = value; }
    }
    public MeterReadingsResponseList MeterList
    {
        get { return _meterList; }
        set { _meterList = value; }
    }
    public string Status
    {
        get { return _status; }
        set { _status = value; }
    }
    public string StatusDescription
    {
        get { return _statusDescription; }
        set { _statusDescription = value; }
    }
    // --add prop
    public List<KeyValuePair<string, string>> AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}


/// <summary>
/// A named List&lt;MeterReadingResponse&gt; with no added members; it behaves exactly like the
/// generic list, including allowing duplicates and null entries.
/// </summary>
[Serializable]
public class MeterReadingsResponseList : List<MeterReadingResponse>
{

}

/// <summary>
/// Carries one meter's code, reading and status message. MeterReading is a double, while the
/// contract-side meter values are decimal?. Moving a value between them needs an explicit cast, and
/// casting NaN, infinity or a value beyond decimal's range to decimal throws OverflowException.
/// </summary>
[Serializable]
public class MeterReadingResponse
{
    private string _meterCode = string.Empty;
    /// <summary>
    /// Defaults to 0, so an instance whose reading was never set cannot be told apart from a real
    /// reading of zero.
    /// </summary>
    private double _meterReading;
    private string _statusMessage = string.Empty;
    private List<KeyValuePair<string, string>> _additionalParameters;

    public string MeterCode
    {
        get { return _meterCode; }
        set { _meterCode = value; }
    }

    public double MeterReading
    {
        get { return _meterReading; }
        set { _meterReading = value; }
    }

    public string StatusMessage
    {
        get { return _statusMessage; }
        set { _statusMessage = value; }
    }
    // --add prop
    public List<KeyValuePair<string, string>> AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}


/// <summary>
/// getContractDetail
/// </summary>
[Serializable]
public class GetContractDetail : List<GetContractDetailResponse>
{
}


/// <summary>
/// Root of the contract-detail graph; GetContractDetail is just a List of these. In a new instance,
/// Status and StatusDescription are "", all four child objects exist and are empty, and
/// AdditionalParameters is null. So response.ContractEquipmentsArray.Count returns 0, but
/// response.AdditionalParameters.Count throws NullReferenceException.
/// </summary>
[Serializable]
public class GetContractDetailResponse
{
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
    /// <summary>
    /// The four child objects are created here so that nested reads such as
    /// ContractDetail.ContractNumber work on a fresh response. Setting any of them to null through
    /// its property brings back the need for null checks.
    /// </summary>
    private ContractCustomerDetail _ContractCustomerDetail = new ContractCustomerDetail();
    private ContractDetail _ContractDetail = new ContractDetail();
    private ContractEquipmentsArray _ContractEquipmentsArray = new ContractEquipmentsArray();
    private ContractMeterGroupsArray _ContractMeterGroupsArray = new ContractMeterGroupsArray();
    /// <summary>
    /// The only member of this class without an initializer, so it is null until assigned.
    /// </summary>
    private List<KeyValuePair<string, string>> _additionalParameters;
    
    // --add prop
    public List<KeyValuePair<string, string>> AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }

    /// <summary>
    /// Both status strings default to "", so an unset status reads as empty rather than null.
    /// </summary>
    public string Status
    {
        get { return _status; }
        set { _status = value; }
    }
    public string StatusDescription
    {
        get { return _statusDescription; }
        set { _statusDescription = value; }
    }

    public ContractCustomerDetail ContractCustomerDetail
    {
        get { return _ContractCustomerDetail; }
        set { _ContractCustomerDetail = value; }
    }

    public ContractDetail ContractDetail
    {
        get { return _ContractDetail; }
        set { _ContractDetail = value; }
    }

    public ContractEquipmentsArray ContractEquipmentsArray
    {
        get { return _ContractEquipmentsArray; }
        set { _ContractEquipmentsArray = value; }
    }

    public ContractMeterGroupsArray ContractMeterGroupsArray
    {
        get { return _ContractMeterGroupsArray; }
        set { _ContractMeterGroupsArray = value; }
    }


}

/// <summary>
/// Flat record holding the customer's main address, phone and fax numbers, website, meter contact,
/// AR contact and bill-to address. Every string starts as "", and the two flags start false. The
/// bill-to fields are separate from Address/City/State/Zip/Country, and nothing here copies one set
/// into the other.
/// </summary>
[Serializable]
public class ContractCustomerDetail
{
    private string _CustomerNumber = string.Empty;
    private string _Name = string.Empty;
    private string _Address = string.Empty;
    private string _City = string.Empty;
    private string _State = string.Empty;
    private string _Zip = string.Empty;
    private string _Country = string.Empty;
    private string _PhoneNumber1 = string.Empty;
    private string _PhoneNumber2 = string.Empty;
    private string _FaxNumber = string.Empty;
    private string _Website = string.Empty;
    private string _MeterContactName = string.Empty;
    private string _MeterContactPhone = string.Empty;
    private string _MeterContactEmail = string.Empty;
    /// <summary>
    /// IsActive and IsPoRequired both default to false, so a record that was never filled in reads
    /// as inactive and not requiring a PO.
    /// </summary>
    private bool _IsActive;
    private bool _IsPoRequired;
    private string _InvoiceMethod = string.Empty;
    private string _TaxCode = string.Empty;
    /// <summary>
    /// Taxable is stored as a string, not a bool, and no setter in this class checks content. Any
    /// text, including null, replaces the empty default.
    /// </summary>
    private string _Taxable = string.Empty;
    /// <summary>
    /// The AR contact fields are independent of the MeterContact fields above, and both sets start
    /// empty.
    /// </summary>
    private string _ARContactName = string.Empty;
    private string _ARContactPhone = string.Empty;
    private string _ARContactEmail = string.Empty;
    /// <summary>
    /// The bill-to fields start empty, so an empty CustomerBillToAddress means the value was never
    /// set rather than that it matches the main address.
    /// </summary>
    private string _CustomerBillToAttn = string.Empty;
    private string _CustomerBillToAddress = string.Empty;
    private string _CustomerBillToCity = string.Empty;
    private string _CustomerBillToState = string.Empty;
    private string _CustomerBillToZip = string.Empty;
    private string _CustomerBillToCountry = string.Empty;

    public string CustomerNumber
    {
        get { return _CustomerNumber; }
        set { _CustomerNumber = value; }
    }
    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }
    public string Address
    {
        get { return _Address; }
        set { _Address = value; }
    }
    public string City
    {
        get { return _City; }
        set { _City = value; }
    }
    public string State
    {
        get { return _State; }
        set { _State = value; }
    }
    public string Zip
    {
        get { return _Zip; }
        set { _Zip = value; }
    }
    public string Country
    {
        get { return _Country; }
        set { _Country = value; }
    }
    public string PhoneNumber1
    {
        get { return _PhoneNumber1; }
        set { _PhoneNumber1 = value; }
    }
    public string PhoneNumber2
    {
        get { return _PhoneNumber2; }
        set { _PhoneNumber2 = value; }
    }
    public string FaxNumber
    {
        get { return _FaxNumber; }
        set { _FaxNumber = value; }
    }
    public string Website
    {
        get { return _Website; }
        set { _Website = value; }
    }
    public string MeterContactName
    {
        get { return _MeterContactName; }
        set { _MeterContactName = value; }
    }
    public string MeterContactPhone
    {
        get { return _MeterContactPhone; }
        set { _MeterContactPhone = value; }
    }
    public string MeterContactEmail
    {
        get { return _MeterContactEmail; }
        set { _MeterContactEmail = value; }
    }
    public bool IsActive
    {
        get { return _IsActive; }
        set { _IsActive = value; }
    }
    public bool IsPoRequired
    {
        get { return _IsPoRequired; }
        set { _IsPoRequired = value; }
    }
    public string InvoiceMethod
    {
        get { return _InvoiceMethod; }
        set { _InvoiceMethod = value; }
    }
    public string TaxCode
    {
        get { return _TaxCode; }
        set { _TaxCode = value; }
    }
    public string Taxable
    {
        get { return _Taxable; }
        set { _Taxable = value; }
    }
    public string ARContactName
    {
        get { return _ARContactName; }
        set { _ARContactName = value; }
    }
    public string ARContactPhone
    {
        get { return _ARContactPhone; }
        set { _ARContactPhone = value; }
    }
    public string ARContactEmail
    {
        get { return _ARContactEmail; }
        set { _ARContactEmail = value; }
    }
    public string CustomerBillToAttn
    {
        get { return _CustomerBillToAttn; }
        set { _CustomerBillToAttn = value; }
    }
    public string CustomerBillToAddress
    {
        get { return _CustomerBillToAddress; }
        set { _CustomerBillToAddress = value; }
    }
    public string CustomerBillToCity
    {
        get { return _CustomerBillToCity; }
        set { _CustomerBillToCity = value; }
    }
    public string CustomerBillToState
    {
        get { return _CustomerBillToState; }
        set { _CustomerBillToState = value; }
    }
    public string CustomerBillToZip
    {
        get { return _CustomerBillToZip; }
        set { _CustomerBillToZip = value; }
    }
    public string CustomerBillToCountry
    {
        get { return _CustomerBillToCountry; }
        set { _CustomerBillToCountry = value; }
    }
}

/// <summary>
/// Contract header with its dates, rates, billing cycles and notes, plus two child lists for
/// miscellaneous charges and base-rate escalation steps. The string fields start as "", and the
/// decimal rate starts at 0.
/// </summary>
[Serializable]
public class ContractDetail
{
    private string _ContractNumber = string.Empty;
    private string _ContractType = string.Empty;
    private string _ContractTypeDescription = string.Empty;
    private string _ContractBillCode = string.Empty;
    private string _ContractBillCodeDescription = string.Empty;
    private string _ContractStatus = string.Empty;
    /// <summary>
    /// StartDate and the three first-billing dates are non-nullable and use DateTime.MinValue as
    /// their unset value. ExpirationDate and ContractBaseRateEscalationStart are nullable and start
    /// null. Code that checks for a missing date must use the matching test for each field.
    /// </summary>
    private DateTime _StartDate = DateTime.MinValue;
    /// <summary>
    /// Null in a new instance; read it through HasValue or GetValueOrDefault, because .Value throws
    /// InvalidOperationException while it is null.
    /// </summary>
    private DateTime? _ExpirationDate;
    private DateTime _FirstBaseBillingDate = DateTime.MinValue;
    private DateTime _FirstBaseBillingPeriodStartDate = DateTime.MinValue;
    private DateTime _FirstBaseBillingPeriodEndDate = DateTime.MinValue;
    private string _BaseRateBillingCycle = string.Empty;
    private string _Type = string.Empty;
    /// <summary>
    /// A decimal that defaults to 0, so a base rate that was never set cannot be told apart from a
    /// zero rate.
    /// </summary>
    private decimal _ContractBaseRate;
    private DateTime? _ContractBaseRateEscalationStart;
    private string _OverageBillingCycle = string.Empty;
    private string _BlanketPO = string.Empty;
    /// <summary>
    /// UpdateDate is also non-nullable and defaults to DateTime.MinValue.
    /// </summary>
    private DateTime _UpdateDate = DateTime.MinValue;
    private string _ContractNotes = string.Empty;

    /// <summary>
    /// Both child lists are created empty, so charges and escalation steps can be added directly to
    /// a new ContractDetail.
    /// </summary>
    private ContractMiscChargesArray _ContractMiscChargesArray = new ContractMiscChargesArray();
    private ContractBaseRateEscalationDetailsArray _ContractBaseRateEscalationDetailsArray = new ContractBaseRateEscalationDetailsArray();

    public string ContractNumber
    {
        get { return _ContractNumber; }
        set { _ContractNumber = value; }
    }
    public string ContractType
    {
        get { return _ContractType; }
        set { _ContractType = value; }
    }
    public string ContractTypeDescription
    {
        get { return _ContractTypeDescription; }
        set { _ContractTypeDescription = value; }
    }
    public string ContractBillCode
    {
        get { return _ContractBillCode; }
        set { _ContractBillCode = value; }
    }
    public string ContractBillCodeDescription
    {
        get { return _ContractBillCodeDescription; }
        set { _ContractBillCodeDescription = value; }
    }
    public string ContractStatus
    {
        get { return _ContractStatus; }
        set { _ContractStatus = value; }
    }
    public DateTime StartDate
    {
        get { return _StartDate; }
        set { _StartDate = value; }
    }
    public DateTime? ExpirationDate
    {
        get { return _ExpirationDate; }
        set { _ExpirationDate = value; }
    }
    public DateTime FirstBaseBillingDate
    {
        get { return _FirstBaseBillingDate; }
        set { _FirstBaseBillingDate = value; }
    }
    public DateTime FirstBaseBillingPeriodStartDate
    {
        get { return _FirstBaseBillingPeriodStartDate; }
        set { _FirstBaseBillingPeriodStartDate = value; }
    }
    public DateTime FirstBaseBillingPeriodEndDate
    {
        get { return _FirstBaseBillingPeriodEndDate; }
        set { _FirstBaseBillingPeriodEndDate = value; }
    }
    public string BaseRateBillingCycle
    {
        get { return _BaseRateBillingCycle; }
        set { _BaseRateBillingCycle = value; }
    }
    public string Type
    {
        get { return _Type; }
        set { _Type = value; }
    }
    public decimal ContractBaseRate
    {
        get { return _ContractBaseRate; }
        set { _ContractBaseRate = value; }
    }
    public DateTime? ContractBaseRateEscalationStart
    {
        get { return _ContractBaseRateEscalationStart; }
        set { _ContractBaseRateEscalationStart = value; }
    }
    public string OverageBillingCycle
    {
        get { return _OverageBillingCycle; }
        set { _OverageBillingCycle = value; }
    }
    public string BlanketPO
    {
        get { return _BlanketPO; }
        set { _BlanketPO = value; }
    }
    public DateTime UpdateDate
    {
        get { return _UpdateDate; }
        set { _UpdateDate = value; }
    }
    public string ContractNotes
    {
        get { return _ContractNotes; }
        set { _ContractNotes = value; }
    }

    public ContractMiscChargesArray ContractMiscChargesArray
    {
        get { return _ContractMiscChargesArray; }
        set { _ContractMiscChargesArray = value; }
    }

    public ContractBaseRateEscalationDetailsArray ContractBaseRateEscalationDetailsArray
    {
        get { return _ContractBaseRateEscalationDetailsArray; }
        set { _ContractBaseRateEscalationDetailsArray = value; }
    }
}

/// <summary>
/// A named List&lt;ContractMiscChargesDetail&gt; with no added behavior; order and duplicates are
/// kept exactly as added.
/// </summary>
[Serializable]
public class ContractMiscChargesArray : List<ContractMiscChargesDetail>
{

}


/// <summary>
/// One miscellaneous charge line with description, quantity, rate, method and billing flags.
/// Description and Method have no initializer and start null, unlike the strings in most other
/// classes here. The six Bill* flags and BillingEnabled all default to false, and nothing in the
/// class keeps the flags mutually consistent.
/// </summary>
[Serializable]
public class ContractMiscChargesDetail
{
    private string _Description;
    /// <summary>
    /// Quantity and Rate are decimals that default to 0; no product or total is computed in this
    /// class.
    /// </summary>
    private decimal _Quantity;
    private decimal _Rate;
    private string _Method;
    private bool _BillWithBase;
    private bool _BillWithOverage;
    private bool _BillWithLease;
    private bool _BillAlways;
    private bool _BillOnlyOnce;
    private bool _BillForSpecificPeriod;
    /// <summary>
    /// Both bill dates are nullable and start null. Nothing here requires them to be set when
    /// BillForSpecificPeriod is true, or requires BillStartDate to come before BillEndDate.
    /// </summary>
    private DateTime? _BillStartDate;
    private DateTime? _BillEndDate;
    /// <summary>
    /// Null means no value was given, which is distinct from 0; read these with HasValue before
    /// using them in arithmetic.
    /// </summary>
    private decimal? _PercentMinimumAmount;
    private decimal? _PercentMaximumAmount;
    /// <summary>
    /// BillingEnabled defaults to false like the other flags.
    /// </summary>
    private bool _BillingEnabled;
    private List<KeyValuePair<string, string>> _additionalParameters;
    public string Description
    {
        get { return _Description; }
        set { _Description = value; }
    }
    public decimal Quantity
    {
        get { return _Quantity; }
        set { _Quantity = value; }
    }
    public decimal Rate
    {
        get { return _Rate; }
        set { _Rate = value; }
    }
    public string Method
    {
        get { return _Method; }
        set { _Method = value; }
    }
    public bool BillWithBase
    {
        get { return _BillWithBase; }
        set { _BillWithBase = value; }
    }
    public bool BillWithOverage
    {
        get { return _BillWithOverage; }
        set { _BillWithOverage = value; }
    }
    public bool BillWithLease
    {
        get { return _BillWithLease; }
        set { _BillWithLease = value; }
    }
    public bool BillAlways
    {
        get { return _BillAlways; }
        set { _BillAlways = value; }
    }
    public bool BillOnlyOnce
    {
        get { return _BillOnlyOnce; }
        set { _BillOnlyOnce = value; }
    }
    public bool BillForSpecificPeriod
    {
        get { return _BillForSpecificPeriod; }
        set { _BillForSpecificPeriod = value; }
    }
    public DateTime? BillStartDate
    {
        get { return _BillStartDate; }
        set { _BillStartDate = value; }
    }
    public DateTime? BillEndDate
    {
        get { return _BillEndDate; }
        set { _BillEndDate = value; }
    }
    public decimal? PercentMinimumAmount
    {
        get { return _PercentMinimumAmount; }
        set { _PercentMinimumAmount = value; }
    }
    public decimal? PercentMaximumAmount
    {
        get { return _PercentMaximumAmount; }
        set { _PercentMaximumAmount = value; }
    }
    public bool BillingEnabled
    {
        get { return _BillingEnabled; }
        set { _BillingEnabled = value; }
    }

    // --add prop
    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        // This class exposes the list as "_AdditionalParameters", while meterReadings,
        // MeterReadingResponse and GetContractDetailResponse use "AdditionalParameters".
        // Name-based code must use the exact spelling for each class.
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}


/// <summary>
/// A named List&lt;EscalationDetail&gt; used for contract-level base-rate escalation steps.
/// </summary>
[Serializable]
public class ContractBaseRateEscalationDetailsArray : List<EscalationDetail>
{

}


/// <summary>
/// One escalation step. The same type fills both ContractBaseRateEscalationDetailsArray and
/// EquipmentBaseRateEscalationDetailsArray, so adding or changing a member here affects both lists.
/// </summary>
[Serializable]
public class EscalationDetail
{
    /// <summary>
    /// Cycle is an int that defaults to 0; no ordering or uniqueness of cycles is enforced by the
    /// lists that hold these steps.
    /// </summary>
    private int _Cycle;
    private string _Method = string.Empty;
    /// <summary>
    /// Amount and Rounding default to 0, and Method defaults to ""; this class does not apply the
    /// escalation or the rounding.
    /// </summary>
    private decimal _Amount;
    private decimal _Rounding;
    private List<KeyValuePair<string, string>> _additionalParameters;

    public int Cycle
    {
        get { return _Cycle; }
        set { _Cycle = value; }
    }
    public string Method
    {
        get { return _Method; }
        set { _Method = value; }
    }
    public decimal Amount
    {
        get { return _Amount; }
        set { _Amount = value; }
    }
    public decimal Rounding
    {
        get { return _Rounding; }
        set { _Rounding = value; }
    }

    // --add prop
    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        // Same underscore-prefixed name as in ContractMiscChargesDetail; the list is null until
        // assigned.
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}


/// <summary>
/// A named List&lt;ContractEquipment&gt;, one entry per piece of equipment on the contract.
/// </summary>
[Serializable]
public class ContractEquipmentsArray : List<ContractEquipment>
{

}


/// <summary>
/// Ties one piece of equipment to its contract billing terms and its meters. All three children are
/// created in the field initializers, so EquipmentDetail.AssetId,
/// ContractEquipmentDetail.EquipmentBaseRate and EquipmentMetersArray.Count can be read on a new
/// instance without null checks.
/// </summary>
[Serializable]
public class ContractEquipment
{
    private EquipmentDetail _EquipmentDetail = new EquipmentDetail();
    private ContractEquipmentDetail _ContractEquipmentDetail = new ContractEquipmentDetail();
    private EquipmentMetersArray _EquipmentMetersArray = new EquipmentMetersArray();
    // declare
    private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;

    // --add prop
    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }

    public EquipmentDetail EquipmentDetail
    {
        // Returns the live child object, so setting fields on the result changes this
        // ContractEquipment directly.
        get { return _EquipmentDetail; }
        set { _EquipmentDetail = value; }
    }

    public ContractEquipmentDetail ContractEquipmentDetail
    {
        get { return _ContractEquipmentDetail; }
        set { _ContractEquipmentDetail = value; }
    }

    public EquipmentMetersArray EquipmentMetersArray
    {
        get { return _EquipmentMetersArray; }
        set { _EquipmentMetersArray = value; }
    }
}


/// <summary>
/// Describes the physical equipment: identity, make and model, condition, install date, location
/// and meter contact. Every string starts as "", IsActive starts false, and InstallDate starts
/// null.
/// </summary>
[Serializable]
public class EquipmentDetail
{
    private string _AssetId = string.Empty;
    private string _SerialNumber = string.Empty;
    private string _Make = string.Empty;
    private string _Model = string.Empty;
    private string _ItemDescription = string.Empty;
    private string _Condition = string.Empty;
    private bool _IsActive;
    /// <summary>
    /// Nullable install date, so an unknown date stays null instead of taking DateTime.MinValue as
    /// the contract-level dates do.
    /// </summary>
    private DateTime? _InstallDate;
    private string _LocationNumber = string.Empty;
    private string _LocationAddress = string.Empty;
    private string _LocationCity = string.Empty;
    private string _LocationState = string.Empty;
    private string _LocationZip = string.Empty;
    private string _LocationCountry = string.Empty;
    private string _LocationRemarks = string.Empty;
    /// <summary>
    /// These meter contact fields are per equipment and are separate from the customer-level meter
    /// contact fields in ContractCustomerDetail.
    /// </summary>
    private string _MeterContactName = string.Empty;
    private string _MeterContactPhone = string.Empty;
    private string _MeterContactEmail = string.Empty;


    public string AssetId
    {
        get { return _AssetId; }
        set { _AssetId = value; }
    }
    public string SerialNumber
    {
        get { return _SerialNumber; }
        set { _SerialNumber = value; }
    }
    public string Make
    {
        get { return _Make; }
        set { _Make = value; }
    }
    public string Model
    {
        get { return _Model; }
        set { _Model = value; }
    }
    public string ItemDescription
    {
        get { return _ItemDescription; }
        set { _ItemDescription = value; }
    }
    public bool IsActive
    {
        get { return _IsActive; }
        set { _IsActive = value; }
    }
    public string Condition
    {
        get { return _Condition; }
        set { _Condition = value; }
    }
    public DateTime? InstallDate
    {
        get { return _InstallDate; }
        set { _InstallDate = value; }
    }
    public string LocationNumber
    {
        get { return _LocationNumber; }
        set { _LocationNumber = value; }
    }
    public string LocationAddress
    {
        get { return _LocationAddress; }
        set { _LocationAddress = value; }
    }
    public string LocationCity
    {
        get { return _LocationCity; }
        set { _LocationCity = value; }
    }
    public string LocationState
    {
        get { return _LocationState; }
        set { _LocationState = value; }
    }
    public string LocationZip
    {
        get { return _LocationZip; }
        set { _LocationZip = value; }
    }
    public string LocationCountry
    {
        get { return _LocationCountry; }
        set { _LocationCountry = value; }
    }
    public string LocationRemarks
    {
        get { return _LocationRemarks; }
        set { _LocationRemarks = value; }
    }
    public string MeterContactName
    {
        get { return _MeterContactName; }
        set { _MeterContactName = value; }
    }
    public string MeterContactPhone
    {
        get { return _MeterContactPhone; }
        set { _MeterContactPhone = value; }
    }
    public string MeterContactEmail
    {
        get { return _MeterContactEmail; }
        set { _MeterContactEmail = value; }
    }
}


/// <summary>
/// Per-equipment billing terms: the base billing window, base rate, escalation start and escalation
/// steps. Its dates are all nullable, unlike ContractDetail's first-billing dates, so a missing
/// date is null here.
/// </summary>
[Serializable]
public class ContractEquipmentDetail
{
    private DateTime? _StartBaseBillingDate;
    private DateTime? _EndBaseBillingDate;
    /// <summary>
    /// Defaults to 0, so an unset equipment base rate is indistinguishable from a zero rate.
    /// </summary>
    private decimal _EquipmentBaseRate;
    private DateTime? _EquipmentBaseEscalationStart;
    /// <summary>
    /// Created empty, so escalation steps can be added to a new instance without creating the list
    /// first.
    /// </summary>
    private EquipmentBaseRateEscalationDetailsArray _EquipmentBaseRateEscalationDetailsArray = new EquipmentBaseRateEscalationDetailsArray();


    public DateTime? StartBaseBillingDate
    {
        get { return _StartBaseBillingDate; }
        set { _StartBaseBillingDate = value; }
    }
    public DateTime? EndBaseBillingDate
    {
        get { return _EndBaseBillingDate; }
        set { _EndBaseBillingDate = value; }
    }
    public decimal EquipmentBaseRate
    {
        get { return _EquipmentBaseRate; }
        set { _EquipmentBaseRate = value; }
    }
    public DateTime? EquipmentBaseEscalationStart
    {
        get { return _EquipmentBaseEscalationStart; }
        set { _EquipmentBaseEscalationStart = value; }
    }

    public EquipmentBaseRateEscalationDetailsArray EquipmentBaseRateEscalationDetailsArray
    {
        get { return _EquipmentBaseRateEscalationDetailsArray; }
        set { _EquipmentBaseRateEscalationDetailsArray = value; }
    }
}


/// <summary>
/// Also a List&lt;EscalationDetail&gt;, but a distinct type from
/// ContractBaseRateEscalationDetailsArray. A value of one cannot be assigned to a property typed as
/// the other, even though they hold the same items.
/// </summary>
[Serializable]
public class EquipmentBaseRateEscalationDetailsArray : List<EscalationDetail>
{

}


/// <summary>
/// A named List&lt;EquipmentMeters&gt;, one entry per meter on a piece of equipment.
/// </summary>
[Serializable]
public class EquipmentMetersArray : List<EquipmentMeters>
{

}


/// <summary>
/// State of one meter on a piece of equipment: type, description, starting reading, current reading
/// and source, estimate flag, average volume and active flag. The readings and dates are nullable
/// so that "not recorded" stays distinct from zero. MeterType and MeterDescription start as "".
/// </summary>
[Serializable]
public class EquipmentMeters
{
    private string _MeterType = string.Empty;
    private string _MeterDescription = string.Empty;
    /// <summary>
    /// Null until set; for example, a meter with no start reading has StartMeterReading.HasValue ==
    /// false, while one that started at zero holds 0.
    /// </summary>
    private decimal? _StartMeterReading;
    private DateTime? _StartMeterDate;
    private string _CurrentMeterSource = string.Empty;
    /// <summary>
    /// Display and actual current readings are kept as two independent nullable values, and nothing
    /// here keeps them in step.
    /// </summary>
    private decimal? _CurrentMeterReadingDisplay;
    private decimal? _CurrentMeterReadingActual;
    private DateTime? _CurrentMeterReadingDate;
    /// <summary>
    /// Defaults to false, so a reading that was never flagged reads as not estimated.
    /// </summary>
    private bool _CurrentMeterReadingIsEstimate;
    /// <summary>
    /// Nullable, so an unknown average volume is null rather than 0.
    /// </summary>
    private decimal? _AverageMonthlyVolume;
    private bool _IsActive;

    // declare
    private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;


    public string MeterType
    {
        get { return _MeterType; }
        set { _MeterType = value; }
    }
    public string MeterDescription
    {
        get { return _MeterDescription; }
        set { _MeterDescription = value; }
    }
    public decimal? StartMeterReading
    {
        get { return _StartMeterReading; }
        set { _StartMeterReading = value; }
    }
    public DateTime? StartMeterDate
    {
        get { return _StartMeterDate; }
        set { _StartMeterDate = value; }
    }
    public string CurrentMeterSource
    {
        get { return _CurrentMeterSource; }
        set { _CurrentMeterSource = value; }
    }
    public decimal? CurrentMeterReadingDisplay
    {
        get { return _CurrentMeterReadingDisplay; }
        set { _CurrentMeterReadingDisplay = value; }
    }
    public decimal? CurrentMeterReadingActual
    {
        get { return _CurrentMeterReadingActual; }
        set { _CurrentMeterReadingActual = value; }
    }
    public DateTime? CurrentMeterReadingDate
    {
        get { return _CurrentMeterReadingDate; }
        set { _CurrentMeterReadingDate = value; }
    }
    public bool CurrentMeterReadingIsEstimate
    {
        get { return _CurrentMeterReadingIsEstimate; }
        set { _CurrentMeterReadingIsEstimate = value; }
    }
    public decimal? AverageMonthlyVolume
    {
        get { return _AverageMonthlyVolume; }
        set { _AverageMonthlyVolume = value; }
    }
    public bool IsActive
    {
        get { return _IsActive; }
        set { _IsActive = value; }
    }

    // --add prop
    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        // Null until assigned, and uses the underscore-prefixed property name like
        // ContractEquipment.
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}


/// <summary>
/// A named List&lt;ContractMeterGroup&gt; held by GetContractDetailResponse.
/// </summary>
[Serializable]
public class ContractMeterGroupsArray : List<ContractMeterGroup>
{

}


/// <summary>
/// One meter group on the contract, with its ID, name, covered copies, overage settings, base rate
/// and four child lists. The two escalation starts are nullable, while the ID, covered copies and
/// base rate are numeric and default to 0.
/// </summary>
[Serializable]
public class ContractMeterGroup
{
    /// <summary>
    /// Defaults to 0, and no uniqueness across groups in a ContractMeterGroupsArray is enforced.
    /// </summary>
    private int _MeterGroupID;
    private string _MeterGroupName = string.Empty;
    private string _MeterGroupDescription = string.Empty;
    /// <summary>
    /// A decimal that defaults to 0, so an unset covered-copies value reads as zero.
    /// </summary>
    private decimal _CoveredCopies;
    /// <summary>
    /// Defaults to "", so an empty string is the unset value for this override rather than null.
    /// </summary>
    private string _OverageBillingCycleOverride = string.Empty;
    private DateTime? _OverageRateEscalationStart;
    private decimal _MeterGroupBaseRate;
    private DateTime? _MeterBaseRateEscalationStart;
    /// <summary>
    /// All four child lists are created here, so items can be added to them on a new group without
    /// null checks. Assigning a list through its property shares the caller's instance.
    /// </summary>
    private OverageRateTiersArray _OverageRateTiersArray = new OverageRateTiersArray();
    private OverageRateEscalationDetailsArray _OverageRateEscalationDetailsArray = new OverageRateEscalationDetailsArray();
    private MeterGroupMetersArray _MeterGroupMetersArray = new MeterGroupMetersArray();
    private MeterBaseRateEscalationDetailsArray _MeterBaseRateEscalationDetailsArray = new MeterBaseRateEscalationDetailsArray();

    // declare
    private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;

    public int MeterGroupID
    {
        get { return _MeterGroupID; }
        set { _MeterGroupID = value; }
    }
    public string MeterGroupName
    {
        get { return _MeterGroupName; }
        set { _MeterGroupName = value; }
    }
    public string MeterGroupDescription
    {
        get { return _MeterGroupDescription; }
        set { _MeterGroupDescription = value; }
    }
    public decimal CoveredCopies
    {
        get { return _CoveredCopies; }
        set { _CoveredCopies = value; }
    }
    public string OverageBillingCycleOverride
    {
        get { return _OverageBillingCycleOverride; }
        set { _OverageBillingCycleOverride = value; }
    }
    public DateTime? OverageRateEscalationStart
    {
        get { return _OverageRateEscalationStart; }
        set { _OverageRateEscalationStart = value; }
    }
    public decimal MeterGroupBaseRate
    {
        get { return _MeterGroupBaseRate; }
        set { _MeterGroupBaseRate = value; }
    }
    public DateTime? MeterBaseRateEscalationStart
    {
        get { return _MeterBaseRateEscalationStart; }
        set { _MeterBaseRateEscalationStart = value; }
    }

    public OverageRateTiersArray OverageRateTiersArray
    {
        get { return _OverageRateTiersArray; }
        set { _OverageRateTiersArray = value; }
    }

    public OverageRateEscalationDetailsArray OverageRateEscalationDetailsArray
    {
        get { return _OverageRateEscalationDetailsArray; }
        set { _OverageRateEscalationDetailsArray = value; }
    }

    public MeterGroupMetersArray MeterGroupMetersArray
    {
        get { return _MeterGroupMetersArray; }
        set { _MeterGroupMetersArray = value; }
    }

    public MeterBaseRateEscalationDetailsArray MeterBaseRateEscalationDetailsArray
    {
        get { return _MeterBaseRateEscalationDetailsArray; }
        set { _MeterBaseRateEscalationDetailsArray = value; }
    }

    // --add prop
    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        // Same lazy-null pattern as the other _AdditionalParameters properties: the list stays
        // null until assigned.
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}


/// <summary>
/// A named List&lt;OverageRateTier&gt; held by ContractMeterGroup.OverageRateTiersArray. It starts
/// empty in every new group.
/// </summary>
[Serializable]
public class OverageRateTiersArray : List<OverageRateTier>
{

}

#endregion
