/*
 * Holds the full detail of one service ticket as a serializable property bag. It covers problem
 * and repair descriptions; separate customer, bill-to, contact, service-address and
 * equipment-location blocks; contract and call data; cancel and close data; and a list of labor
 * entries. Every string starts empty and every flag false, while the labor list and additional
 * parameters start null. No property validates or derives anything, so code pairs such as CallType
 * and CallTypeDescription stay consistent only if whoever sets them keeps them so. The file also
 * declares the labor row type with its list, and a list of on-hold records with its own item type.
 */
namespace PriviLix.GARBERO.ESNService
{
    [System.Serializable()]
    public class talviVexTicketDetails
    {
        #region Private Members

        /// <summary>
        /// Defaults to false. It is a separate flag from the ContactEmail string, and nothing here
        /// sets one from the other.
        /// </summary>
        private bool _contactEmailType;
        /// <summary>
        /// False until set; IsTicket is not derived from any other field.
        /// </summary>
        private bool _isTicket;        
        /// <summary>
        /// Null until assigned, so LaborArray must be created before rows are added.
        /// </summary>
        private TALVIVEXTicketDetailsLabor _laborArray;
        /// <summary>
        /// Null until assigned; a list of pairs keeps insertion order and may hold the same key
        /// more than once.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        private string _problems = string.Empty;
        private string _repairs = string.Empty;
        private string _ticketDescription = string.Empty;
        /// <summary>
        /// This field is public, so callers can read or write it directly as well as through
        /// CustomerNumber. Both paths share the same storage and the same empty-string start.
        /// </summary>
        public string _customerNumber = string.Empty;
        /// <summary>
        /// The customer block below is held independently of the bill-to and contact blocks.
        /// Nothing copies one into another, so a ticket whose bill-to matches the customer needs
        /// both blocks filled.
        /// </summary>
        private string _customerName = string.Empty;
        private string _customerAddress = string.Empty;
        private string _customerCity = string.Empty;
        private string _customerState = string.Empty;
        private string _customerZip = string.Empty;
        /// <summary>
        /// The bill-to block has its own customer number as well as its own address, so the billed
        /// party can differ from CustomerNumber.
        /// </summary>
        private string _billToCustomerNumber = string.Empty;
        private string _billToName = string.Empty;
        private string _billToAddress = string.Empty;
        private string _billToCity = string.Empty;
        private string _billToState = string.Empty;
        private string _billToZip = string.Empty;
        /// <summary>
        /// ContactNumber, the two phone numbers and the fax are strings, so formats and leading
        /// zeros pass through unchanged.
        /// </summary>
        private string _contactNumber = string.Empty;
        private string _contactEmail = string.Empty;
        private string _contactAddress = string.Empty;
        private string _contactCity = string.Empty;
        private string _contactState = string.Empty;
        private string _contactZip = string.Empty;
        /// <summary>
        /// ContactMethod is a free string; no list of allowed values is checked here.
        /// </summary>
        private string _contactMethod = string.Empty;
        private string _contactPhone1 = string.Empty;
        private string _contactPhone2 = string.Empty;
        private string _contactFirstName = string.Empty;
        private string _contactLastName = string.Empty;
        /// <summary>
        /// Stored apart from the first and last name. ContactPrefFullName is not built from them,
        /// so changing one name leaves it stale unless it is also set.
        /// </summary>
        private string _contactPrefFullName = string.Empty;        
        private string _contactFax = string.Empty;
        private string _equipmentNumber = string.Empty;
        /// <summary>
        /// ContractDetailID is a string here, while the labor and attachment ids in this namespace
        /// are ints; any numeric use of it needs parsing.
        /// </summary>
        private string _contractNumber = string.Empty;
        private string _contractDetailID = string.Empty;
        private string _technicianNumber = string.Empty;
        /// <summary>
        /// The code and its description are set separately; changing CallType does not update
        /// CallTypeDescription.
        /// </summary>
        private string _callType = string.Empty;
        private string _callTypeDescription = string.Empty;
        /// <summary>
        /// Priority is text here, while ticket list rows carry both a Priority string and an int
        /// PriorityRank; nothing in these types converts between them.
        /// </summary>
        private string _priority = string.Empty;
        private string _callStatus = string.Empty;
        /// <summary>
        /// Dates on this type (Date, EstStartDate, ReqDate, CloseDate) are strings with no format
        /// rule, unlike the DateTime fields on labor rows; an unset one reads as an empty string.
        /// </summary>
        private string _date = string.Empty;
        private string _onHoldDescription = string.Empty;
        /// <summary>
        /// OnHoldCode and OnHoldDescription are a code/description pair that only the caller keeps
        /// in step. The records in TALVIVEXTicketDetailsLocalCallHoldArray carry the same pair
        /// together with set and release times.
        /// </summary>
        private string _onHoldCode = string.Empty;
        private string _estStartDate = string.Empty;
        /// <summary>
        /// The Address* fields form another address block, separate from the customer, bill-to and
        /// contact blocks, and none of them is filled from the others.
        /// </summary>
        private string _addressStreet = string.Empty;
        private string _addressCity = string.Empty;
        private string _addressState = string.Empty;
        private string _addressZip = string.Empty;
        private string _DBFileHeaderID = string.Empty;
        private string _workOrderNumber = string.Empty;
        private string _reqDate = string.Empty;
        private string _equipAddress = string.Empty;
        private string _equipCity = string.Empty;
        private string _equipState = string.Empty;
        private string _equipZip = string.Empty;
        private string _equipCountry = string.Empty;
        /// <summary>
        /// Office open and close times are free strings, so no time parsing or open-before-close
        /// check happens here.
        /// </summary>
        private string _equipOfficeOpen = string.Empty;
        private string _equipOfficeClose = string.Empty;
        /// <summary>
        /// The equipment-site contact fields stand apart from the Contact* fields above, so both
        /// can be filled with different people.
        /// </summary>
        private string _equipContact = string.Empty;
        private string _equipContactPhone = string.Empty;
        private string _equipContactFax = string.Empty;        
        private string _equipLocation = string.Empty;
        private string _equipPrimaryNote = string.Empty;
        /// <summary>
        /// The cancel data comes as a code, the code's description and a free-text description,
        /// which are three independent strings.
        /// </summary>
        private string _cancelCode = string.Empty;
        private string _cancelCodeDescription = string.Empty;
        private string _cancelDescription = string.Empty;
        /// <summary>
        /// CloseDate is a string like the other dates on this type and stays empty until it is set.
        /// </summary>
        private string _closeDate = string.Empty;        
       
        /// <summary>
        /// Status and StatusDescription appear on most top-level types in this namespace, with the
        /// same empty start and no checks.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        #endregion Private Members        

        #region Public Properties

        /// <summary>
        /// Every property in this region is a direct get/set on its backing field, so a read
        /// returns exactly what was last stored, including null.
        /// </summary>
        public string Problems
        {
            get { return _problems; }
            set { _problems = value; }
        }

        public string Repairs
        {
            get { return _repairs; }
            set { _repairs = value; }
        }

        public string TicketDescription
        {
            get { return _ticketDescription; }
            set { _ticketDescription = value; }
        }

        /// <summary>
        /// Reads and writes the public _customerNumber field, so a direct write to that field shows
        /// up here.
        /// </summary>
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        public string CustomerAddress
        {
            get { return _customerAddress; }
            set { _customerAddress = value; }
        }

        public string CustomerCity
        {
            get { return _customerCity; }
            set { _customerCity = value; }
        }

        public string CustomerState
        {
            get { return _customerState; }
            set { _customerState = value; }
        }

        public string CustomerZip
        {
            get { return _customerZip; }
            set { _customerZip = value; }
        }

        public string BillToCustomerNumber
        {
            get { return _billToCustomerNumber; }
            set { _billToCustomerNumber = value; }
        }

        public string BillToName
        {
            get { return _billToName; }
            set { _billToName = value; }
        }

        public string BillToAddress
        {
            get { return _billToAddress; }
            set { _billToAddress = value; }
        }

        public string BillToCity
        {
            get { return _billToCity; }
            set { _billToCity = value; }
        }

        public string BillToState
        {
            get { return _billToState; }
            set { _billToState = value; }
        }

        public string BillToZip
        {
            get { return _billToZip; }
            set { _billToZip = value; }
        }

        public string ContactNumber
        {
            get { return _contactNumber; }
            set { _contactNumber = value; }
        }

        public string ContactEmail
        {
            get { return _contactEmail; }
            set { _contactEmail = value; }
        }

        public string ContactAddress
        {
            get { return _contactAddress; }
            set { _contactAddress = value; }
        }

        public string ContactCity
        {
            get { return _contactCity; }
            set { _contactCity = value; }
        }

        public string ContactState
        {
            get { return _contactState; }
            set { _contactState = value; }
        }

        public string ContactZip
        {
            get { return _contactZip; }
            set { _contactZip = value; }
        }

        public string ContactMethod
        {
            get { return _contactMethod; }
            set { _contactMethod = value; }
        }

        public string ContactPhone1
        {
            get { return _contactPhone1; }
            set { _contactPhone1 = value; }
        }

        public string ContactPhone2
        {
            get { return _contactPhone2; }
            set { _contactPhone2 = value; }
        }

        public string ContactFirstName
        {
            get { return _contactFirstName; }
            set { _contactFirstName = value; }
        }

        public string ContactLastName
        {
            get { return _contactLastName; }
            set { _contactLastName = value; }
        }

        public string ContactPrefFullName
        {
            get { return _contactPrefFullName; }
            set { _contactPrefFullName = value; }
        }

        public string ContactFax
        {
            get { return _contactFax; }
            set { _contactFax = value; }
        }

        /// <summary>
        /// Plain bool; ContactEmail may be empty while this is true, since neither property checks
        /// the other.
        /// </summary>
        public bool ContactEmailType
        {
            get { return _contactEmailType; }
            set { _contactEmailType = value; }
        }

        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        public string ContractNumber
        {
            get { return _contractNumber; }
            set { _contractNumber = value; }
        }

        public string ContractDetailID
        {
            get { return _contractDetailID; }
            set { _contractDetailID = value; }
        }

        public string TechnicianNumber
        {
            get { return _technicianNumber; }
            set { _technicianNumber = value; }
        }

        public string CallType
        {
            get { return _callType; }
            set { _callType = value; }
        }

        public string CallTypeDescription
        {
            get { return _callTypeDescription; }
            set { _callTypeDescription = value; }
        }

        public string Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public string CallStatus
        {
            get { return _callStatus; }
            set { _callStatus = value; }
        }

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string OnHoldDescription
        {
            get { return _onHoldDescription; }
            set { _onHoldDescription = value; }
        }

        public string OnHoldCode
        {
            get { return _onHoldCode; }
            set { _onHoldCode = value; }
        }

        public string EstStartDate
        {
            get { return _estStartDate; }
            set { _estStartDate = value; }
        }

        public string AddressStreet
        {
            get { return _addressStreet; }
            set { _addressStreet = value; }
        }

        public string AddressCity
        {
            get { return _addressCity; }
            set { _addressCity = value; }
        }

        public string AddressState
        {
            get { return _addressState; }
            set { _addressState = value; }
        }

        public string AddressZip
        {
            get { return _addressZip; }
            set { _addressZip = value; }
        }
        
        public string DBFileHeaderID
        {
            get { return _DBFileHeaderID; }
            set { _DBFileHeaderID = value; }
        }

        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set { _workOrderNumber = value; }
        }

        public string ReqDate
        {
            get { return _reqDate; }
            set { _reqDate = value; }
        }

        public string EquipAddress
        {
            get { return _equipAddress; }
            set { _equipAddress = value; }
        }

        public string EquipCity
        {
            get { return _equipCity; }
            set { _equipCity = value; }
        }

        public string EquipState
        {
            get { return _equipState; }
            set { _equipState = value; }
        }

        public string EquipZip
        {
            get { return _equipZip; }
            set { _equipZip = value; }
        }

        public string EquipCountry
        {
            get { return _equipCountry; }
            set { _equipCountry = value; }
        }

        public string EquipOfficeOpen
        {
            get { return _equipOfficeOpen; }
            set { _equipOfficeOpen = value; }
        }

        public string EquipOfficeClose
        {
            get { return _equipOfficeClose; }
            set { _equipOfficeClose = value; }
        }

        public string EquipContact
        {
            get { return _equipContact; }
            set { _equipContact = value; }
        }

        public string EquipContactPhone
        {
            get { return _equipContactPhone; }
            set { _equipContactPhone = value; }
        }

        public string EquipContactFax
        {
            get { return _equipContactFax; }
            set { _equipContactFax = value; }
        }

        public string EquipLocation
        {
            get { return _equipLocation; }
            set { _equipLocation = value; }
        }

        public string EquipPrimaryNote
        {
            get { return _equipPrimaryNote; }
            set { _equipPrimaryNote = value; }
        }        

        public bool IsTicket
        {
            get { return _isTicket; }
            set { _isTicket = value; }
        }

        public string CancelCode
        {
            get { return _cancelCode; }
            set { _cancelCode = value; }
        }

        public string CancelCodeDescription
        {
            get { return _cancelCodeDescription; }
            set { _cancelCodeDescription = value; }
        }

        public string CancelDescription
        {
            get { return _cancelDescription; }
            set { _cancelDescription = value; }
        }

        public string CloseDate
        {
            get { return _closeDate; }
            set { _closeDate = value; }
        }        

        /// <summary>
        /// Returns the stored list itself, not a copy, so rows a caller adds through the getter
        /// change this ticket's data.
        /// </summary>
        public TALVIVEXTicketDetailsLabor LaborArray
        {
            get { return _laborArray; }
            set { _laborArray = value; }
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

        /// <summary>
        /// Same reference behavior: the returned list is the stored one, and it is null until
        /// assigned.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion Public Properties

    }

    /// <summary>
    /// List of labor rows; a ticket holds one through LaborArray.
    /// </summary>
    [System.Serializable()]
    public class TALVIVEXTicketDetailsLabor : System.Collections.Generic.List<talviVexTicketDetailsLabor> { }

    /// <summary>
    /// One labor entry on a ticket: who did the work, the activity code and its description, start
    /// and end times, remarks and notes.
    /// </summary>
    [System.Serializable()]
    public class talviVexTicketDetailsLabor
    {        
        #region Private Members

        /// <summary>
        /// Int id that defaults to 0, so a new row cannot be told apart by id from a row whose id
        /// really is 0.
        /// </summary>
        private int _laborDetailID;
        /// <summary>
        /// TechnicianNumber here and on the ticket are separate strings; nothing checks that a
        /// labor row's technician matches the ticket's.
        /// </summary>
        private string _technicianNumber = string.Empty;
        private string _technician = string.Empty;
        private string _activityCode = string.Empty;
        /// <summary>
        /// Kept apart from ActivityCode; setting the code leaves this description as it was.
        /// </summary>
        private string _ActivityCodeDescription = string.Empty;
        /// <summary>
        /// Start and end begin at DateTime.MinValue, so comparing against it tells whether a time
        /// was ever set. Nothing checks that end follows start. A duration computed as EndDatetime
        /// minus StartDatetime with only the start set gives a hugely negative TimeSpan, and with
        /// only the end set a hugely positive one.
        /// </summary>
        private System.DateTime _startDateTime = System.DateTime.MinValue;
        private System.DateTime _endDateTime = System.DateTime.MinValue;
        private string _remarks = string.Empty;
        private string _notes = string.Empty;        

        #endregion Private Members

        #region Public Properties

        public int LaborDetailID
        {
            get { return _laborDetailID; }
            set { _laborDetailID = value; }
        }

        public string TechnicianNumber
        {
            get { return _technicianNumber; }
            set { _technicianNumber = value; }
        }

        public string Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }

        public string ActivityCode
        {
            get { return _activityCode; }
            set { _activityCode = value; }
        }

        public string ActivityCodeDescription
        {
            get { return _ActivityCodeDescription; }
            set { _ActivityCodeDescription = value; }
        }
        
        /// <summary>
        /// The property name uses a lower-case t in Datetime while the field uses DateTime; callers
        /// must write StartDatetime and EndDatetime.
        /// </summary>
        public System.DateTime StartDatetime
        {
            get { return _startDateTime; }
            set { _startDateTime = value; }
        }

        public System.DateTime EndDatetime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        #endregion Public Properties

    }

    /// <summary>
    /// List of on-hold records, each with set and release times and two exclusion flags.
    /// </summary>
    [System.Serializable()]
    public class TALVIVEXTicketDetailsLocalCallHoldArray : System.Collections.Generic.List<privilixTicketDetailsLocalCallHold> { }

    /// <summary>
    /// One on-hold record: a code and description, set and release times, two exclusion flags and
    /// extra parameters.
    /// </summary>
    [System.Serializable()]
    public class privilixTicketDetailsLocalCallHold
    {
        #region Private Members

        /// <summary>
        /// Both flags default to false. They are independent, so a hold can be marked for one, both
        /// or neither.
        /// </summary>
        private bool _excludeFromResponseTime;
        private bool _excludeFromResolutionTime;
        /// <summary>
        /// Has no access modifier, so C# makes this field private like the others.
        /// AdditionalParameters exposes it, and it is null until assigned.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;        
        private string _onHoldCode = string.Empty;
        private string _onHoldDescription = string.Empty;
        /// <summary>
        /// Set and release times start at DateTime.MinValue and nothing orders them, so ReleaseTime
        /// minus SetTime on a hold with only SetTime assigned gives a large negative TimeSpan.
        /// </summary>
        private System.DateTime _setTime = System.DateTime.MinValue;
        private System.DateTime _releaseTime = System.DateTime.MinValue;

        #endregion Private Members

        #region Public Properties

        public string OnHoldCode
        {
            get { return _onHoldCode; }
            set { _onHoldCode = value; }
        }

        public string OnHoldDescription
        {
            get { return _onHoldDescription; }
            set { _onHoldDescription = value; }
        }


        public System.DateTime SetTime
        {
            get { return _setTime; }
            set { _setTime = value; }
        }

        public System.DateTime ReleaseTime
        {
            get { return _releaseTime; }
            set { _releaseTime = value; }
        }
        
        public bool ExcludeFromResponseTime
        {
            get { return _excludeFromResponseTime; }
            set { _excludeFromResponseTime = value; }
        }

        public bool ExcludeFromResolutionTime
        {
            get { return _excludeFromResolutionTime; }
            set { _excludeFromResolutionTime = value; }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion  Public Properties

    }
}
