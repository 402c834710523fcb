/*
 * Holds serializable result data for a contact-to-customer lookup: a named list of response
 * records, each with a status pair, optional key/value extras and a named list of contact-customer
 * rows. The response constructor empties both status strings and creates the row list, so a fresh
 * response already reports empty status and zero rows. Each row's constructor empties all its text
 * fields, while its two flags start false and its extras list stays null.
 */
using System.Collections.Generic;
using System;



namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class ContactCustomers : List<ContactCustomerResponse>
    { }

    [Serializable]
    public class ContactCustomerResponse
    {
        /// <summary>
        /// Null until assigned; unlike the row list, the constructor below does not create it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameter;
        private string _status;
        private string _statusDescription;
        private ContactCustomersArray _ContactCustomerArray;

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

        public ContactCustomersArray ContactCustomersArray
        {
            get { return _ContactCustomerArray; }
            set { _ContactCustomerArray = value; }
        }

        /// <summary>
        /// Status strings are set through their properties and the row list through its field; both
        /// routes store the same values, since the accessors do no extra work.
        /// </summary>
        public ContactCustomerResponse()
        {
            Status = string.Empty;
            StatusDescription = string.Empty;
            _ContactCustomerArray = new ContactCustomersArray();
        }
    }

    [Serializable]
    public class ContactCustomersArray : List<ContactCustomer>
    { }

    [Serializable]
    public class ContactCustomer
    {
        /// <summary>
        /// Runtime serialization stores private fields by name, so renaming a field changes the
        /// stored form even when the public property names stay the same.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Both flags default to false, so a row reads as neither master nor inherited unless the
        /// producer sets them.
        /// </summary>
        private bool _isMaster;
        private bool _isInherited;
        private string _contactNumber;
        private string _customerNumber;
        private string _customerName;
        private string _billToCustomerNumber;
        private string _address;
        private string _city;
        private string _state;
        private string _zip;

        /// <summary>
        /// The public name keeps its leading underscore; the accessor reads and writes the field
        /// directly with no null check.
        /// </summary>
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
        public string BillToCustomerNumber
        {
            get { return _billToCustomerNumber; }
            set { _billToCustomerNumber = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        public string Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }
        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }
        public bool IsInherited
        {
            get { return _isInherited; }
            set { _isInherited = value; }
        }
        /// <summary>
        /// Every string field is emptied here so a bare row carries empty text rather than nulls;
        /// the extras list is not created.
        /// </summary>
        public ContactCustomer()
        {
            _contactNumber = string.Empty;
            _customerNumber = string.Empty;
            _customerName = string.Empty;
            _billToCustomerNumber = string.Empty;
            _address = string.Empty;
            _city = string.Empty;
            _state = string.Empty;
            _zip = string.Empty;
        }
    }
}
