/*
 * Serializable ticket-list data. A talviVexTicketList carries one TALVIVEXTicketListArray of
 * summary rows plus a status, a status description and extra key/value parameters, and the outer
 * TALVIVEXTicketList holds several such results. Each talviVexTicketListArray row summarizes one
 * ticket with priority, dates, customer, caller, assignment and queue data. TicketList and every
 * AdditionalParameters list start null, so a caller must create them before adding to them;
 * strings start empty and DateTime fields start at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Outer list; each item is a full ticket-list result with its own status.
    /// </summary>
    [Serializable()]
    public class TALVIVEXTicketList : List<talviVexTicketList> { }

    [Serializable()]
    public class talviVexTicketList
    {
        #region Private Memebers
        /// <summary>
        /// Null until assigned; TicketList returns the stored list itself, so adding rows through
        /// it changes this object.
        /// </summary>
        private TALVIVEXTicketListArray _ticketList;
        /// <summary>
        /// Null until assigned; as a list of pairs it keeps insertion order and allows repeated
        /// keys.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion Private Members

        #region Public Propertie
        public TALVIVEXTicketListArray TicketList
        {
            get { return _ticketList; }
            set { _ticketList = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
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

        #endregion Public Propertie

    }

    [Serializable()]
    public class TALVIVEXTicketListArray : List<talviVexTicketListArray> { }

    /// <summary>
    /// One summary row per ticket; unlike talviVexTicketDetails, it keeps dates as DateTime and not
    /// as strings.
    /// </summary>
    [Serializable()]
    public class talviVexTicketListArray
    {
        #region Private Memebers
        /// <summary>
        /// The Priority text and PriorityRank are separate. PriorityRank starts at 0 and is not
        /// derived from Priority, so sorting by rank only works once a caller has set it.
        /// </summary>
        private string _priority = string.Empty;
        private int _priorityRank = 0;
        /// <summary>
        /// DateEntered is set to DateTime.MinValue explicitly, while _requiredDate and _dateTime
        /// have no initializer. Since default(DateTime) is the same MinValue, all three read
        /// DateTime.MinValue until set.
        /// </summary>
        private DateTime _dateEntered = DateTime.MinValue;
        private string _ticketDescription = string.Empty;
        private string _customerName = string.Empty;
        private string _customerNumber = string.Empty;
        private string _callerName = string.Empty;
        private string _location = string.Empty;
        private string _ticketNumber = string.Empty;
        /// <summary>
        /// TicketStatus and StatusType are two independent strings; neither constrains the other.
        /// </summary>
        private string _ticketStatus = string.Empty;
        private string _statusType = string.Empty;
        private string _callType = string.Empty;
        private string _billCode = string.Empty;
        /// <summary>
        /// AssignedTo and QueueName are free strings; no link to the queue groups in
        /// talviVexTicketQueueList is checked here.
        /// </summary>
        private string _assignedTo = string.Empty;
        private DateTime _requiredDate;
        private string _workOrderNumber = string.Empty;
        private string _hcDescription = string.Empty;
        private string _queueName = string.Empty;
        private string _callerPhone = string.Empty;
        private bool _hasUnreadMessages;
        private DateTime _dateTime;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion Private Members

        #region Public Propertie
        public string Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public int PriorityRank
        {
            get { return _priorityRank; }
            set { _priorityRank = value; }
        }

        public DateTime DateEntered
        {
            get { return _dateEntered; }
            set { _dateEntered = value; }
        }


        public string TicketDescription
        {
            get { return _ticketDescription; }
            set { _ticketDescription = value; }
        }

        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        public string CallerName
        {
            get { return _callerName; }
            set { _callerName = value; }
        }
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }

        public string TicketStatus
        {
            get { return _ticketStatus; }
            set { _ticketStatus = value; }
        }

        public string StatusType
        {
            get { return _statusType; }
            set { _statusType = value; }
        }

        public string CallType
        {
            get { return _callType; }
            set { _callType = value; }
        }

        public string BillCode
        {
            get { return _billCode; }
            set { _billCode = value; }
        }

        public string AssignedTo
        {
            get { return _assignedTo; }
            set { _assignedTo = value; }
        }

        /// <summary>
        /// An unset RequiredDate is DateTime.MinValue, which compares earlier than any real time.
        /// </summary>
        public DateTime RequiredDate
        {
            get { return _requiredDate; }
            set { _requiredDate = value; }
        }

        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set { _workOrderNumber = value; }
        }

        public string HCDescription
        {
            get { return _hcDescription; }
            set { _hcDescription = value; }
        }

        public string QueueName
        {
            get { return _queueName; }
            set { _queueName = value; }
        }

        public string CallerPhone
        {
            get { return _callerPhone; }
            set { _callerPhone = value; }
        }

        public bool HasUnreadMessages
        {
            get { return _hasUnreadMessages; }
            set { _hasUnreadMessages = value; }
        }

        /// <summary>
        /// This property has the same name as its type. C# resolves static uses such as
        /// DateTime.MinValue inside this class to System.DateTime, so the field initializers above
        /// still compile. Code added to this class that names DateTime resolves by the same rule:
        /// static access goes to System.DateTime and instance access to this property.
        /// </summary>
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        #endregion Public Propertie

    }
}
