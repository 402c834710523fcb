/*
 * Defines serializable data holders for a ticket list result: an outer list of result records,
 * each holding a list of detailed ticket rows, a separate list of ticket-number entries, status
 * text and an optional key/value list. Both inner lists are created empty with each record.
 * Nothing links the two lists, so a number in one need not match a ticket in the other, and their
 * counts may differ. All properties are direct field reads and writes.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to List&lt;talviVexTicketList2&gt;; entries keep insertion order, and
    /// duplicates are allowed.
    /// </summary>
    [Serializable]
    public class TALVIVEXTicketList2 : List<talviVexTicketList2>
    {

    }


    /// <summary>
    /// One ticket list result record.
    /// </summary>
    [Serializable]
    public class talviVexTicketList2
    {
        /// <summary>
        /// Created up front, so TicketList returns an empty list rather than null until a setter
        /// replaces it.
        /// </summary>
        private TALVIVEXTicketList2Array _ticketList = new TALVIVEXTicketList2Array();


        /// <summary>
        /// Filled independently of TicketList; neither setter nor getter copies or checks entries
        /// between the two.
        /// </summary>
        private TALVIVEXTicketList2NumberArray _ticketNumberList = new TALVIVEXTicketList2NumberArray();



        /// <summary>
        /// Left null on a new record, unlike the two lists above.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public TALVIVEXTicketList2Array TicketList
        {
            get
            {
                return _ticketList;
            }
            set { _ticketList = value; }

        }

        public TALVIVEXTicketList2NumberArray TicketNumberList
        {
            get
            {
                return _ticketNumberList;
            }
            set { _ticketNumberList = value; }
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
        /// <summary>
        /// Starts as string.Empty; StatusDescription below does the same.
        /// </summary>
        private string _status = string.Empty;

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        private string _statusDescription = string.Empty;
    }

    /// <summary>
    /// A plain List&lt;talviVexTicketList2Array&gt; with no added behavior.
    /// </summary>
    [Serializable]
    public class TALVIVEXTicketList2Array : List<talviVexTicketList2Array>
    {

    }

    /// <summary>
    /// One detailed ticket row; its text fields start as string.Empty and its numbers at zero.
    /// </summary>
    [Serializable]
    public class talviVexTicketList2Array
    {
        private string _priority = string.Empty;

        /// <summary>
        /// Set to DateTime.MinValue explicitly, which equals the default a DateTime field would get
        /// anyway, so an unset DateEntered reads as 0001-01-01 00:00:00.
        /// </summary>
        private DateTime _dateEntered = DateTime.MinValue;

        /// <summary>
        /// An int that starts at 0. It is stored separately from the Priority text, and the class
        /// does not derive either one from the other.
        /// </summary>
        private int _priorityRank;

        private string _ticketDescription = string.Empty;

        private string _customerName = string.Empty;

        private string _customerNumber = string.Empty;

        private string _callerName = string.Empty;

        private string _location = string.Empty;

        private string _ticketNumber = string.Empty;

        private string _ticketStatus = string.Empty;

        private string _statusType = string.Empty;

        private string _callType = string.Empty;

        private string _billCode = string.Empty;

        private string _assignedTo = string.Empty;

        /// <summary>
        /// Has no initializer, so it starts as default(DateTime), the same value as
        /// DateTime.MinValue; code testing for an unset date can compare against that value. The
        /// DateTime field further down starts the same way.
        /// </summary>
        private DateTime _requiredDate;

        private string _workOrderNumber = string.Empty;

        private string _hcDescription = string.Empty;

        private string _queueName = string.Empty;

        private string _callerPhone = string.Empty;

        /// <summary>
        /// False until set.
        /// </summary>
        private bool _hasUnreadMessages;

        private DateTime _dateTime;

        private List<KeyValuePair<string, string>> _additionalParameters;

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
        /// A property may share its type's name. Where a type is expected inside this class, such
        /// as the field declarations, DateTime still resolves to System.DateTime.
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
    }

    /// <summary>
    /// A plain List&lt;talviVexTicketList2NumberInfo&gt; with no added behavior.
    /// </summary>
    [Serializable]
    public class TALVIVEXTicketList2NumberArray : List<talviVexTicketList2NumberInfo>
    {

    }

    /// <summary>
    /// One ticket-number entry: a number string that starts empty, plus an AdditionalParameters
    /// list that starts null.
    /// </summary>
    [Serializable]
    public class talviVexTicketList2NumberInfo
    {
        private string _ticketNumber = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;

        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
