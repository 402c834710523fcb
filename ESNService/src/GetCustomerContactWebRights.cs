/*
 * Models serializable web-access rights for contact and customer pairs: a named list of responses,
 * each with status text, optional extras and a named list of right rows. Each row pairs a contact
 * number, customer number and customer name with a set of independent boolean switches. The
 * response constructor empties the status strings and creates an empty row list. The row
 * constructor empties its three strings, leaving every switch false and the extras list null.
 */
using System;
using System.Collections.Generic;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class CustomerContactWebRights : List<CustomerContactWebRightResponse>
    { }

    [Serializable]
    public class CustomerContactWebRightResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameter;
        private string _status;
        private string _statusDescription;
        /// <summary>
        /// Row list field; never null on a freshly built response because the constructor fills it.
        /// </summary>
        private CustomerContactWebRightsArray _customerContactWebRightArray;

        public List<KeyValuePair<string, string>> AdditionalParameter
        {
            get
            {
            return _additionalparameter;
            }
            set
            {
            _additionalparameter = value;
            }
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
        public CustomerContactWebRightsArray CustomerContactWebRightsArray
        {
            get { return _customerContactWebRightArray; }
            set { _customerContactWebRightArray = value; }
        }

        /// <summary>
        /// Creating the list here lets callers add rows straight away without first assigning one.
        /// </summary>
        public CustomerContactWebRightResponse()
        {
            Status = string.Empty;
            StatusDescription = string.Empty;
            _customerContactWebRightArray = new CustomerContactWebRightsArray();
        }
    }

    [Serializable]
    public class CustomerContactWebRightsArray : List<CustomerContactWebRight>
    { }

    [Serializable()]
    public class CustomerContactWebRight
    {
        private List<KeyValuePair<string, string>> _additionalParameters;
        private string _contactNumber;
        private string _customerNumber;
        private string _customerName;
        /// <summary>
        /// Every switch defaults to false, so a row built without setting them grants nothing; the
        /// class keeps no link between switches, so none implies another.
        /// </summary>
        private bool _einfoEnabled;
        private bool _equipment;
        private bool _salesOrders;
        private bool _serviceCalls;
        private bool _meterEntry;
        private bool _accountHistory;
        private bool _serviceHistory;
        private bool _orderByCategory;
        /// <summary>
        /// A plain stored flag like the rest; nothing in this class acts on it.
        /// </summary>
        private bool _propagateToLocations;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        public string ContactNumber
        {
            get { return _contactNumber; }
            set { _contactNumber = value; }
        }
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
        public bool EinfoEnabled
        {
            get { return _einfoEnabled; }
            set { _einfoEnabled = value; }
        }
        public bool Equipment
        {
            get { return _equipment; }
            set { _equipment = value; }
        }
        public bool SalesOrders
        {
            get { return _salesOrders; }
            set { _salesOrders = value; }
        }
        public bool ServiceCalls
        {
            get { return _serviceCalls; }
            set { _serviceCalls = value; }
        }
        public bool MeterEntry
        {
            get { return _meterEntry; }
            set { _meterEntry = value; }
        }
        public bool AccountHistory
        {
            get { return _accountHistory; }
            set { _accountHistory = value; }
        }
        public bool ServiceHistory
        {
            get { return _serviceHistory; }
            set { _serviceHistory = value; }
        }
        public bool OrderByCategory
        {
            get { return _orderByCategory; }
            set { _orderByCategory = value; }
        }
        public bool PropagateToLocations
        {
            get { return _propagateToLocations; }
            set { _propagateToLocations = value; }
        }
        /// <summary>
        /// Only the three text fields are set; the switches stay false and the extras list stays
        /// null.
        /// </summary>
        public CustomerContactWebRight()
        {
            _contactNumber = string.Empty;
            _customerNumber = string.Empty;
            _customerName = string.Empty;
        }
    }
}
