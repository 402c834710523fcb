/*
 * Defines serializable data-carrying shapes. For each result kind there is a plain record class,
 * whose private fields sit behind get/set properties with no logic, and a collection class that
 * derives from List of that record and adds no members, so a result set can be held as one typed,
 * serializable list. Many records carry Status and StatusDescription strings that start empty.
 * Almost every record also has an additional-parameters list of string pairs that no initializer
 * or constructor creates, so it stays null until assigned. getContractList, getServiceCall and
 * invoiceDetail2 pre-create their nested collections, so callers can add rows to a fresh record
 * straight away.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;


    #region OverageRateMaster
    /// <summary>
    /// One tier of an overage rate, made of integer Start and End bounds and a decimal Rate.
    /// Nothing here checks that Start is at most End, or that tiers in one list do not overlap, so
    /// any such rule must be kept by the code that builds tiers.
    /// </summary>
    [Serializable]
    public class OverageRateTier
    {
        /// <summary>
        /// Field-based serializers that honour [Serializable] write private fields such as these by
        /// name. Renaming a field can therefore change the serialized form even when the property
        /// name stays the same.
        /// </summary>
        private int _Start;
        private int _End;
        private decimal _Rate;
        /// <summary>
        /// Left null by default, because no initializer or constructor creates it; a reader must
        /// test for null before enumerating. The same holds for the additional-parameters field of
        /// every record below.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int Start { get { return _Start; } set { _Start = value; } }
        public int End { get { return _End; } set { _End = value; } }
        public decimal Rate { get { return _Rate; } set { _Rate = value; } }
        /// <summary>
        /// The public name carries a leading underscore, while getContractList and several others
        /// expose AdditionalParameters without one. Code that binds by property name must use the
        /// exact spelling of each type.
        /// </summary>
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    /// <summary>
    /// Adds no members to List&lt;EscalationDetail&gt;. It is still a distinct type from
    /// MeterBaseRateEscalationDetailsArray, so one cannot be assigned where the other is declared
    /// without copying the items.
    /// </summary>
    [Serializable]
    public class OverageRateEscalationDetailsArray : List<EscalationDetail>
    {

    }
    #endregion
    #region MetersMaster
    /// <summary>
    /// A named list of MeterGroupMeter with no extra behaviour. List keeps insertion order and
    /// allows repeats, so the order and any duplicate meters are whatever the filler adds.
    /// </summary>
    [Serializable]
    public class MeterGroupMetersArray : List<MeterGroupMeter>
    {

    }
    /// <summary>
    /// AssetID and MeterType start as empty strings, so a freshly built meter reads as blank rather
    /// than null, while its parameter list starts null.
    /// </summary>
    [Serializable]
    public class MeterGroupMeter
    {
        private string _AssetID = string.Empty;
        private string _MeterType = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string AssetID { get { return _AssetID; } set { _AssetID = value; } }
        public string MeterType { get { return _MeterType; } set { _MeterType = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    /// <summary>
    /// Holds the same element type as OverageRateEscalationDetailsArray, but the two remain
    /// separate types, so a value of one is not accepted where the other is expected.
    /// </summary>
    [Serializable]
    public class MeterBaseRateEscalationDetailsArray : List<EscalationDetail>
    {

    }
    #endregion
    #region ContractMaster
    /// <summary>
    /// The collection and its element differ only in the case of the first letter. C# treats them
    /// as separate types, so the exact casing decides which one is meant.
    /// </summary>
    [Serializable]
    public class GetContractList : List<getContractList>
    {

    }
    [Serializable]
    public class getContractList
    {
        /// <summary>
        /// Starts as an empty ContractArray, so a new result can take contracts through Add at
        /// once. The setter below can still replace it with null.
        /// </summary>
        private ContractArray _contractArray = new ContractArray();
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Status and its description start empty rather than null, so calling string members on a
        /// fresh record does not hit a null.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        public ContractArray ContractArray { get { return _contractArray; } set { _contractArray = value; } }
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }
    [Serializable]
    public class ContractArray : List<Contract>
    {

    }
    /// <summary>
    /// Both number fields have no initializer and start null, unlike the string fields of many
    /// records here, which start as string.Empty.
    /// </summary>
    [Serializable]
    public class Contract
    {
        private string _contractCustomerNumber;
        private string _contractNumber;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string ContractCustomerNumber { get { return _contractCustomerNumber; } set { _contractCustomerNumber = value; } }
        public string ContractNumber { get { return _contractNumber; } set { _contractNumber = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region DRABENEXItemNumberForAlternateGetMaster
    [Serializable]
    public class GetItemByAlternateNumber : List<getItemByAlternateNumber>
    {

    }
    /// <summary>
    /// The four bool flags default to false and are independent of each other. Nothing ties them
    /// together, so any combination can be set, including all true or all false.
    /// </summary>
    [Serializable]
    public class getItemByAlternateNumber
    {
        /// <summary>
        /// The item and customer fields have no initializer and start null, while the status pair
        /// further down starts empty.
        /// </summary>
        private string _itemNumber;
        private string _itemDescription;
        private string _customerNumber;
        private string _customerName;
        private bool _isMfgNumberMatch;
        private bool _isOEMNumberMatch;
        private bool _isBarCodeMatch;
        private bool _isSerialNumberMatch;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string ItemNumber { get { return _itemNumber; } set { _itemNumber = value; } }
        public string ItemDescription { get { return _itemDescription; } set { _itemDescription = value; } }
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        public string CustomerName { get { return _customerName; } set { _customerName = value; } }
        public bool IsMfgNumberMatch { get { return _isMfgNumberMatch; } set { _isMfgNumberMatch = value; } }
        public bool IsOEMNumberMatch { get { return _isOEMNumberMatch; } set { _isOEMNumberMatch = value; } }
        public bool IsBarCodeMatch { get { return _isBarCodeMatch; } set { _isBarCodeMatch = value; } }
        public bool IsSerialNumberMatch { get { return _isSerialNumberMatch; } set { _isSerialNumberMatch = value; } }
        /// <summary>
        /// This type exposes the status pair as _Status and _StatusDescription, while
        /// getContractList uses Status and StatusDescription; the public spelling differs from type
        /// to type.
        /// </summary>
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region DRABENEXInsertSalesQuoteMaster
    [Serializable]
    public class DRABENEXInsertSalesQuote : List<drabeNexInsertSalesQuote>
    {

    }
    [Serializable]
    public class drabeNexInsertSalesQuote
    {
        private string _quoteNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string SalesQuoteNumber { get { return _quoteNumber; } set { _quoteNumber = value; } }
        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region DRABENEXInsertPhysicalInventoryCountMultiMaster
    [Serializable]
    public class InsertPhysicalInventoryCountMulti : List<insertPhysicalInventoryCountMulti>
    {

    }

    /// <summary>
    /// Outcome of a batch count: an overall status pair plus a list of rows of type
    /// failedPhysicalInventoryCount.
    /// </summary>
    [Serializable]
    public class insertPhysicalInventoryCountMulti
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Has no initializer, so a result that lists no rows may hold null instead of an empty
        /// list, and readers need to handle both.
        /// </summary>
        private FailedPhysicalInventoryList _FailedList;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public FailedPhysicalInventoryList FailedList { get { return _FailedList; } set { _FailedList = value; } }
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }
    [Serializable]
    public class FailedPhysicalInventoryList : List<failedPhysicalInventoryCount>
    {

    }
    /// <summary>
    /// Each row holds the item, warehouse, bin, counted quantity, counter and serials, plus an
    /// Explanation string. It has no status pair or additional-parameters list of its own.
    /// </summary>
    [Serializable]
    public class failedPhysicalInventoryCount
    {
        private string _ItemNumber = string.Empty;
        private string _Warehouse = string.Empty;
        private string _Bin = string.Empty;
        /// <summary>
        /// Starts at zero, so an unset row cannot be told apart from a counted quantity of zero.
        /// </summary>
        private decimal _QuantityCounted = 0.0M;
        private string _InventoriedBy = string.Empty;
        /// <summary>
        /// A plain array that starts null. Its length is not tied to QuantityCounted, so a count of
        /// 3 with two serial numbers is accepted here.
        /// </summary>
        private string[] _SerialNumbers;
        private string _explanation = string.Empty;

        public string ItemNumber { get { return _ItemNumber; } set { _ItemNumber = value; } }
        public string Warehouse { get { return _Warehouse; } set { _Warehouse = value; } }
        public string Bin { get { return _Bin; } set { _Bin = value; } }
        public decimal QuantityCounted { get { return _QuantityCounted; } set { _QuantityCounted = value; } }
        public string InventoriedBy { get { return _InventoriedBy; } set { _InventoriedBy = value; } }
        public string[] SerialNumbers { get { return _SerialNumbers; } set { _SerialNumbers = value; } }
        public string Explanation { get { return _explanation; } set { _explanation = value; } }
    }
    #endregion

    #region DRABENEXInsertPhysicalInventoryCountMaster
    [Serializable]
    public class InsertPhysicalInventoryCount : List<insertPhysicalInventoryCount>
    {

    }
    /// <summary>
    /// Result of a single count, carrying only a status pair and parameters, unlike
    /// insertPhysicalInventoryCountMulti, which adds FailedList.
    /// </summary>
    [Serializable]
    public class insertPhysicalInventoryCount
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }
    #endregion

    #region TALVIVEXDeleteContractDetailNoteDetailMaster
    [Serializable]
    public class TALVIVEXDeleteContractDetailNoteDetail : List<talviVexDeleteContractDetailNoteDetail>
    {

    }
    /// <summary>
    /// Carries no payload beyond the status pair and parameters, so the outcome is read entirely
    /// from Status and StatusDescription.
    /// </summary>
    [Serializable]
    public class talviVexDeleteContractDetailNoteDetail
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXInsertSalesQuoteMaster
    [Serializable]
    public class InsertSalesQuote : List<insertSalesQuote>
    {

    }
    /// <summary>
    /// This mirrors drabeNexInsertSalesQuote, except the public name here is QuoteNumber. Both back
    /// onto a field called _quoteNumber.
    /// </summary>
    [Serializable]
    public class insertSalesQuote
    {
        private string _quoteNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string QuoteNumber { get { return _quoteNumber; } set { _quoteNumber = value; } }
        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXUpdateLaborDetailMaster
    [Serializable]
    public class TALVIVEXUpdateLaborDetail : List<talviVexUpdateLaborDetail>
    {

    }
    /// <summary>
    /// Same field set as talviVexDeleteContractDetailNoteDetail, but with underscore-prefixed
    /// public names, so a single name-based mapping has to allow for both spellings.
    /// </summary>
    [Serializable]
    public class talviVexUpdateLaborDetail
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXFileHeaderIDUpdateMaster
    [Serializable]
    public class TALVIVEXFileHeaderIDUpdate : List<talviVexFileHeaderIDUpdate>
    {

    }
    /// <summary>
    /// A result with a status pair and parameters only, using the underscore-prefixed property
    /// spelling.
    /// </summary>
    [Serializable]
    public class talviVexFileHeaderIDUpdate
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXDeleteTicketNote
    [Serializable]
    public class TALVIVEXDeleteTicketNote : List<talviVexDeleteTicketNote>
    {

    }
    /// <summary>
    /// A result with a status pair and parameters only, with the same shape and spelling as
    /// talviVexFileHeaderIDUpdate.
    /// </summary>
    [Serializable]
    public class talviVexDeleteTicketNote
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXUpdateNotificationReadMaster
    [Serializable]
    public class TALVIVEXUpdateNotificationRead : List<talviVexUpdateNotificationRead>
    {

    }
    /// <summary>
    /// A result with a status pair and parameters only; it can be handled exactly like the other
    /// underscore-spelled status results here.
    /// </summary>
    [Serializable]
    public class talviVexUpdateNotificationRead
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXContactMethodsArray
    [Serializable]
    public class TALVIVEXContactMethodsArray : List<talviVexContactMethodsArray>
    {

    }
    /// <summary>
    /// One element holding a single contact-method string plus parameters;
    /// TALVIVEXContactMethodsArray above is the list of them. It has no status pair.
    /// </summary>
    [Serializable]
    public class talviVexContactMethodsArray
    {
        private string _contactMethod = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        public string _ContactMethod { get { return _contactMethod; } set { _contactMethod = value; } }
    }
    #endregion

    #region TALVIVEXCreditCardEnabled
    [Serializable]
    public class TALVIVEXCreditCardEnabled : List<creditCardEnabled>
    {

    }
    [Serializable]
    public class creditCardEnabled
    {
        /// <summary>
        /// Stored as an int rather than a bool and defaults to 0. Any integer can be set, and this
        /// class gives no meaning to values beyond what callers read into them.
        /// </summary>
        private int _isEnabled;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int _IsEnabled { get { return _isEnabled; } set { _isEnabled = value; } }
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXGetNotificationCountMaster
    [Serializable]
    public class TALVIVEXGetNotificationCount : List<talviVexGetNotificationCount>
    {

    }
    [Serializable]
    public class talviVexGetNotificationCount
    {
        /// <summary>
        /// Defaults to 0, so an unset count and a real count of zero look the same. No check keeps
        /// it non-negative.
        /// </summary>
        private int _notificationCount;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int _NotificationCount { get { return _notificationCount; } set { _notificationCount = value; } }
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXGetUnassignedTechMaster
    [Serializable]
    public class TALVIVEXGetUnassignedTech : List<unassignedTech>
    {

    }
    [Serializable]
    public class unassignedTech
    {
        /// <summary>
        /// The preferred full name is held apart from the first and last names and is not derived
        /// from them, so setting _FirstName leaves _PrefFullName unchanged.
        /// </summary>
        private string _prefFullName = string.Empty;
        private string _firstName = string.Empty;
        private string _lastName = string.Empty;
        private string _agentNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _PrefFullName { get { return _prefFullName; } set { _prefFullName = value; } }
        public string _FirstName { get { return _firstName; } set { _firstName = value; } }
        public string _LastName { get { return _lastName; } set { _lastName = value; } }
        public string _AgentNumber { get { return _agentNumber; } set { _agentNumber = value; } }
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXGetServiceCallMaster
    [Serializable]
    public class GetServiceCall : List<getServiceCall>
    {

    }
    /// <summary>
    /// One service call: its scalar call fields, a status pair, and three nested lists for labour
    /// entries, materials and repair codes.
    /// </summary>
    [Serializable]
    public class getServiceCall
    {
        /// <summary>
        /// Creates the three nested lists through their properties, so a new call can take rows
        /// through Add straight away. _additionalParameters is not created and stays null, and any
        /// setter can later put null back into a list.
        /// </summary>
        public getServiceCall()
        {
            this.CallLaborArray = new CallLaborArray();
            this.MaterialsUsedArray = new MaterialsUsedArray();
            this.RepairCodesArray = new RepairCodesArray();
        }

        private string _statusCode;
        /// <summary>
        /// DateTime is a value type, so an unset call, close or due date reads as DateTime.MinValue
        /// rather than null. A reader that needs to tell "no date" apart must test for that value.
        /// </summary>
        private DateTime _callDate;
        private string _assetID;
        private string _workOrderNumber;
        private string _holdCode;
        private DateTime _closeDate;
        private DateTime _dueDate;
        private string _technicianNumber;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        private CallLaborArray _callLaborArray;
        private MaterialsUsedArray _materialsUsedArray;
        private RepairCodesArray _repairCodesArray;

        public string _StatusCode { get { return _statusCode; } set { _statusCode = value; } }
        public DateTime _CallDate { get { return _callDate; } set { _callDate = value; } }
        public string _AssetID { get { return _assetID; } set { _assetID = value; } }
        public string _WorkOrderNumber { get { return _workOrderNumber; } set { _workOrderNumber = value; } }
        public string _HoldCode { get { return _holdCode; } set { _holdCode = value; } }
        public DateTime _CloseDate { get { return _closeDate; } set { _closeDate = value; } }
        public DateTime _DueDate { get { return _dueDate; } set { _dueDate = value; } }
        public string _TechnicianNumber { get { return _technicianNumber; } set { _technicianNumber = value; } }
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        public CallLaborArray CallLaborArray { get { return _callLaborArray; } set { _callLaborArray = value; } }
        public MaterialsUsedArray MaterialsUsedArray { get { return _materialsUsedArray; } set { _materialsUsedArray = value; } }
        public RepairCodesArray RepairCodesArray { get { return _repairCodesArray; } set { _repairCodesArray = value; } }
    }
    [Serializable]
    public class CallLaborArray : List<callLabor>
    {

    }
    /// <summary>
    /// Start and end are independent, and nothing checks that EndDate is not before StartDate.
    /// EndDate minus StartDate can therefore be negative; for example, a start of 10:00 and an end
    /// of 09:30 gives minus thirty minutes.
    /// </summary>
    [Serializable]
    public class callLabor
    {
        private DateTime _startDate;
        private DateTime _endDate;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public DateTime _StartDate { get { return _startDate; } set { _startDate = value; } }
        public DateTime _EndDate { get { return _endDate; } set { _endDate = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    [Serializable]
    public class MaterialsUsedArray : List<materialsUsed>
    {

    }
    [Serializable]
    public class materialsUsed
    {
        private string _partNumber;
        /// <summary>
        /// Quantity is a double here, while the counted quantity elsewhere in this file is a
        /// decimal. Adding 0.1 ten times in double gives 0.9999999999999999, not exactly 1.
        /// </summary>
        private double _quantity;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _PartNumber { get { return _partNumber; } set { _partNumber = value; } }
        public double _Quantity { get { return _quantity; } set { _quantity = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    [Serializable]
    public class RepairCodesArray : List<repairCodes>
    {

    }
    [Serializable]
    public class repairCodes
    {
        /// <summary>
        /// Code and description have no initializers and start null.
        /// </summary>
        private string _resolutionCode;
        private string _resolutionDescription;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _ResolutionCode { get { return _resolutionCode; } set { _resolutionCode = value; } }
        public string _ResolutionDescription { get { return _resolutionDescription; } set { _resolutionDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion

    #region TALVIVEXUserProfileMaster
    [Serializable]
    public class TALVIVEXUserProfile : List<talviVexUserProfile>
    {

    }
    /// <summary>
    /// Value, Salt and EncType are kept as plain strings side by side. This class does not compute,
    /// check or transform any of them, so any link between them is kept by other code.
    /// </summary>
    [Serializable]
    public class talviVexUserProfile
    {
        /// <summary>
        /// Every string field starts empty, so a profile that was never filled reads as blank
        /// values, not nulls.
        /// </summary>
        private string _agentID = string.Empty;
        private string _prefFullName = string.Empty;
        private string _value = string.Empty;
        private string _salt = string.Empty;
        private string _encType = string.Empty;
        private string _agentNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string AgentID { get { return _agentID; } set { _agentID = value; } }
        public string PrefFullName { get { return _prefFullName; } set { _prefFullName = value; } }
        public string Value { get { return _value; } set { _value = value; } }
        public string Salt { get { return _salt; } set { _salt = value; } }
        public string EncType { get { return _encType; } set { _encType = value; } }
        public string AgentNumber { get { return _agentNumber; } set { _agentNumber = value; } }
        public string Status { get { return _status; } set { _status = value; } }
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    #endregion
    #region ECIEEMInsertMetersMaster
    [Serializable]
    public class InsertMeters : List<insertMeters>
    {

    }
    /// <summary>
    /// The one record here with neither a status pair nor an additional-parameters list. Its
    /// outcome is reported through _Confirmation and _Error, both starting empty, and nothing stops
    /// both being set at once.
    /// </summary>
    [Serializable]
    public class insertMeters
    {
        private string _confirmation = string.Empty;
        private string _error = string.Empty;

        public string _Confirmation { get { return _confirmation; } set { _confirmation = value; } }
        public string _Error { get { return _error; } set { _error = value; } }
    }
    #endregion
    #region ECIESMInvoiceDetail2Master
    [Serializable]
    public class InvoiceDetail2 : List<invoiceDetail2>
    {

    }
    [Serializable]
    public class invoiceDetail2
    {
        /// <summary>
        /// Gives InvoiceArray2 an empty list, so invoice lines can be added at once; the property
        /// can still be set to null later like any other.
        /// </summary>
        public invoiceDetail2()
        {
            this.InvoiceArray2 = new InvoiceArray2();
        }

        private string _customerinvoicenumber = string.Empty;
        /// <summary>
        /// Held as text, not DateTime, so no parsing or format check happens here and any string is
        /// accepted, including an empty one.
        /// </summary>
        private string _invoicedate = string.Empty;
        private string _billtonumber = string.Empty;
        private string _shiptonumber = string.Empty;
        private string _customergroupnumber = string.Empty;
        private string _salesrepid = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// An auto-property, so unlike its neighbours it has no named private field to rename or
        /// read directly.
        /// </summary>
        public InvoiceArray2 InvoiceArray2 { get; set; }

        public string _CustomerInvoiceNumber { get { return _customerinvoicenumber; } set { _customerinvoicenumber = value; } }
        public string _InvoiceDate { get { return _invoicedate; } set { _invoicedate = value; } }
        public string _BillToNumber { get { return _billtonumber; } set { _billtonumber = value; } }
        public string _ShipToNumber { get { return _shiptonumber; } set { _shiptonumber = value; } }
        public string _CustomerGroupNumber { get { return _customergroupnumber; } set { _customergroupnumber = value; } }
        public string _SalesRepID { get { return _salesrepid; } set { _salesrepid = value; } }
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    /// <summary>
    /// The list type that the invoiceDetail2 constructor creates empty for each new invoice.
    /// </summary>
    [Serializable]
    public class InvoiceArray2 : List<invoiceArray2>
    {

    }
    #endregion
