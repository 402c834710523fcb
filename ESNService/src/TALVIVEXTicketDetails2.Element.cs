/*
 * Serializable record for one service call. It holds descriptive text, five separate address sets
 * (customer, bill-to, contact, Address* and equipment), contract, scheduling, cancel and status
 * values, and nested labor and hold lists. Every string field starts as string.Empty, every
 * DateTime starts at DateTime.MinValue, and every int and bool starts at its default. The labor
 * list, the holds list and AdditionalParameters stay null until a caller assigns them. Each
 * property reads or writes exactly one field with no validation, trimming or conversion, so
 * whatever the producer sets is what a consumer reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Its labor and holds list types and their element types carry the same [Serializable]
    /// attribute, so a full ticket, nested lists included, can pass through serializers that
    /// require it.
    /// </summary>
    [Serializable]
    public class talviVexTicketDetails2
    {
        #region Private Members
        /// <summary>
        /// Problems and Repairs start as empty strings, so a fresh instance can be read with
        /// .Length or concatenated without a null check; the setter stores null if given null,
        /// which replaces that default.
        /// </summary>
        private string _problems = string.Empty;
        private string _repairs = string.Empty;

        /// <summary>
        /// Free text for the call as a whole, kept separate from Problems, Repairs and
        /// EquipDescription; none of these is derived from another.
        /// </summary>
        private string _ticketDescription = string.Empty;

        //CUSTOMER is served up with either TicketNumber OR WorkOrderNumber
        public string _customerNumber = string.Empty;
        /// <summary>
        /// Customer name and address parts are kept as separate strings, and no combined address
        /// property exists, so a consumer that needs a single line must join them itself.
        /// </summary>
        private string _customerName = string.Empty;
        private string _customerAddress = string.Empty;
        private string _customerCity = string.Empty;
        private string _customerState = string.Empty;
        private string _customerZip = string.Empty;

        //BILLTO & CONTRACT are served up ONLY with TicketNumber
        private string _billToCustomerNumber = string.Empty;
        /// <summary>
        /// The bill-to set parallels the customer set field for field but is held independently;
        /// copying customer values into bill-to is left to the caller.
        /// </summary>
        private string _billToName = string.Empty;
        private string _billToAddress = string.Empty;
        private string _billToCity = string.Empty;
        private string _billToState = string.Empty;
        private string _billToZip = string.Empty;

        //CONTACT is served up ONLY with TicketNumber
        private string _contactNumber = string.Empty;
        /// <summary>
        /// Contact fields hold email, address, phone, fax and name parts as unparsed strings, with
        /// no format enforced for email or phone.
        /// </summary>
        private string _contactEmail = string.Empty;
        private string _contactAddress = string.Empty;
        private string _contactCity = string.Empty;
        private string _contactState = string.Empty;
        private string _contactZip = string.Empty;
        private string _contactMethod = string.Empty;
        private string _contactPhone1 = string.Empty;
        private string _contactPhone2 = string.Empty;
        private string _contactFirstName = string.Empty;
        private string _contactLastName = string.Empty;
        /// <summary>
        /// ContactPrefFullName is stored apart from ContactFirstName and ContactLastName and is not
        /// built from them.
        /// </summary>
        private string _contactPrefFullName = string.Empty;
        private string _contactFax = string.Empty;
        /// <summary>
        /// The only bool in the contact set; it defaults to false on a fresh instance.
        /// </summary>
        private bool _contactEmailType;

        private string _equipmentNumber = string.Empty;
        private string _contractNumber = string.Empty;
        /// <summary>
        /// An int, so an unset ID reads 0 and cannot be told apart from an assigned 0.
        /// </summary>
        private int _contractDetailID;   //This is used when a DetailKey is returned from CEI lookup... DO NOT LOAD with CONTRACT...
        private string _technicianNumber = string.Empty;

        private string _callType = string.Empty;
        private string _callTypeDescription = string.Empty;
        private string _priority = string.Empty;
        private string _callStatus = string.Empty;
        /// <summary>
        /// Dates in this class default to DateTime.MinValue, which callers see instead of null when
        /// nothing was assigned.
        /// </summary>
        private DateTime _date = DateTime.MinValue;           //CallDate - date call entered System - could use reqDate for this as well...

        private string _onHoldDescription = string.Empty;
        private string _onHoldCode = string.Empty;
        /// <summary>
        /// EstStartDate likewise reads DateTime.MinValue until a value is set.
        /// </summary>
        private DateTime _estStartDate = DateTime.MinValue;

        /// <summary>
        /// Declared with System.String, which is the same type as the string keyword used
        /// elsewhere. This fourth address set is kept apart from the customer, bill-to, contact and
        /// equipment sets.
        /// </summary>
        private String _addressStreet = string.Empty;
        private String _addressCity = string.Empty;
        private String _addressState = string.Empty;
        private String _addressZip = string.Empty;

        /// <summary>
        /// Defaults to 0; nothing in this class sets or checks it.
        /// </summary>
        private int _DBFileHeaderID;
        private string _workOrderNumber = string.Empty;
        /// <summary>
        /// Held separately from Date; neither is filled from the other.
        /// </summary>
        private DateTime _reqDate = DateTime.MinValue;

        /// <summary>
        /// The equipment set is the only address set with a country field.
        /// </summary>
        private string _equipAddress = string.Empty;
        private string _equipCity = string.Empty;
        private string _equipState = string.Empty;
        private string _equipZip = string.Empty;
        private string _equipCountry = string.Empty;
        /// <summary>
        /// Office open and close values are strings, not DateTime or TimeSpan, so they pass through
        /// as given with no parsing.
        /// </summary>
        private string _equipOfficeOpen = string.Empty;
        private string _equipOfficeClose = string.Empty;
        private string _equipContact = string.Empty;
        private string _equipContactPhone = string.Empty;
        private string _equipContactFax = string.Empty;
        private string _equipLocation = string.Empty;
        private string _equipPrimaryNote = string.Empty;

        /// <summary>
        /// Defaults to false on a fresh instance, so until a producer sets it the record reports
        /// the non-ticket case.
        /// </summary>
        private bool _isTicket;     //if False then it is a WorkOrder.
        /// <summary>
        /// CancelCode, CancelCodeDescription and CancelDescription are three independent strings;
        /// the code description is not looked up from the code here.
        /// </summary>
        private string _cancelCode = string.Empty;
        private string _cancelCodeDescription = string.Empty;
        private string _cancelDescription = string.Empty;
        /// <summary>
        /// Reads DateTime.MinValue for a record where no close date was assigned.
        /// </summary>
        private DateTime _closeDate = DateTime.MinValue;
        private string _billCode = string.Empty;
        private string _queueNumber = string.Empty;
        private string _equipDescription = string.Empty;    //eqDesc
                
        private string _itemNumber = string.Empty;
        private string _itemDescription = string.Empty;

        /// <summary>
        /// Null until assigned, unlike the string fields, so a consumer iterating labor must test
        /// for null first.
        /// </summary>
        private TALVIVEXTicketDetails2Labor _laborArray;
        /// <summary>
        /// Also null until assigned; the getter does not create an empty list.
        /// </summary>
        private TALVIVEXTicketDetails2HoldsArray _holdsArray;

        /// <summary>
        /// Status and StatusDescription hold plain strings set by whatever fills this record; no
        /// codes are defined here.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned. As a List of pairs rather than a dictionary, it allows duplicate
        /// keys and keeps insertion order, and finding a key means scanning it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #endregion


        #region Properties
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

        //CUSTOMER
        public string CustomerNumber
        {
            // Reads and writes the public _customerNumber field, so a value set through the field
            // is seen by this property, and the other way round.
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

        //BILLTO & CONTRACT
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

        //CONTACT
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
        /// Returns the stored bool as set; no mapping to or from a string is done.
        /// </summary>
        public bool ContactEmailType
        {
            get { return _contactEmailType; }
            set { _contactEmailType = value; }
        }

        //Ticket Detail Related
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

        /// <summary>
        /// Passes the int straight through; a negative or zero value is stored as given.
        /// </summary>
        public int ContractDetailID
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

        /// <summary>
        /// The setter keeps the caller's DateTime unchanged, including its Kind, because nothing
        /// here converts time zones.
        /// </summary>
        public DateTime Date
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

        public DateTime EstStartDate
        {
            get { return _estStartDate; }
            set { _estStartDate = value; }
        }

        public String AddressStreet
        {
            get { return _addressStreet; }
            set { _addressStreet = value; }
        }

        public String AddressCity
        {
            get { return _addressCity; }
            set { _addressCity = value; }
        }

        public String AddressState
        {
            get { return _addressState; }
            set { _addressState = value; }
        }

        public String AddressZip
        {
            get { return _addressZip; }
            set { _addressZip = value; }
        }

        public int DBFileHeaderID
        {
            get { return _DBFileHeaderID; }
            set { _DBFileHeaderID = value; }
        }

        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set { _workOrderNumber = value; }
        }

        /// <summary>
        /// Same pass-through as Date; the two properties never read each other.
        /// </summary>
        public DateTime ReqDate
        {
            get { return _reqDate; }
            set { _reqDate = value; }
        }

        //Equipment properties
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

        /// <summary>
        /// Returns the flag as stored; no other field is cleared or filled when it changes.
        /// </summary>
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

        /// <summary>
        /// A pass-through like the other dates; setting it does not change Status or CallStatus.
        /// </summary>
        public DateTime CloseDate
        {
            get { return _closeDate; }
            set { _closeDate = value; }
        }

        public string BillCode
        {
            get { return _billCode; }
            set { _billCode = value; }
        }

        public string QueueNumber
        {
            get { return _queueNumber; }
            set { _queueNumber = value; }
        }

        public string EquipDescription
        {
            get { return _equipDescription; }
            set { _equipDescription = value; }
        }

        /// <summary>
        /// Item Number
        /// </summary>
        public string ItemNumber
        {
            // ItemNumber and ItemDescription are stored independently of EquipmentNumber and
            // EquipDescription.
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        /// <summary>
        /// Item Name/Description
        /// </summary>
        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }

        /// <summary>
        /// Labor can be non-existant if a call has only been entered, yet to be dispatched.
        /// </summary>
        public TALVIVEXTicketDetails2Labor LaborArray
        {
            // Returns the stored list reference itself, so adding to the returned list changes
            // this ticket's labor; assigning null removes it.
            get { return _laborArray; }
            set { _laborArray = value; }
        }

        /// <summary>
        /// Only used when requesting the Details of the Ticket
        /// </summary>
        public TALVIVEXTicketDetails2HoldsArray HoldsArray
        {
            // Like LaborArray, hands back the stored reference, so edits to the returned list show
            // up on this record.
            get { return _holdsArray; }
            set { _holdsArray = value; }
        }


        public string Status
        {
            // Returns string.Empty on a fresh instance, not null.
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Independent of Status; setting one leaves the other as it was.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Purpose : To store additional soft params in a key, value pair list format.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            // Returns the stored list reference or null, so callers that add pairs must first
            // assign a list.
            get { return this._additionalParameters; }
            set { this._additionalParameters = value; }
        }

        #endregion

    }
}
