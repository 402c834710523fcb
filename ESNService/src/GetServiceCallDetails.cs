/*
 * Models the reply to a service-call detail request as a three-level tree. The outer list holds
 * result objects, and each result has a status pair and a list of calls. Each call carries flat
 * text and date fields plus six child collections: holds, labor, materials, meter readings,
 * problem codes and resolution codes. All classes are serializable holders with no logic, so any
 * filtering, date-range checks or totals belong to whatever fills or reads them. Strings and the
 * result's call list start empty, but the six child collections start as null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// An empty List subclass that gives the reply a concrete, named type for serialization.
    /// </summary>
    [Serializable]
    public class GetServiceCallDetails : List<getServiceCallDetails> { }

    /// <summary>
    /// Full service call details within a date range.
    /// </summary>
    [Serializable]
    public class getServiceCallDetails
    {
        /// <summary>
        /// Read Status and StatusDescription before relying on the call array. An empty
        /// ServiceCallDetailArray looks the same whether the filler stored no calls or never
        /// touched the object.
        /// </summary>
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        /// <summary>
        /// Initialised to an empty list, so readers can iterate without a null check unless a
        /// setter has stored null.
        /// </summary>
        private List<serviceCallDetails> _serviceCallDetailArray = new List<serviceCallDetails>();
        public List<serviceCallDetails> ServiceCallDetailArray { get { return _serviceCallDetailArray; } set { _serviceCallDetailArray = value; } }
    }

    /// <summary>
    /// One service call with its holds, labor, materials, meters, problem and resolution codes.
    /// </summary>
    [Serializable]
    public class serviceCallDetails
    {
        /// <summary>
        /// Every string field below defaults to an empty string. As a result, a field the filler
        /// never sets reads as "" and cannot be told apart from one deliberately set blank.
        /// </summary>
        private string _billCode = string.Empty;
        public string BillCode { get { return _billCode; } set { _billCode = value; } }
        /// <summary>
        /// DateTime is a value type and has no initializer here, so an unset date reads as
        /// DateTime.MinValue rather than null. Any check for a missing call, close, due, start, end
        /// or install date must compare against that value.
        /// </summary>
        private DateTime _callDate;
        public DateTime CallDate { get { return _callDate; } set { _callDate = value; } }
        private string _caller = string.Empty;
        public string Caller { get { return _caller; } set { _caller = value; } }
        private string _callerContact = string.Empty;
        public string CallerContact { get { return _callerContact; } set { _callerContact = value; } }
        private string _callerContactEmail = string.Empty;
        public string CallerContactEmail { get { return _callerContactEmail; } set { _callerContactEmail = value; } }
        private string _callerContactName = string.Empty;
        public string CallerContactName { get { return _callerContactName; } set { _callerContactName = value; } }
        private string _callerContactPhone = string.Empty;
        public string CallerContactPhone { get { return _callerContactPhone; } set { _callerContactPhone = value; } }
        private string _callNumber = string.Empty;
        public string CallNumber { get { return _callNumber; } set { _callNumber = value; } }
        private string _callType = string.Empty;
        public string CallType { get { return _callType; } set { _callType = value; } }
        private string _callTypeCategory = string.Empty;
        public string CallTypeCategory { get { return _callTypeCategory; } set { _callTypeCategory = value; } }
        private string _callTypeCategoryDesc = string.Empty;
        public string CallTypeCategoryDesc { get { return _callTypeCategoryDesc; } set { _callTypeCategoryDesc = value; } }
        private string _callTypeDescription = string.Empty;
        public string CallTypeDescription { get { return _callTypeDescription; } set { _callTypeDescription = value; } }
        private string _cancelCode = string.Empty;
        public string CancelCode { get { return _cancelCode; } set { _cancelCode = value; } }
        private string _cancelDescription = string.Empty;
        public string CancelDescription { get { return _cancelDescription; } set { _cancelDescription = value; } }
        private string _cancelRemarks = string.Empty;
        public string CancelRemarks { get { return _cancelRemarks; } set { _cancelRemarks = value; } }
        /// <summary>
        /// Apart from the status, cancel and incomplete fields, nothing marks a call as closed. A
        /// CloseDate still at DateTime.MinValue is the only date-side sign that no close date was
        /// stored.
        /// </summary>
        private DateTime _closeDate;
        public DateTime CloseDate { get { return _closeDate; } set { _closeDate = value; } }
        private string _contractNumber = string.Empty;
        public string ContractNumber { get { return _contractNumber; } set { _contractNumber = value; } }
        /// <summary>
        /// The Customer* group and the Installed* group below are two separate address sets with
        /// the same shape. Nothing copies one into the other, so each must be filled on its own.
        /// </summary>
        private string _customerAddress = string.Empty;
        public string CustomerAddress { get { return _customerAddress; } set { _customerAddress = value; } }
        private string _customerCity = string.Empty;
        public string CustomerCity { get { return _customerCity; } set { _customerCity = value; } }
        private string _customerCountry = string.Empty;
        public string CustomerCountry { get { return _customerCountry; } set { _customerCountry = value; } }
        private string _customerEmail = string.Empty;
        public string CustomerEmail { get { return _customerEmail; } set { _customerEmail = value; } }
        private string _customerName = string.Empty;
        public string CustomerName { get { return _customerName; } set { _customerName = value; } }
        private string _customerNumber = string.Empty;
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        private string _customerPhone = string.Empty;
        public string CustomerPhone { get { return _customerPhone; } set { _customerPhone = value; } }
        private string _customerState = string.Empty;
        public string CustomerState { get { return _customerState; } set { _customerState = value; } }
        private string _customerZip = string.Empty;
        public string CustomerZip { get { return _customerZip; } set { _customerZip = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
        private DateTime _dueDate;
        public DateTime DueDate { get { return _dueDate; } set { _dueDate = value; } }
        private DateTime _endDate;
        public DateTime EndDate { get { return _endDate; } set { _endDate = value; } }
        private string _equipmentContact = string.Empty;
        public string EquipmentContact { get { return _equipmentContact; } set { _equipmentContact = value; } }
        private string _equipmentContactPhone = string.Empty;
        public string EquipmentContactPhone { get { return _equipmentContactPhone; } set { _equipmentContactPhone = value; } }
        private string _equipmentNumber = string.Empty;
        public string EquipmentNumber { get { return _equipmentNumber; } set { _equipmentNumber = value; } }
        private string _incompleteCode = string.Empty;
        public string IncompleteCode { get { return _incompleteCode; } set { _incompleteCode = value; } }
        private string _incompleteDescription = string.Empty;
        public string IncompleteDescription { get { return _incompleteDescription; } set { _incompleteDescription = value; } }
        private DateTime _installDate;
        public DateTime InstallDate { get { return _installDate; } set { _installDate = value; } }
        private string _installedAddress = string.Empty;
        public string InstalledAddress { get { return _installedAddress; } set { _installedAddress = value; } }
        private string _installedCity = string.Empty;
        public string InstalledCity { get { return _installedCity; } set { _installedCity = value; } }
        private string _installedCountry = string.Empty;
        public string InstalledCountry { get { return _installedCountry; } set { _installedCountry = value; } }
        private string _installedEmail = string.Empty;
        public string InstalledEmail { get { return _installedEmail; } set { _installedEmail = value; } }
        private string _installedName = string.Empty;
        public string InstalledName { get { return _installedName; } set { _installedName = value; } }
        private string _installedNumber = string.Empty;
        public string InstalledNumber { get { return _installedNumber; } set { _installedNumber = value; } }
        private string _installedPhone = string.Empty;
        public string InstalledPhone { get { return _installedPhone; } set { _installedPhone = value; } }
        private string _installedState = string.Empty;
        public string InstalledState { get { return _installedState; } set { _installedState = value; } }
        private string _installedZip = string.Empty;
        public string InstalledZip { get { return _installedZip; } set { _installedZip = value; } }
        private string _make = string.Empty;
        public string Make { get { return _make; } set { _make = value; } }
        private string _model = string.Empty;
        public string Model { get { return _model; } set { _model = value; } }
        private string _priority = string.Empty;
        public string Priority { get { return _priority; } set { _priority = value; } }
        private string _remarks = string.Empty;
        public string Remarks { get { return _remarks; } set { _remarks = value; } }
        private string _serialNumber = string.Empty;
        public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }
        private string _serviceCoverage = string.Empty;
        public string ServiceCoverage { get { return _serviceCoverage; } set { _serviceCoverage = value; } }
        private DateTime _startDate;
        public DateTime StartDate { get { return _startDate; } set { _startDate = value; } }
        private string _statusCode = string.Empty;
        public string StatusCode { get { return _statusCode; } set { _statusCode = value; } }
        private string _statusCodeDescription = string.Empty;
        public string StatusCodeDescription { get { return _statusCodeDescription; } set { _statusCodeDescription = value; } }
        private string _technicianName = string.Empty;
        public string TechnicianName { get { return _technicianName; } set { _technicianName = value; } }
        private string _technicianNumber = string.Empty;
        public string TechnicianNumber { get { return _technicianNumber; } set { _technicianNumber = value; } }
        private string _territoryCode = string.Empty;
        public string TerritoryCode { get { return _territoryCode; } set { _territoryCode = value; } }
        private string _workOrderNumber = string.Empty;
        public string WorkOrderNumber { get { return _workOrderNumber; } set { _workOrderNumber = value; } }
        /// <summary>
        /// Unlike ServiceCallDetailArray, the six child collections have no initializer and stay
        /// null until assigned. Readers must null-check HoldCodes, Labors, MaterialsUsed,
        /// MeterReadings, ProblemCodes and ResolutionCodes before iterating.
        /// </summary>
        private GSCD_HoldCodes _holdCodes;
        public GSCD_HoldCodes HoldCodes { get { return _holdCodes; } set { _holdCodes = value; } }
        private GSCD_Labors _labors;
        public GSCD_Labors Labors { get { return _labors; } set { _labors = value; } }
        private GSCD_Materials _materialsUsed;
        public GSCD_Materials MaterialsUsed { get { return _materialsUsed; } set { _materialsUsed = value; } }
        private GSCD_MeterReadings _meterReadings;
        public GSCD_MeterReadings MeterReadings { get { return _meterReadings; } set { _meterReadings = value; } }
        private GSCD_ProblemCodes _problemCodes;
        public GSCD_ProblemCodes ProblemCodes { get { return _problemCodes; } set { _problemCodes = value; } }
        private GSCD_ResolutionCodes _resolutionCodes;
        public GSCD_ResolutionCodes ResolutionCodes { get { return _resolutionCodes; } set { _resolutionCodes = value; } }
    }

    /// <summary>
    /// Each GSCD_ type below is an empty List subclass that gives one child collection of the call
    /// a concrete, serializable name.
    /// </summary>
    [Serializable]
    public class GSCD_HoldCodes : List<gscd_holdCode> { }

    /// <summary>
    /// One hold on the call, identified by Code, with its readable Description.
    /// </summary>
    [Serializable]
    public class gscd_holdCode
    {
        private string _code = string.Empty;
        public string Code { get { return _code; } set { _code = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
        /// <summary>
        /// SetTime and ReleaseTime are nullable, unlike the other dates in this file. A hold that
        /// has no release yet can therefore carry null here instead of DateTime.MinValue.
        /// </summary>
        private DateTime? _setTime;
        public DateTime? SetTime { get { return _setTime; } set { _setTime = value; } }
        private DateTime? _releaseTime;
        public DateTime? ReleaseTime { get { return _releaseTime; } set { _releaseTime = value; } }
    }

    [Serializable]
    public class GSCD_Labors : List<gscd_labor> { }

    /// <summary>
    /// One labor entry, holding dispatch, arrival and departure times and odometer readings. The
    /// setters store whatever they are given, so nothing here orders the three dates or compares
    /// the two odometer values.
    /// </summary>
    [Serializable]
    public class gscd_labor
    {
        /// <summary>
        /// This date is not nullable, so a labor entry without an arrival time reads
        /// DateTime.MinValue here.
        /// </summary>
        private DateTime _arrivalDate;
        public DateTime ArrivalDate { get { return _arrivalDate; } set { _arrivalDate = value; } }
        private DateTime _dispatchDate;
        public DateTime DispatchDate { get { return _dispatchDate; } set { _dispatchDate = value; } }
        private DateTime _departureDate;
        public DateTime DepartureDate { get { return _departureDate; } set { _departureDate = value; } }
        /// <summary>
        /// Odometer readings are decimal, so fractional readings keep their exact digits with no
        /// binary rounding.
        /// </summary>
        private decimal _odometerStart;
        public decimal OdometerStart { get { return _odometerStart; } set { _odometerStart = value; } }
        private decimal _odometerEnd;
        public decimal OdometerEnd { get { return _odometerEnd; } set { _odometerEnd = value; } }
    }

    [Serializable]
    public class GSCD_Materials : List<gscd_material> { }

    /// <summary>
    /// One part or material used on the call, with the internal item number and the OEM number kept
    /// side by side.
    /// </summary>
    [Serializable]
    public class gscd_material
    {
        /// <summary>
        /// Cost is decimal while Quantity is double, and C# has no implicit conversion between the
        /// two. For example, Quantity 2.5 times Cost 4.00 needs an explicit cast, such as
        /// (decimal)Quantity * Cost, to yield 10.00.
        /// </summary>
        private decimal _cost;
        public decimal Cost { get { return _cost; } set { _cost = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
        private string _itemNumber = string.Empty;
        public string ItemNumber { get { return _itemNumber; } set { _itemNumber = value; } }
        private string _oemNumber = string.Empty;
        public string OEMNumber { get { return _oemNumber; } set { _oemNumber = value; } }
        private double _quantity;
        public double Quantity { get { return _quantity; } set { _quantity = value; } }
    }

    [Serializable]
    public class GSCD_MeterReadings : List<gscd_meterReading> { }

    /// <summary>
    /// One meter reading taken on the call, with its category, type and description stored as text.
    /// </summary>
    [Serializable]
    public class gscd_meterReading
    {
        /// <summary>
        /// Has no initializer, so a reading counts as not system type unless the filler sets it.
        /// </summary>
        private bool _isSystemType;
        public bool IsSystemType { get { return _isSystemType; } set { _isSystemType = value; } }
        private string _meterCategory = string.Empty;
        public string MeterCategory { get { return _meterCategory; } set { _meterCategory = value; } }
        private string _meterDescription = string.Empty;
        public string MeterDescription { get { return _meterDescription; } set { _meterDescription = value; } }
        /// <summary>
        /// A decimal reading value paired with MeterReadDate. Because that date is not nullable, an
        /// unset read date shows as DateTime.MinValue.
        /// </summary>
        private decimal _meterRead;
        public decimal MeterRead { get { return _meterRead; } set { _meterRead = value; } }
        private string _meterType = string.Empty;
        public string MeterType { get { return _meterType; } set { _meterType = value; } }
        private DateTime _meterReadDate;
        public DateTime MeterReadDate { get { return _meterReadDate; } set { _meterReadDate = value; } }
    }

    [Serializable]
    public class GSCD_ProblemCodes : List<gscd_problemCode> { }

    /// <summary>
    /// Problem codes and resolution codes share the Code and Description shape but are separate
    /// types. A list of one kind cannot be assigned to the property of the other.
    /// </summary>
    [Serializable]
    public class gscd_problemCode
    {
        private string _code = string.Empty;
        public string Code { get { return _code; } set { _code = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
    }

    [Serializable]
    public class GSCD_ResolutionCodes : List<gscd_resolutionCode> { }

    [Serializable]
    public class gscd_resolutionCode
    {
        private string _code = string.Empty;
        public string Code { get { return _code; } set { _code = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
    }
}
