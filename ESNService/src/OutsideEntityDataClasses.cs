/*
 * Defines plain serializable data records, each paired with an empty List<T> subclass that holds
 * many of them: equipment and customer rows, service-call and work-order details with their labor,
 * materials, repair, problem and hold-code lists, and several status/response wrappers. A wrapper
 * object carries a Status/StatusDescription pair beside a list of records, and some records nest
 * further lists, so data flows top-down from wrapper to list to record to sub-list. No member has
 * logic beyond storing a value. Callers must not assume fields are non-null: some classes
 * initialize strings and lists, others leave them null, as noted per class.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Flat equipment record whose every property reads and writes its own field with no validation, so
/// null, empty or malformed values are stored as given. Because the type is [Serializable], runtime
/// formatters such as BinaryFormatter copy the private fields by name, so renaming a field changes
/// that stored form even when the public property stays the same.
/// </summary>
[Serializable]
public class privilixEquipmentArray
{
    /// <summary>
    /// String fields start as string.Empty rather than null, so a freshly created record can be
    /// trimmed, compared or concatenated without a null check until a caller assigns null through a
    /// setter.
    /// </summary>
    private string assetID = string.Empty;
    private string equipmentNumber = string.Empty;
    private string customerNumber = string.Empty;
    private string contractType = string.Empty;
    private string billCode = string.Empty;
    private string billCodeDescription = string.Empty;
    /// <summary>
    /// Both bool fields default to false, so a new record reads as inactive and out of contract
    /// until a caller sets them; nothing links IsContractActive to IsActive or to
    /// ContractExpiration.
    /// </summary>
    private bool isContractActive;
    /// <summary>
    /// The DateTime fields start at DateTime.MinValue, the same value default(DateTime) gives, so
    /// code that needs to tell an unset date from a real one compares against DateTime.MinValue
    /// rather than null.
    /// </summary>
    private DateTime contractExpiration = DateTime.MinValue;
    private DateTime meterDueDate = DateTime.MinValue;
    private string makeDescription = string.Empty;
    private string modelDescription = string.Empty;
    private string serialNumber = string.Empty;
    /// <summary>
    /// The MAC and IP addresses are stored as free text, with no parsing or format check, so any
    /// string, including an empty one, is accepted.
    /// </summary>
    private string macAddress = string.Empty;
    private string ipAddress = string.Empty;
    private DateTime installDate = DateTime.MinValue;
    private string location = string.Empty;
    private string contact = string.Empty;
    private string contactEmail = string.Empty;
    private string contactPhone = string.Empty;
    private string address = string.Empty;
    private string city = string.Empty;
    private string state = string.Empty;
    private string zip = string.Empty;
    private bool isActive;

    /// <summary>
    /// All properties in this class are simple pass-throughs to the matching field; reading returns
    /// exactly what was last written or the initial value above.
    /// </summary>
    public string AssetID
    {
        get { return assetID; }
        set { assetID = value; }
    }

    public string EquipmentNumber
    {
        get { return equipmentNumber; }
        set { equipmentNumber = value; }
    }

    public string CustomerNumber
    {
        get { return customerNumber; }
        set { customerNumber = value; }
    }

    public string ContractType
    {
        get { return contractType; }
        set { contractType = value; }
    }

    public string BillCode
    {
        get { return billCode; }
        set { billCode = value; }
    }

    public string BillCodeDescription
    {
        get { return billCodeDescription; }
        set { billCodeDescription = value; }
    }

    public bool IsContractActive
    {
        get { return isContractActive; }
        set { isContractActive = value; }
    }

    public DateTime ContractExpiration
    {
        get { return contractExpiration; }
        set { contractExpiration = value; }
    }

    public DateTime MeterDueDate
    {
        get { return meterDueDate; }
        set { meterDueDate = value; }
    }

    public string MakeDescription
    {
        get { return makeDescription; }
        set { makeDescription = value; }
    }

    public string ModelDescription
    {
        get { return modelDescription; }
        set { modelDescription = value; }
    }

    public string SerialNumber
    {
        get { return serialNumber; }
        set { serialNumber = value; }
    }

    public string MACAddress
    {
        get { return macAddress; }
        set { macAddress = value; }
    }

    public string IPAddress
    {
        get { return ipAddress; }
        set { ipAddress = value; }
    }

    public DateTime InstallDate
    {
        get { return installDate; }
        set { installDate = value; }
    }

    public string Location
    {
        get { return location; }
        set { location = value; }
    }

    public string Contact
    {
        get { return contact; }
        set { contact = value; }
    }

    public string ContactEmail
    {
        get { return contactEmail; }
        set { contactEmail = value; }
    }

    public string ContactPhone
    {
        get { return contactPhone; }
        set { contactPhone = value; }
    }

    public string Address
    {
        get { return address; }
        set { address = value; }
    }

    public string City
    {
        get { return city; }
        set { city = value; }
    }

    public string State
    {
        get { return state; }
        set { state = value; }
    }

    public string Zip
    {
        get { return zip; }
        set { zip = value; }
    }

    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }
}

/// <summary>
/// Collection of privilixCustomerList wrappers. The type name differs from its element type only by
/// letter case; C# treats them as two distinct classes, so an IDE completion or a case slip selects
/// a different type.
/// </summary>
[Serializable]
public class PRIVILIXCustomerList : List<privilixCustomerList>
{
}

[Serializable]
public class privilixCustomerList
{
    /// <summary>
    /// Created with the object, so CustomerArray is an empty list, not null, on a new wrapper;
    /// callers can Add to it or enumerate it directly unless something assigns null through the
    /// setter.
    /// </summary>
    private PRIVILIXCustomerArray customerArray = new PRIVILIXCustomerArray();
    /// <summary>
    /// Status and StatusDescription start as empty strings and sit beside the customer list;
    /// nothing in the class sets or checks them, so their meaning comes entirely from whoever fills
    /// them.
    /// </summary>
    private string status = string.Empty;
    private string statusDescription = string.Empty;

    public PRIVILIXCustomerArray CustomerArray
    {
        get { return customerArray; }
        set { customerArray = value; }
    }
    public string Status
    {
        get { return status; }
        set { status = value; }
    }
    public string StatusDescription
    {
        get { return statusDescription; }
        set { statusDescription = value; }
    }
}


/// <summary>
/// List of customer rows; again the collection and element types differ only by case
/// (PRIVILIXCustomerArray holds privilixCustomerArray).
/// </summary>
[Serializable]
public class PRIVILIXCustomerArray : List<privilixCustomerArray> { }

[Serializable]
public class privilixCustomerArray
{
    /// <summary>
    /// Unlike privilixEquipmentArray, these strings have no initializer and start null, so check for
    /// null before trimming or comparing them.
    /// </summary>
    private string customerNumber;
    private string customerName;
    /// <summary>
    /// Defaults to false, so a customer row reads as inactive until set.
    /// </summary>
    private bool isActive;
    

    public string CustomerNumber
    {
        get { return customerNumber; }
        set { customerNumber = value; }
    }
    public string CustomerName
    {
        get { return customerName; }
        set { customerName = value; }
    }
    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }
}

/// <summary>
/// Collection of getServiceCallsByWorkOrder wrappers, with the same case-only naming pattern as the
/// other pairs in this file.
/// </summary>
[Serializable]
public class GetServiceCallsByWorkOrder : List<getServiceCallsByWorkOrder>
{
}


[Serializable]
public class getServiceCallsByWorkOrder
{
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
    /// <summary>
    /// Unlike the two status strings, this list has no initializer and starts null, so a new
    /// wrapper must have _ServiceCallsArray assigned before anything is added to or read from it.
    /// </summary>
    private ServiceCallsByWorkOrderArray _serviceCallsArray;


    /// <summary>
    /// Property and field names here differ only by the case of the letter after the underscore
    /// (_ServiceCallsArray versus _serviceCallsArray); inside the class a case slip reaches the
    /// field directly and compiles without warning.
    /// </summary>
    public ServiceCallsByWorkOrderArray _ServiceCallsArray
    {
        get { return _serviceCallsArray; }
        set { _serviceCallsArray = value; }
    }
    public string _Status
    {
        get { return _status; }
        set { _status = value; }
    }

    public string _StatusDescription
    {
        get { return _statusDescription; }
        set { _statusDescription = value; }
    }
}


/// <summary>
/// List of work-order groups, each grouping one set of call-detail, labor, materials, repair,
/// problem and hold-code lists.
/// </summary>
[Serializable]
public class ServiceCallsByWorkOrderArray : List<serviceCallsByWorkOrderArray> { }

[Serializable]
public class serviceCallsByWorkOrderArray
{
    /// <summary>
    /// All six list fields are filled by the constructor below, so they start empty rather than
    /// null on any instance built through it.
    /// </summary>
    private WOCallDetailArray _callDetailArray;
    private WOCallLaborArray _callLaborArray;
    private WOMaterialsUsedArray _materialsUsedArray;
    private WORepairCodesArray _repairCodesArray;
    private WOProblemCodesArray _problemCodesArray;
    private WOHoldCodesArray _holdCodesArray;


    public WOCallDetailArray CallDetailArray
    {
        get { return _callDetailArray; }
        set { _callDetailArray = value; }
    }

    public WOCallLaborArray CallLaborArray
    {
        get { return _callLaborArray; }
        set { _callLaborArray = value; }
    }

    public WOMaterialsUsedArray MaterialsUsedArray
    {
        get { return _materialsUsedArray; }
        set { _materialsUsedArray = value; }
    }

    public WORepairCodesArray RepairCodesArray
    {
        get { return _repairCodesArray; }
        set { _repairCodesArray = value; }
    }

    public WOProblemCodesArray ProblemCodesArray
    {
        get { return _problemCodesArray; }
        set { _problemCodesArray = value; }
    }

    public WOHoldCodesArray HoldCodesArray
    {
        get { return _holdCodesArray; }
        set { _holdCodesArray = value; }
    }

    /// <summary>
    /// Assigns all six lists through their property setters, which here is the same as writing the
    /// fields. Any code that constructs the object, directly or through a serializer that runs this
    /// parameterless constructor, gets empty lists it can add to or enumerate without null checks;
    /// a later setter call with null undoes that.
    /// </summary>
    public serviceCallsByWorkOrderArray()
    {
        CallDetailArray = new WOCallDetailArray();
        CallLaborArray = new WOCallLaborArray();
        MaterialsUsedArray = new WOMaterialsUsedArray();
        RepairCodesArray = new WORepairCodesArray();
        ProblemCodesArray = new WOProblemCodesArray();
        HoldCodesArray = new WOHoldCodesArray();
    }

}


/// <summary>
/// List of call-detail rows held by serviceCallsByWorkOrderArray.CallDetailArray.
/// </summary>
[Serializable]
public class WOCallDetailArray : List<woCallDetail> { }

/// <summary>
/// Flat call-detail record. None of its string fields has an initializer, so each is null until
/// set, unlike the string.Empty defaults in privilixEquipmentArray.
/// </summary>
[Serializable]
public class woCallDetail
{
    /// <summary>
    /// Both dates default to DateTime.MinValue until assigned; there is no nullable marker for a
    /// missing date here, so unset and real values are told apart by comparing against
    /// DateTime.MinValue.
    /// </summary>
    private DateTime _callDate;
    private DateTime _dueDate;
    /// <summary>
    /// Two independent code/description pairs exist, one for work-order status and one for call
    /// status; nothing keeps a code in step with its description or with the other pair.
    /// </summary>
    private string _workOrderStatusCode;
    private string _workOrderStatusCodeDesc;
    private string _statusCode;
    private string _statusCodeDescription;
    private string _equipmentNumber;
    private string _model;
    private string _serialNumber;
    /// <summary>
    /// Contact data appears in several independent groups (equipment contact, caller contact, and
    /// the plain _phone/_email at the end); the class does not link or fill one from another.
    /// </summary>
    private string _equipmentContact;
    private string _equipmentContactPhone;
    private string _callerContact;
    private string _callerContactName;
    private string _callerContactPhone;
    private string _callerContactEmail;
    private string _technicianNumber;
    private string _technicianName;
    /// <summary>
    /// Equipment location and customer address are separate field sets, so the site of the machine
    /// and the customer's own address can differ within one record.
    /// </summary>
    private string _equipmentAddress;
    private string _equipmentCity;
    private string _equipmentState;
    private string _equipmentZip;
    private string _caller;
    private string _description;
    private string _cancelCode;
    private string _cancelDescription;
    private string _callType;
    private string _callTypeDescription;
    private string _customerNumber;
    private string _customerName;
    private string _customerAddress;
    private string _customerCity;
    private string _customerState;
    private string _customerZip;
    private string _phone;
    private string _email;

    public DateTime _CallDate
    {
        get { return _callDate; }
        set { _callDate = value; }
    }
    public DateTime _DueDate
    {
        get { return _dueDate; }
        set { _dueDate = value; }
    }
    public string _WorkOrderStatusCode
    {
        get { return _workOrderStatusCode; }
        set { _workOrderStatusCode = value; }
    }
    public string _WorkOrderStatusCodeDesc
    {
        get { return _workOrderStatusCodeDesc; }
        set { _workOrderStatusCodeDesc = value; }
    }
    public string _StatusCode
    {
        get { return _statusCode; }
        set { _statusCode = value; }
    }
    public string _StatusCodeDescription
    {
        get { return _statusCodeDescription; }
        set { _statusCodeDescription = value; }
    }
    public string _EquipmentNumber
    {
        get { return _equipmentNumber; }
        set { _equipmentNumber = value; }
    }
    public string _Model
    {
        get { return _model; }
        set { _model = value; }
    }
    public string _SerialNumber
    {
        get { return _serialNumber; }
        set { _serialNumber = value; }
    }
    public string _EquipmentContact
    {
        get { return _equipmentContact; }
        set { _equipmentContact = value; }
    }
    public string _EquipmentContactPhone
    {
        get { return _equipmentContactPhone; }
        set { _equipmentContactPhone = value; }
    }
    public string _CallerContact
    {
        get { return _callerContact; }
        set { _callerContact = value; }
    }
    public string _CallerContactName
    {
        get { return _callerContactName; }
        set { _callerContactName = value; }
    }
    public string _CallerContactPhone
    {
        get { return _callerContactPhone; }
        set { _callerContactPhone = value; }
    }
    public string _CallerContactEmail
    {
        get { return _callerContactEmail; }
        set { _callerContactEmail = value; }
    }
    public string _TechnicianNumber
    {
        get { return _technicianNumber; }
        set { _technicianNumber = value; }
    }
    public string _TechnicianName
    {
        get { return _technicianName; }
        set { _technicianName = value; }
    }
    public string _EquipmentAddress
    {
        get { return _equipmentAddress; }
        set { _equipmentAddress = value; }
    }
    public string _EquipmentCity
    {
        get { return _equipmentCity; }
        set { _equipmentCity = value; }
    }
    public string _EquipmentState
    {
        get { return _equipmentState; }
        set { _equipmentState = value; }
    }
    public string _EquipmentZip
    {
        get { return _equipmentZip; }
        set { _equipmentZip = value; }
    }
    public string _Caller
    {
        get { return _caller; }
        set { _caller = value; }
    }
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
    public string _CancelCode
    {
        get { return _cancelCode; }
        set { _cancelCode = value; }
    }
    public string _CancelDescription
    {
        get { return _cancelDescription; }
        set { _cancelDescription = value; }
    }
    public string _CallType
    {
        get { return _callType; }
        set { _callType = value; }
    }
    public string _CallTypeDescription
    {
        get { return _callTypeDescription; }
        set { _callTypeDescription = value; }
    }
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
    public string _CustomerAddress
    {
        get { return _customerAddress; }
        set { _customerAddress = value; }
    }
    public string _CustomerCity
    {
        get { return _customerCity; }
        set { _customerCity = value; }
    }
    public string _CustomerState
    {
        get { return _customerState; }
        set { _customerState = value; }
    }
    public string _CustomerZip
    {
        get { return _customerZip; }
        set { _customerZip = value; }
    }
    public string _Phone
    {
        get { return _phone; }
        set { _phone = value; }
    }
    public string _Email
    {
        get { return _email; }
        set { _email = value; }
    }

}


/// <summary>
/// List of labor rows held by serviceCallsByWorkOrderArray.CallLaborArray.
/// </summary>
[Serializable]
public class WOCallLaborArray : List<woCallLabor> { }

/// <summary>
/// Labor timestamps with no ordering check: dispatch, arrival and departure can be stored in any
/// order. Elapsed time comes from plain subtraction, e.g. arrival 09:00 and departure 10:30 give a
/// TimeSpan of 1.5 hours, while an unset arrival of DateTime.MinValue makes the same subtraction
/// span about two thousand years.
/// </summary>
[Serializable]
public class woCallLabor
{
    private DateTime _arrivalDate;
    private DateTime _dispatchDate;
    private DateTime _departureDate;

    public DateTime _ArrivalDate
    {
        get { return _arrivalDate; }
        set { _arrivalDate = value; }
    }

    public DateTime _DispatchDate
    {
        get { return _dispatchDate; }
        set { _dispatchDate = value; }
    }
    public DateTime _DepartureDate
    {
        get { return _departureDate; }
        set { _departureDate = value; }
    }
}

/// <summary>
/// List of material rows held by serviceCallsByWorkOrderArray.MaterialsUsedArray.
/// </summary>
[Serializable]
public class WOMaterialsUsedArray : List<woMaterialsUsed> { }

[Serializable]
public class woMaterialsUsed
{
    private string _item;
    /// <summary>
    /// Quantity is a double, so fractional amounts such as 0.5 fit, but sums are binary floating
    /// point: adding 0.1 and 0.2 does not compare equal to 0.3, so totals need rounding or a
    /// tolerance before exact comparison.
    /// </summary>
    private double _quantity;
    private string _description;

    public string _Item
    {
        get { return _item; }
        set { _item = value; }
    }

    public double _Quantity
    {
        get { return _quantity; }
        set { _quantity = value; }
    }

    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
}

/// <summary>
/// List of repair rows; each row stores its code in _ResolutionCode, not in a field named after the
/// class.
/// </summary>
[Serializable]
public class WORepairCodesArray : List<woRepairCodes>
{
}

[Serializable]
public class woRepairCodes
{
    private string _resolutionCode;
    private string _description;

    public string _ResolutionCode
    {
        get { return _resolutionCode; }
        set { _resolutionCode = value; }
    }
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
}

/// <summary>
/// List of problem-code rows, each a code plus a description.
/// </summary>
[Serializable]
public class WOProblemCodesArray : List<woProblemCodes>
{
}

[Serializable]
public class woProblemCodes
{
    private string _problemCode;
    private string _description;

    public string _ProblemCode
    {
        get { return _problemCode; }
        set { _problemCode = value; }
    }
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
}

[Serializable]
public class WOHoldCodesArray : List<woHoldCodes>
{
}

/// <summary>
/// Hold-code row for the work-order family. The field without an access modifier is still private,
/// since that is the default for class members.
/// </summary>
[Serializable]
public class woHoldCodes
{
    string _holdCode;
    private string _description;
    /// <summary>
    /// Set and release times are nullable, unlike the plain DateTime fields elsewhere in this file,
    /// so a missing time is null rather than DateTime.MinValue; check HasValue before reading
    /// Value, which throws InvalidOperationException when empty.
    /// </summary>
    private DateTime? _setTime;
    private DateTime? _releaseTime;

    /// <summary>
    /// Property order here (_Description before _HoldCode) differs from holdCodes2; both classes
    /// expose the same four members.
    /// </summary>
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }

    public string _HoldCode
    {
        get { return _holdCode; }
        set { _holdCode = value; }
    }

    public DateTime? _SetTime
    {
        get { return _setTime; }
        set { _setTime = value; }
    }

    public DateTime? _ReleaseTime
    {
        get { return _releaseTime; }
        set { _releaseTime = value; }
    }

}

/// <summary>
/// Collection of getServiceCall2 rows, one per service call.
/// </summary>
[Serializable]
public class GetServiceCall2 : List<getServiceCall2>
{
}


/// <summary>
/// Single service call with its detail fields stored directly on the object instead of in a nested
/// call-detail list as serviceCallsByWorkOrderArray does. Compared with woCallDetail it adds a
/// close date, work-order number, hold and incomplete codes, and a status pair, but has no
/// work-order status code fields.
/// </summary>
[Serializable]
public class getServiceCall2
{
    private DateTime _callDate;
    /// <summary>
    /// Close, call and due dates all default to DateTime.MinValue until assigned.
    /// </summary>
    private DateTime _closeDate;
    private DateTime _dueDate;
    private string _statusCode;
    private string _statusCodeDescription;
    private string _equipmentNumber;
    private string _model;
    private string _serialNumber;
    private string _equipmentContact;
    private string _equipmentContactPhone;
    private string _callerContact;
    private string _callerContactName;
    private string _callerContactPhone;
    private string _callerContactEmail;
    private string _workOrderNumber;
    private string _technicianNumber;
    private string _technicianName;
    private string _equipmentAddress;
    private string _equipmentCity;
    private string _equipmentState;
    private string _equipmentZip;
    private string _caller;
    private string _description;
    private string _cancelCode;
    private string _cancelDescription;
    private string _callType;
    private string _callTypeDescription;
    /// <summary>
    /// A single hold code and description sit on the call itself alongside the HoldCodesArray list;
    /// nothing keeps these two in agreement.
    /// </summary>
    private string _holdCode;
    private string _holdDescription;
    private string _incompleteCode;
    private string _incompleteDescription;
    private string _customerNumber;
    private string _customerName;
    private string _customerAddress;
    private string _customerCity;
    private string _customerState;
    private string _customerZip;
    private string _phone;
    private string _email;
    /// <summary>
    /// Only the status pair is initialized to string.Empty; every other string field on this class
    /// starts null.
    /// </summary>
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
    /// <summary>
    /// Five list fields, all filled by the constructor; there is no call-detail list here because
    /// those fields live on the object itself.
    /// </summary>
    private CallLaborArray2 _callLaborArray;
    private MaterialsUsedArray2 _materialsUsedArray;
    private RepairCodesArray2 _repairCodesArray;
    private ProblemCodesArray2 _problemCodesArray;
    private HoldCodesArray2 _holdCodesArray;

    public DateTime _CallDate
    {
        get { return _callDate; }
        set { _callDate = value; }
    }

    public DateTime _CloseDate
    {
        get { return _closeDate; }
        set { _closeDate = value; }
    }

    public DateTime _DueDate
    {
        get { return _dueDate; }
        set { _dueDate = value; }
    }

    public string _StatusCode
    {
        get { return _statusCode; }
        set { _statusCode = value; }
    }

    public string _StatusCodeDescription
    {
        get { return _statusCodeDescription; }
        set { _statusCodeDescription = value; }
    }

    public string _EquipmentNumber
    {
        get { return _equipmentNumber; }
        set { _equipmentNumber = value; }
    }

    public string _Model
    {
        get { return _model; }
        set { _model = value; }
    }

    public string _SerialNumber
    {
        get { return _serialNumber; }
        set { _serialNumber = value; }
    }

    public string _EquipmentContact
    {
        get { return _equipmentContact; }
        set { _equipmentContact = value; }
    }

    public string _EquipmentContactPhone
    {
        get { return _equipmentContactPhone; }
        set { _equipmentContactPhone = value; }
    }
    public string _CallerContact
    {
        get { return _callerContact; }
        set { _callerContact = value; }
    }

    public string _CallerContactName
    {
        get { return _callerContactName; }
        set { _callerContactName = value; }
    }

    public string _CallerContactPhone
    {
        get { return _callerContactPhone; }
        set { _callerContactPhone = value; }
    }

    public string _CallerContactEmail
    {
        get { return _callerContactEmail; }
        set { _callerContactEmail = value; }
    }

    public string _WorkOrderNumber
    {
        get { return _workOrderNumber; }
        set { _workOrderNumber = value; }
    }

    public string _TechnicianNumber
    {
        get { return _technicianNumber; }
        set { _technicianNumber = value; }
    }

    public string _TechnicianName
    {
        get { return _technicianName; }
        set { _technicianName = value; }
    }

    public string _EquipmentAddress
    {
        get { return _equipmentAddress; }
        set { _equipmentAddress = value; }
    }

    public string _EquipmentCity
    {
        get { return _equipmentCity; }
        set { _equipmentCity = value; }
    }

    public string _EquipmentState
    {
        get { return _equipmentState; }
        set { _equipmentState = value; }
    }

    public string _EquipmentZip
    {
        get { return _equipmentZip; }
        set { _equipmentZip = value; }
    }

    public string _Caller
    {
        get { return _caller; }
        set { _caller = value; }
    }

    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }

    public string _CancelCode
    {
        get { return _cancelCode; }
        set { _cancelCode = value; }
    }

    public string _CancelDescription
    {
        get { return _cancelDescription; }
        set { _cancelDescription = value; }
    }


    public string _CallType
    {
        get { return _callType; }
        set { _callType = value; }
    }

    public string _CallTypeDescription
    {
        get { return _callTypeDescription; }
        set { _callTypeDescription = value; }
    }

    public string _HoldCode
    {
        get { return _holdCode; }
        set { _holdCode = value; }
    }

    public string _HoldDescription
    {
        get { return _holdDescription; }
        set { _holdDescription = value; }
    }

    public string _IncompleteCode
    {
        get { return _incompleteCode; }
        set { _incompleteCode = value; }
    }

    public string _IncompleteDescription
    {
        get { return _incompleteDescription; }
        set { _incompleteDescription = value; }
    }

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

    public string _CustomerAddress
    {
        get { return _customerAddress; }
        set { _customerAddress = value; }
    }

    public string _CustomerCity
    {
        get { return _customerCity; }
        set { _customerCity = value; }
    }

    public string _CustomerState
    {
        get { return _customerState; }
        set { _customerState = value; }
    }

    public string _CustomerZip
    {
        get { return _customerZip; }
        set { _customerZip = value; }
    }

    public string _Phone
    {
        get { return _phone; }
        set { _phone = value; }
    }

    public string _Email
    {
        get { return _email; }
        set { _email = value; }
    }

    public string _Status
    {
        get { return _status; }
        set { _status = value; }
    }

    public string _StatusDescription
    {
        get { return _statusDescription; }
        set { _statusDescription = value; }
    }

    public CallLaborArray2 CallLaborArray
    {
        get { return _callLaborArray; }
        set { _callLaborArray = value; }
    }

    public MaterialsUsedArray2 MaterialsUsedArray
    {
        get { return _materialsUsedArray; }
        set { _materialsUsedArray = value; }
    }

    public RepairCodesArray2 RepairCodesArray
    {
        get { return _repairCodesArray; }
        set { _repairCodesArray = value; }
    }

    public ProblemCodesArray2 ProblemCodesArray
    {
        get { return _problemCodesArray; }
        set { _problemCodesArray = value; }
    }

    public HoldCodesArray2 HoldCodesArray
    {
        get { return _holdCodesArray; }
        set { _holdCodesArray = value; }
    }

    /// <summary>
    /// Creates the five lists through their setters so that instances built through this
    /// constructor start with empty, non-null collections, matching the pattern in
    /// serviceCallsByWorkOrderArray.
    /// </summary>
    public getServiceCall2()
    {
        CallLaborArray = new CallLaborArray2();
        MaterialsUsedArray = new MaterialsUsedArray2();
        RepairCodesArray = new RepairCodesArray2();
        ProblemCodesArray = new ProblemCodesArray2();
        HoldCodesArray = new HoldCodesArray2();

    }

}

/// <summary>
/// Same shape as WOCallLaborArray but a distinct type, so a woCallLabor cannot be added here;
/// moving data between the two families means copying each property.
/// </summary>
[Serializable]
public class CallLaborArray2 : List<callLabor2> { }

/// <summary>
/// Same three unordered, non-nullable timestamps as woCallLabor, with the same DateTime.MinValue
/// default and subtraction behavior.
/// </summary>
[Serializable]
public class callLabor2
{
    private DateTime _arrivalDate;
    private DateTime _dispatchDate;
    private DateTime _departureDate;

    public DateTime _ArrivalDate
    {
        get { return _arrivalDate; }
        set { _arrivalDate = value; }
    }


    public DateTime _DispatchDate
    {
        get { return _dispatchDate; }
        set { _dispatchDate = value; }
    }
    public DateTime _DepartureDate
    {
        get { return _departureDate; }
        set { _departureDate = value; }
    }
}

[Serializable]
public class MaterialsUsedArray2 : List<materialsUsed2> { }

/// <summary>
/// Mirror of woMaterialsUsed; the double quantity has the same floating-point comparison caveat.
/// </summary>
[Serializable]
public class materialsUsed2
{
    private string _item;
    private double _quantity;
    private string _description;

    public string _Item
    {
        get { return _item; }
        set { _item = value; }
    }
    public double _Quantity
    {
        get { return _quantity; }
        set { _quantity = value; }
    }
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
}

/// <summary>
/// List of repair rows for getServiceCall2, parallel to WORepairCodesArray but not interchangeable
/// with it.
/// </summary>
[Serializable]
public class RepairCodesArray2 : List<repairCodes2>
{
}

[Serializable]
public class repairCodes2
{
    private string _resolutionCode;
    private string _description;

    public string _ResolutionCode
    {
        get { return _resolutionCode; }
        set { _resolutionCode = value; }
    }
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
}

/// <summary>
/// List of problem-code rows for getServiceCall2, parallel to WOProblemCodesArray.
/// </summary>
[Serializable]
public class ProblemCodesArray2 : List<problemCodes2>
{
}

[Serializable]
public class problemCodes2
{
    private string _problemCode;
    private string _description;

    public string _ProblemCode
    {
        get { return _problemCode; }
        set { _problemCode = value; }
    }
    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }
}

[Serializable]
public class HoldCodesArray2 : List<holdCodes2>
{
}

/// <summary>
/// Mirror of woHoldCodes with nullable set and release times; null means no time stored.
/// </summary>
[Serializable]
public class holdCodes2
{
    string _holdCode;
    private string _description;
    private DateTime? _setTime;
    private DateTime? _releaseTime;

    public string _HoldCode
    {
        get { return _holdCode; }
        set { _holdCode = value; }
    }

    public string _Description
    {
        get { return _description; }
        set { _description = value; }
    }

    public DateTime? _SetTime
    {
        get { return _setTime; }
        set { _setTime = value; }
    }

    public DateTime? _ReleaseTime
    {
        get { return _releaseTime; }
        set { _releaseTime = value; }
    }
}

/// <summary>
/// Collection of autoUpdate results.
/// </summary>
[Serializable]
public class TALVIVEXAutoUpdate : List<autoUpdate>
{
}

/// <summary>
/// Result row holding free-text output plus a status pair; the three strings start empty, while the
/// parameter list starts null.
/// </summary>
[Serializable]
public class autoUpdate
{
    private string sqlOutput = string.Empty;
    private string status = string.Empty;
    private string statusDescription = string.Empty;
    /// <summary>
    /// A list of key/value pairs rather than a dictionary, so duplicate keys are allowed, insertion
    /// order is kept, and a lookup by key is a linear scan that finds the first match.
    /// </summary>
    private List<KeyValuePair<string, string>> additionalParameters = null;

    /// <summary>
    /// The setter is written before the getter; accessor order has no effect on behavior.
    /// </summary>
    public string SQLOutput
    {
        set { sqlOutput = value; }
        get { return sqlOutput; }
    }

    public string Status
    {
        get { return status; }
        set { status = value; }
    }

    public string StatusDescription
    {
        get { return statusDescription; }
        set { statusDescription = value; }
    }

    public List<KeyValuePair<string, string>> AdditionalParameters
    {
        set { additionalParameters = value; }
        get { return additionalParameters; }
    }
}

/// <summary>
/// Collection of UpdateAccount results.
/// </summary>
[Serializable]
public class DRABENEXUpdateAccountAuditDate : List<UpdateAccount>
{
}

[Serializable]
public class UpdateAccount
{
    /// <summary>
    /// The per-customer response list is created with the object, so it is empty, not null, on a
    /// new instance; the parameter list below is not and starts null.
    /// </summary>
    private CustomerResponseList _customerResponseList = new CustomerResponseList();
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
    private List<KeyValuePair<string, string>> _additionalParameters;

    public CustomerResponseList CustomerResponseList
    {
        get { return _customerResponseList; }
        set { _customerResponseList = value; }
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

    public List<KeyValuePair<string, string>> AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}

/// <summary>
/// List of per-customer responses held by UpdateAccount.CustomerResponseList.
/// </summary>
[Serializable]
public class CustomerResponseList : List<CustomerResponse>
{
}


[Serializable]
public class CustomerResponse
{
    /// <summary>
    /// Customer number and status message start as empty strings; the parameter list has no
    /// initializer and starts null, so check it before enumerating.
    /// </summary>
    private string _customerNumber = string.Empty;
    private string _statusMessage = string.Empty;
    private List<KeyValuePair<string, string>> _additionalParameters;

    public string CustomerNumber
    {
        get { return _customerNumber; }
        set { _customerNumber = value; }
    }

    public string StatusMessage
    {
        get { return _statusMessage; }
        set { _statusMessage = value; }
    }

    public List<KeyValuePair<string, string>> AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }
}

/// <summary>
/// Collection of drabeNexCustomerList wrappers, again differing from the element type only by
/// letter case.
/// </summary>
[Serializable]
public class DRABENEXCustomerList : List<drabeNexCustomerList>
{
}

/// <summary>
/// This matches privilixCustomerList, but its properties are underscore-prefixed and it adds extra
/// parameters. Serialized element names follow those property names, so renaming a property changes
/// what the other side has to read.
/// </summary>
[Serializable]
public class drabeNexCustomerList
{
    /// <summary>
    /// Created with the object so _CustomerArray starts empty rather than null.
    /// </summary>
    private DRABENEXCustomerArray _customerArray = new DRABENEXCustomerArray();
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
    /// <summary>
    /// The only field in this class without an initializer, so _AdditionalParameters is null on a
    /// new instance until assigned.
    /// </summary>
    private List<KeyValuePair<string, string>> _additionalParameters;

    public DRABENEXCustomerArray _CustomerArray
    {
        get { return _customerArray; }
        set { _customerArray = value; }
    }

    public List<KeyValuePair<string, string>> _AdditionalParameters
    {
        get { return _additionalParameters; }
        set { _additionalParameters = value; }
    }

    public string _Status
    {
        get { return _status; }
        set { _status = value; }
    }

    public string _StatusDescription
    {
        get { return _statusDescription; }
        set { _statusDescription = value; }
    }
}

/// <summary>
/// Empty List subclass following the same pattern as the other collections; its element type
/// drabeNexCustomerArray differs from this collection's name only by letter case.
/// </summary>
[Serializable]
public class DRABENEXCustomerArray : List<drabeNexCustomerArray>
{
}
