/*
 * Describes serializable customer-equipment results: a named list of responses, each with status
 * text, a record count, optional extras and a named list of equipment rows. Each row groups
 * equipment identity, three address blocks, several contact fields, territory and technician,
 * network addresses, item, make and model codes with descriptions, a last-order date, meters and a
 * custom-property object. The response constructor empties the status strings and creates the row
 * list, and the row constructor empties every string through its property. The record count is a
 * separately stored number, not computed from the row list.
 */
using System;
using System.Collections.Generic;
using QuaroVik.Models;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Named list wrapper giving the outer collection its own serializable type; it adds no
    /// members.
    /// </summary>
    [Serializable]
    public class CustomerEquipsExt : List<CustomerEquipsExtResponse>
    { }

    [Serializable]
    public class CustomerEquipsExtResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Set independently of the row list; nothing here keeps it equal to
        /// CustomerEquipExtArray.Count, so readers should not assume the two match.
        /// </summary>
        private int _recordCount;
        private string _status;
        private string _statusDescription;
        /// <summary>
        /// Row list field; non-null on a fresh response because the constructor fills it.
        /// </summary>
        private CustomerEquipExtArray _CustomerEquipExtArray;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get
            {
                return _additionalparameters;
            }
            set
            {
                _additionalparameters = value;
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
        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }

        public CustomerEquipExtArray CustomerEquipExtArray
        {
            get { return _CustomerEquipExtArray; }
            set { _CustomerEquipExtArray = value; }
        }

        /// <summary>
        /// Extras stay null and RecordCount stays 0 until a caller sets them.
        /// </summary>
        public CustomerEquipsExtResponse()
        {
            Status = string.Empty;
            StatusDescription = string.Empty;
            _CustomerEquipExtArray = new CustomerEquipExtArray();
        }
    }

    [Serializable]
    public class CustomerEquipExtArray : List<CustomerEquipExt>
    { }


    /// <summary>
    /// Addresses come in three parallel sets (location, customer and billing), each with its own
    /// customer number, address, city, state and zip; they are stored separately and never copied
    /// from one another.
    /// </summary>
    [Serializable]
    public class CustomerEquipExt
    {
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Left null by the constructor; this class only stores the reference and does nothing with
        /// its contents.
        /// </summary>
        private ESN_CustomProperty _customProperty;
        /// <summary>
        /// Nullable so that an absent last order is null rather than a sentinel date such as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _lastOrderDate;
        /// <summary>
        /// The meter list is not created by the constructor, so it stays null until assigned,
        /// unlike the string fields.
        /// </summary>
        private List<EquipmentMeter> _meters;
        /// <summary>
        /// Equipment number and serial number are separate text fields; the class does not tie one
        /// to the other or require either to be non-empty.
        /// </summary>
        private string _equipmentNumber;
        private string _locationCustomerNumber;
        private string _locationAddress;
        private string _locationCity;
        private string _locationState;
        private string _locationZip;
        private string _customerNumber;
        private string _customerAddress;
        private string _customerCity;
        private string _customerState;
        private string _customerZip;
        private string _billingCustomerNumber;
        private string _billingAddress;
        private string _billingCity;
        private string _billingState;
        private string _billingZip;
        /// <summary>
        /// Location remarks are free text, empty by default like every other string here.
        /// </summary>
        private string _locationRemarks;
        private string _contact;
        private string _contactPhone;
        /// <summary>
        /// The contact, phone and four role-specific contact fields are plain text with no format
        /// enforced.
        /// </summary>
        private string _equipmentContact;
        private string _decisionMakerContact;
        private string _meterContact;
        private string _shippingContact;
        /// <summary>
        /// Territory and technician are stored as text values, not as references to other records.
        /// </summary>
        private string _territory;
        private string _technician;
        /// <summary>
        /// IP and MAC addresses are kept as strings with no parsing or format check, so any text,
        /// including an empty string, is accepted.
        /// </summary>
        private string _ipAddress;
        private string _macAddress;
        /// <summary>
        /// Item, make and model each pair a code with a description; the pairs are set
        /// independently, so a code may sit beside an empty description.
        /// </summary>
        private string _item;
        private string _itemDescription;
        private string _make;
        private string _makeDescription;
        private string _model;
        private string _modelDescription;
        private string _serialNumber;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }
        public string LocationCustomerNumber
        {
            get { return _locationCustomerNumber; }
            set { _locationCustomerNumber = value; }
        }
        public string LocationAddress
        {
            get { return _locationAddress; }
            set { _locationAddress = value; }
        }
        public string LocationCity
        {
            get { return _locationCity; }
            set { _locationCity = value; }
        }
        public string LocationState
        {
            get { return _locationState; }
            set { _locationState = value; }
        }
        public string LocationZip
        {
            get { return _locationZip; }
            set { _locationZip = value; }
        }
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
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
        public string BillingCustomerNumber
        {
            get { return _billingCustomerNumber; }
            set { _billingCustomerNumber = value; }
        }
        public string BillingAddress
        {
            get { return _billingAddress; }
            set { _billingAddress = value; }
        }
        public string BillingCity
        {
            get { return _billingCity; }
            set { _billingCity = value; }
        }
        public string BillingState
        {
            get { return _billingState; }
            set { _billingState = value; }
        }
        public string BillingZip
        {
            get { return _billingZip; }
            set { _billingZip = value; }
        }
        public string LocationRemarks
        {
            get { return _locationRemarks; }
            set { _locationRemarks = value; }
        }
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public string ContactPhone
        {
            get { return _contactPhone; }
            set { _contactPhone = value; }
        }
        public string EquipmentContact
        {
            get { return _equipmentContact; }
            set { _equipmentContact = value; }
        }
        public string DecisionMakerContact
        {
            get { return _decisionMakerContact; }
            set { _decisionMakerContact = value; }
        }
        public string MeterContact
        {
            get { return _meterContact; }
            set { _meterContact = value; }
        }
        public string ShippingContact
        {
            get { return _shippingContact; }
            set { _shippingContact = value; }
        }
        public string Territory
        {
            get { return _territory; }
            set { _territory = value; }
        }
        public string Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }
        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }
        public string MACAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }
        public string Item
        {
            get { return _item; }
            set { _item = value; }
        }
        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }
        public string Make
        {
            get { return _make; }
            set { _make = value; }
        }
        public string MakeDescription
        {
            get { return _makeDescription; }
            set { _makeDescription = value; }
        }
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }
        public string ModelDescription
        {
            get { return _modelDescription; }
            set { _modelDescription = value; }
        }
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        /// <summary>
        /// HasValue is false when no last order was set; readers should check it before using
        /// Value, which throws when there is no value.
        /// </summary>
        public DateTime? LastOrderDate
        {
            get { return _lastOrderDate; }
            set { _lastOrderDate = value; }
        }

        /// <summary>
        /// Assigning a list stores the caller's reference, so later changes to that list show
        /// through this property.
        /// </summary>
        public List<EquipmentMeter> Meters
        {
            get { return _meters; }
            set { _meters = value; }
        }

        public ESN_CustomProperty CustomProperty
        {
            get { return _customProperty; }
            set { _customProperty = value; }
        }
        /// <summary>
        /// Every string is emptied through its property; the date, meter list, custom property and
        /// extras keep their null defaults.
        /// </summary>
        public CustomerEquipExt()
        {
            EquipmentNumber = string.Empty;
            LocationCustomerNumber = string.Empty;
            LocationAddress = string.Empty;
            LocationCity = string.Empty;
            LocationState = string.Empty;
            LocationZip = string.Empty;
            CustomerNumber = string.Empty;
            CustomerAddress = string.Empty;
            CustomerCity = string.Empty;
            CustomerState = string.Empty;
            CustomerZip = string.Empty;
            BillingCustomerNumber = string.Empty;
            BillingAddress = string.Empty;
            BillingCity = string.Empty;
            BillingState = string.Empty;
            BillingZip = string.Empty;
            LocationRemarks = string.Empty;
            Contact = string.Empty;
            ContactPhone = string.Empty;
            EquipmentContact = string.Empty;
            DecisionMakerContact = string.Empty;
            MeterContact = string.Empty;
            ShippingContact = string.Empty;
            Territory = string.Empty;
            Technician = string.Empty;
            IPAddress = string.Empty;
            MACAddress = string.Empty;
            Item = string.Empty;
            ItemDescription = string.Empty;
            Make = string.Empty;
            MakeDescription = string.Empty;
            Model = string.Empty;
            ModelDescription = string.Empty;
            SerialNumber = string.Empty;
        }
    }
    
}
