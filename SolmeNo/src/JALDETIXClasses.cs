/*
 * Plain data classes for invoices, service calls, tickets, notes, materials, meter readings and
 * status flags, all meant to be filled by other code; none of them computes or checks anything.
 * ESN_ServiceCallDataEx and ESN_ServiceCallDataPaged both extend ESN_ServiceCallData, and each
 * adds its own RecordCount. ESN_TALVIVEXTicketDetails holds lists of ESN_TALVIVEXTicketPart and
 * ESN_TALVIVEXTicketLabor. ESN_InvoiceDetail refers to ESN_AssetLocation. Unset non-nullable
 * DateTime members hold DateTime.MinValue, and unset references are null, except for the four
 * lists that the ticket constructor creates.
 */
using System;
using System.Collections.Generic;

namespace SolmeNo 
{
    #region Invoice 
    /// <summary>
    /// One invoice line with its header, coverage, meter, contact and mail-to data carried together
    /// in a single flat object, so header values repeat on every line of the same invoice.
    /// </summary>
    public class ESN_InvoiceDetail
    {
        public int InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string BillToCustomerNumber { get; set; }
        public string ShipToCustomerNumber { get; set; }
        public string SalesRepNumber { get; set; }
        public string Description { get; set; }
        public string Item { get; set; }
        public string EquipmentNumber { get; set; }
        public string Location { get; set; }
        public string UnitOfMeasure { get; set; }
        public double Quantity { get; set; }
        public double UnitPrice { get; set; }
        /// <summary>
        /// Stored as given: no member here derives it from Quantity and UnitPrice, so whoever fills
        /// the object must keep the three consistent. Money values in this class are double, while
        /// ESN_SCMaterialsUsed.Cost is decimal, so moving amounts between them needs an explicit
        /// conversion.
        /// </summary>
        public double ExtendedPrice { get; set; }
        public string ContractType { get; set; }
        /// <summary>
        /// Unset coverage and meter dates read as DateTime.MinValue, not null, so code that checks
        /// for a missing date must compare against that value.
        /// </summary>
        public DateTime CoveragePeriodFromDate { get; set; }
        public DateTime CoveratePeriodToDate { get; set; }
        public string ContractNumber { get; set; }
        public string MeterCode { get; set; }
        public double PreviousMeter { get; set; }
        public DateTime PreviousMeterDate { get; set; }
        public double CurrentMeter { get; set; }
        public double ServiceCopies { get; set; }
        public DateTime CurrentMeterDate { get; set; }
        public double ContractedUsage { get; set; }
        public string CallNumber { get; set; }
        public string ChargeType { get; set; }
        public int MeterGroupId { get; set; }
        public string MeterGroupName { get; set; }
        public string Attention { get; set; }
        public DateTime DueDate { get; set; }
        public double Total { get; set; }
        public double BalanceDue { get; set; }
        public string PONumber { get; set; }
        public double Tax { get; set; }
        public string PaymentTerms { get; set; }
        /// <summary>
        /// The mail-to members are public fields, not properties, so any mapping that enumerates
        /// only properties through reflection will skip all seven of them.
        /// </summary>
        public string MailToAttn;
        public string MailToName;
        public string MailToAddress;
        public string MailToCity;
        public string MailToState;
        public string MailToZip;
        public string MailToCountry;
        /// <summary>
        /// Null until assigned, because nothing in this class creates it.
        /// </summary>
        public ESN_AssetLocation AssetLocation { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string MeterType { get; set; }
    }
    #endregion
    #region Calls
    /// <summary>
    /// One row of a date-filtered call list; RecordCount sits on every row, so each row can carry a
    /// total alongside its own call data.
    /// </summary>
    public class ESN_CustomerServiceCallsByDate
    {
        public int RecordCount { get;set; }
        public string WorkOrderNumber { get; set; }
        public string ServiceCallNumber { get; set; }
        public string ServiceCallStatus { get; set; }
        public string EquipmentNumber { get; set; }
        public string ItemNumber { get; set; }
        public string CustomerNumber { get; set; }
        public string ContactCaller { get; set; }
        public string CallDescription { get; set; }
        public DateTime CallCreationDate { get; set; }
        public string CallType { get; set; }
        public string Technician { get; set; }
        public DateTime LastUpdate { get; set; }
    }
    public class ESN_OpenServiceCalls
    {
        public string EquipmentNumber { get; set; }
        public string SerialNumber { get; set; }
        public string ItemNumber { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Not created by any constructor, so it stays null until assigned and must be set before
        /// items are added.
        /// </summary>
        public List<ESN_OpenServiceCall_Detail> Calls { get; set; }
    }
    #endregion
    #region Service Type Data
    /// <summary>
    /// Four string members and no logic; every value is null until set.
    /// </summary>
    public class ESN_ServiceType
    {
        public string ServiceType { get; set; }
        public string ServiceTypeCode { get; set; }
        public string ServiceTypeDescription { get; set; }
        public string AssociatedCode { get; set; }
    }
    #endregion
    #region SDInfoExSync
    #region HD_TicketDetails
    public class ESN_TALVIVEXTicketDetails
    {
        /// <summary>
        /// Creates all four lists up front, so callers can add codes, parts and labor entries at
        /// once, and an empty ticket serializes with empty lists rather than null.
        /// </summary>
        public ESN_TALVIVEXTicketDetails()
        {
            ProblemCodes = new List<string>();
            SolutionCodes = new List<string>();
            Parts = new List<ESN_TALVIVEXTicketPart>();
            Labors = new List<ESN_TALVIVEXTicketLabor>();
        }
        public Int32 TicketDetailID { get; set; }
        public string TechnicianNumber { get; set; }
        public string QueueName { get; set; }
        public string Priority { get; set; }
        public string TicketStatus { get; set; }
        public string TicketCallType { get; set; }
        public string AssignedTo { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// A property named after its own type; C# works out from context whether DateTime means
        /// the property or System.DateTime, so member access inside this class stays valid.
        /// </summary>
        public DateTime DateTime { get; set; }
        public string TicketNumber { get; set; }
        public bool OpenCallsOnly { get; set; }
        public DateTime TicketEnteredDate { get; set; }
        public string TicketDescription { get; set; }
        public string PriorityRank { get; set; }
        public string Location { get; set; }
        public string CallerName { get; set; }
        public string CallerPhoneNumber { get; set; }
        public string WorkOrderNumber { get; set; }
        public DateTime RequiredDate { get; set; }
        public string BillCode { get; set; }
        public string CallerEmail { get; set; }
        public string ContractNumber { get; set; }
        public string AssetNumber { get; set; }
        public string AssetDescription { get; set; }
        public string AssetSerial { get; set; }
        public DateTime TicketLastUpdated { get; set; }
        public string PONumber { get; set; }
        public string OnHoldCode { get; set; }
        public List<string> ProblemCodes { get; set; }
        public List<string> SolutionCodes { get; set; }
        public List<ESN_TALVIVEXTicketPart> Parts { get; set; }
        public List<ESN_TALVIVEXTicketLabor> Labors { get; set; }
    }

    /// <summary>
    /// One part line on a ticket; UsageType is free text and is not checked against any list here.
    /// </summary>
    public class ESN_TALVIVEXTicketPart
    {
        public string ItemNumber { get; set; }
        public string ItemDescription { get; set; }
        public string UsageType { get; set; }
    }

    public class ESN_TALVIVEXTicketLabor
    {
        public DateTime StartDateTime { get; set; }
        public DateTime DispatchDateTime { get; set; }
        public DateTime StopDateTime { get; set; }
        /// <summary>
        /// Stored separately from the start and stop times; nothing here computes it from them, so
        /// it can disagree with StopDateTime minus StartDateTime if it is not set along with them.
        /// </summary>
        public double TotalTime { get; set; }
        public string Description { get; set; }
        public string TechnicianNumber { get; set; }
        public string TechnicianName { get; set; }
        public string ActivityCode { get; set; }
    }
    #endregion
    /// <summary>
    /// A note attached to a call by CallID; NoteCount is kept per note object and nothing here
    /// keeps it in step with how many notes exist.
    /// </summary>
    public class ESN_CallNote
    {
        public string Notes { get; set; }
        public int NoteID { get; set; }
        public string User { get; set; }
        public int CallID { get; set; }
        public int NoteCount { get; set; }
    }
    #endregion
    #region Task Order Return
    /// <summary>
    /// Public fields only; Quantity is double, so fractional amounts are allowed, and UsageStatus
    /// is a bare int with no enum limiting its values.
    /// </summary>
    public class SCMaterialUsed
    {
        public string ItemNumber;
        public double Quantity;
        public int UsageStatus;
        public string SerialNumber;
    }
    /// <summary>
    /// An item record joined with its technician, bin and warehouse data, using public fields. The
    /// int IDs default to 0 and the bools to false when not set, so 0 cannot be told apart from
    /// unset.
    /// </summary>
    public class SCItems
    {
        public int ItemID;
        public string ItemNumber;
        public string Description;
        public string ServiceCode;
        public int TechnicianID;
        public string TechnicianNumber;
        public int UsageStatus;
        public int RTInventoryID;
        public string BarCode;
        public bool IsReturnable;
        public double Quantity;
        public double Allocated;
        public bool Serialized;
        public string SerialNumber;
        public string Bin;
        public int BinID;
        public string Warehouse;
        public int WarehouseID;
        /// <summary>
        /// A plain field with no rule behind it in this class; whatever sets it decides its
        /// meaning.
        /// </summary>
        public bool isValid;
    }
    #endregion
    #region UWLX 
    /// <summary>
    /// Result of checking one item: IsValid defaults to false, so a result that is never filled in
    /// reads as not valid.
    /// </summary>
    public class SCResults
    {
        public SCResults() { }

        public string ItemNumber { get; set; }
        public string StatusMessage { get; set; }
        public bool IsValid { get; set; }
    }
    

    /// <summary>
    /// Extends the base call record with description texts and a delay code. It is a sibling of
    /// ESN_ServiceCallDataPaged, not convertible to it, though both declare their own RecordCount.
    /// </summary>
    public class ESN_ServiceCallDataEx : ESN_ServiceCallData
    {
        public int RecordCount { get; set; }
        public string PriorityDescription { get; set; }
        public string BillCodeDescription { get; set; }
        public string TermDescription { get; set; }
        public string MakeDescription { get; set; }
        public string ModelDescription { get; set; }
        public string TerritoryDescription { get; set; }
        public string DelayCode { get; set; }
        public string DelayCodeDescription { get; set; }
    }
    /// <summary>
    /// Base service call record shared by the extended and paged variants; every DateTime here is
    /// non-nullable, so CloseDate, DispatchDate and similar dates read as DateTime.MinValue when
    /// they are not set.
    /// </summary>
    public class ESN_ServiceCallData
    {
        public ESN_ServiceCallData() { }

        public string BillCode { get; set; }
        public string CallbackCall { get; set; }
        public DateTime CallDate { get; set; }
        public string Caller { get; set; }
        public string CallerContact { get; set; }
        public string CallerContactEmail { get; set; }
        public string CallerContactName { get; set; }
        public string CallerContactPhone { get; set; }
        public int CallID { get; set; }
        public string CallNumber { get; set; }

        public string CallTypeCategory { get; set; }
        public string CallTypeCategoryDesc { get; set; }
        public string CallType { get; set; }
        public string CallTypeDescription { get; set; }

        public string CancelCode { get; set; }
        public string CancelDescription { get; set; }
        public string CancelRemarks { get; set; }
        public DateTime CloseDate { get; set; }
        public string ContractNumber { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerCountry { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerPhone { get; set; }

        public string CustomerState { get; set; }
        public string CustomerZip { get; set; }
        public string Description { get; set; }
        public bool Dispatched { get; set; }
        public DateTime DispatchDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime EndDate { get; set; }
        public string EquipmentContact { get; set; }
        public string EquipmentContactPhone { get; set; }
        public string EquipmentContactEmail { get; set; }
        public int EquipmentID { get; set; }
        public string EquipmentNumber { get; set; }
        public string HoldCode { get; set; }
        public string HoldDescription { get; set; }
        public string IncompleteCode { get; set; }
        public string IncompleteDescription { get; set; }
        public DateTime InstallDate { get; set; }
        public string InstalledAddress { get; set; }
        public string InstalledCity { get; set; }
        public string InstalledCountry { get; set; }
        public string InstalledEmail { get; set; }
        public string InstalledName { get; set; }
        public string InstalledNumber { get; set; }
        public string InstalledPhone { get; set; }

        public string InstalledState { get; set; }
        public string InstalledZip { get; set; }
        public DateTime LastUpdate { get; set; }
        public string Make { get; set; }
        public string MasterCall { get; set; }
        public string Model { get; set; }
        public string Priority { get; set; }
        public string Remarks { get; set; }
        public string RescheduledCall { get; set; }
        /// <summary>
        /// Lower-case name kept as is; serializers that match names by exact case will expect that
        /// spelling.
        /// </summary>
        public bool requireMetersOnServiceCall { get; set; }
        public string SerialNumber { get; set; }
        public string ServiceCoverage { get; set; }

        public DateTime StartDate { get; set; }
        public string StatusCode { get; set; }
        public string StatusCodeDescription { get; set; }
        public int TechnicianID { get; set; }
        public string TechnicianClosingNotes { get; set; }
        public string TechnicianName { get; set; }
        public string TechnicianNumber { get; set; }
        public string TerritoryCode { get; set; }
        public string WorkOrderNumber { get; set; }
    }

    /// <summary>
    /// Adds only RecordCount, so a paged list can carry a total on each row without the extra
    /// description fields of the Ex variant.
    /// </summary>
    public class ESN_ServiceCallDataPaged : ESN_ServiceCallData
    {
        public int RecordCount { get; set; }
        
    }
    /// <summary>
    /// Odometer values are decimal and times are non-nullable DateTime; no distance or duration is
    /// worked out here.
    /// </summary>
    public class ESN_SCLabor
    {
        public ESN_SCLabor() { }

        public DateTime ArrivalDate { get; set; }
        public DateTime DispatchDate { get; set; }
        public DateTime DepartureDate { get; set; }
        public decimal OdometerStart { get; set; }
        public decimal OdometerEnd { get; set; }
    }
    public class ESN_SCMaterialsUsed
    {
        public ESN_SCMaterialsUsed() { }

        /// <summary>
        /// Decimal cost next to a double Quantity, so multiplying the two needs an explicit cast.
        /// </summary>
        public decimal Cost { get; set; }
        public string Description { get; set; }
        public string ItemNumber { get; set; }
        public string OEMNumber { get; set; }
        public double Quantity { get; set; }
    }
    /// <summary>
    /// Same shape as ESN_SCProblemCode, but a separate type, so the two cannot be assigned to each
    /// other.
    /// </summary>
    public class ESN_SCResolutionCode
    {
        public ESN_SCResolutionCode() { }
        public string Code { get; set; }
        public string Description { get; set; }
    }
    public class ESN_SCProblemCode
    {
        public ESN_SCProblemCode() { }
        public string Code { get; set; }
        public string Description { get; set; }
    }
    public class ESN_SCHoldCode
    {
        public ESN_SCHoldCode() { }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, unlike the other dates in this file, so an unset time reads as null rather
        /// than DateTime.MinValue.
        /// </summary>
        public DateTime? SetTime { get; set; }
        public DateTime? ReleaseTime { get; set; }
    }
    /// <summary>
    /// Member names are lower camel case, unlike most classes here, which matters for
    /// case-sensitive name mapping; meterRead is decimal.
    /// </summary>
    public class ESN_SCMeterReading
    {
        public ESN_SCMeterReading() { }

        public string meterType { get; set; }
        public string meterDescription { get; set; }
        public bool isSystemType { get; set; }
        public string meterCategory { get; set; }
        public decimal meterRead { get; set; }
        public DateTime meterReadDate { get; set; }
    }
    /// <summary>
    /// Status of one call plus three flags; every flag defaults to false until set.
    /// </summary>
    public class ESN_SCCallStatus
    {
        public ESN_SCCallStatus() { }

        public string callNumber { get; set; }
        public string statusCode { get; set; }
        public string statusCodeDescription { get; set; }
        public bool isArrived { get; set; }
        public bool hasLabor { get; set; }
        public bool hasHold { get; set; }
    }
    #endregion
}
