/*
 * Holds one customer's extended details as a single serializable record rather than a list. It
 * covers identity and address text, a contact list, and credit, tax, shipping, pricing,
 * service-level, hold, sales and technician fields, plus status text and optional extras. Each
 * private field has a matching public property that reads and writes it directly with no checks.
 * The constructor sets every string to empty and creates an empty contact list, so only the credit
 * limit, the active flag and the extras list keep their type defaults of 0, false and null.
 */
using System;
using System.Collections.Generic;


namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Unlike the list-based response types beside it, a caller gets one record with its own status
    /// pair instead of a list of responses.
    /// </summary>
    [Serializable]
    public class GetCustomerDetailExt
    {
        private string _number;
        private string _name;
        private string _address;
        private string _city;
        private string _state;
        private string _zip;
        private string _country;
        private string _phone;
        private string _fax;
        private string _attention;
        private string _email;
        private string _website;
        private string _billToCustomerNumber;
        private string _customerTypeCode;
        private string _customerTypeDescription;
        /// <summary>
        /// The only collection the constructor creates; the extras list further down is left null.
        /// </summary>
        private List<CustomerContacts> _contact;
        /// <summary>
        /// Stored as a double and left at 0 until set, so a zero limit and an unset one look the
        /// same.
        /// </summary>
        private double _creditLimit;
        private string _ein;
        private string _taxCode;
        private string _taxCodeDescription;
        /// <summary>
        /// Tax-exempt status is held as text, not a flag, so its values are whatever the producer
        /// writes.
        /// </summary>
        private string _taxExempt;
        private string _taxNumber;
        private string _shipMethodCode;
        private string _shipMethodDescription;
        private string _priceLevelCode;
        private string _priceLevelDescription;
        private string _sLACode;
        private string _sLADescription;
        private string _onHoldCode;
        private string _onHoldDescription;
        private string _salesRepNumber;
        private string _salesRepName;
        private string _salesRepEmail;
        private string _technicianNumber;
        private string _technicianName;
        private string _technicianEmail;
        /// <summary>
        /// Defaults to false: a record built without setting it reads as inactive.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// The one reference field the constructor leaves null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        private string _status;
        private string _statusDescription;

        /// <summary>
        /// Property names keep a leading underscore and, for a few such as _EIN and _SLACode,
        /// differ in case from their fields; each accessor only reads or writes its backing field.
        /// </summary>
        public string _Number { get { return _number; } set { _number = value; } }
        public string _Name { get { return _name; } set { _name = value; } }
        public string _Address { get { return _address; } set { _address = value; } }
        public string _City { get { return _city; } set { _city = value; } }
        public string _State { get { return _state; } set { _state = value; } }
        public string _Zip { get { return _zip; } set { _zip = value; } }
        public string _Country { get { return _country; } set { _country = value; } }
        public string _Phone { get { return _phone; } set { _phone = value; } }
        public string _Fax { get { return _fax; } set { _fax = value; } }
        public string _Attention { get { return _attention; } set { _attention = value; } }
        public string _Email { get { return _email; } set { _email = value; } }
        public string _Website { get { return _website; } set { _website = value; } }
        public string _BillToCustomerNumber { get { return _billToCustomerNumber; } set { _billToCustomerNumber = value; } }
        public string _CustomerTypeCode { get { return _customerTypeCode; } set { _customerTypeCode = value; } }
        public string _CustomerTypeDescription { get { return _customerTypeDescription; } set { _customerTypeDescription = value; } }
        /// <summary>
        /// The setter swaps the reference, so a caller holding the previous list no longer sees
        /// changes made through this property.
        /// </summary>
        public List<CustomerContacts> _Contact { get { return _contact; } set { _contact = value; } }
        public double _CreditLimit { get { return _creditLimit; } set { _creditLimit = value; } }
        public string _EIN { get { return _ein; } set { _ein = value; } }
        public string _TaxCode { get { return _taxCode; } set { _taxCode = value; } }
        public string _TaxCodeDescription { get { return _taxCodeDescription; } set { _taxCodeDescription = value; } }
        public string _TaxExempt { get { return _taxExempt; } set { _taxExempt = value; } }
        public string _TaxNumber { get { return _taxNumber; } set { _taxNumber = value; } }
        public string _ShipMethodCode { get { return _shipMethodCode; } set { _shipMethodCode = value; } }
        public string _ShipMethodDescription { get { return _shipMethodDescription; } set { _shipMethodDescription = value; } }
        public string _PriceLevelCode { get { return _priceLevelCode; } set { _priceLevelCode = value; } }
        public string _PriceLevelDescription { get { return _priceLevelDescription; } set { _priceLevelDescription = value; } }
        public string _SLACode { get { return _sLACode; } set { _sLACode = value; } }
        public string _SLADescription { get { return _sLADescription; } set { _sLADescription = value; } }
        public string _OnHoldCode { get { return _onHoldCode; } set { _onHoldCode = value; } }
        public string _OnHoldDescription { get { return _onHoldDescription; } set { _onHoldDescription = value; } }
        public string _SalesRepNumber { get { return _salesRepNumber; } set { _salesRepNumber = value; } }
        public string _SalesRepName { get { return _salesRepName; } set { _salesRepName = value; } }
        public string _SalesRepEmail { get { return _salesRepEmail; } set { _salesRepEmail = value; } }
        public string _TechnicianNumber { get { return _technicianNumber; } set { _technicianNumber = value; } }
        public string _TechnicianName { get { return _technicianName; } set { _technicianName = value; } }
        public string _TechnicianEmail { get { return _technicianEmail; } set { _technicianEmail = value; } }
        public bool _IsActive { get { return _isActive; } set { _isActive = value; } }
        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }

        /// <summary>
        /// Assigning through the properties has the same effect as setting the fields, since every
        /// accessor is a plain pass-through; the order does not matter because no setter depends on
        /// another.
        /// </summary>
        public GetCustomerDetailExt()
        {
            _Number = string.Empty;
            _Name = string.Empty;
            _Address = string.Empty;
            _City = string.Empty;
            _State = string.Empty;
            _Zip = string.Empty;
            _Country = string.Empty;
            _Phone = string.Empty;
            _Fax = string.Empty;
            _Attention = string.Empty;
            _Email = string.Empty;
            _Website = string.Empty;
            _BillToCustomerNumber = string.Empty;
            _CustomerTypeCode = string.Empty;
            _CustomerTypeDescription = string.Empty;
            // Creating the list up front lets callers add contacts without a null check.
            _Contact = new List<CustomerContacts>();
            _EIN = string.Empty;
            _TaxCode = string.Empty;
            _TaxCodeDescription = string.Empty;
            _TaxExempt = string.Empty;
            _TaxNumber = string.Empty;
            _ShipMethodCode = string.Empty;
            _ShipMethodDescription = string.Empty;
            _PriceLevelCode = string.Empty;
            _PriceLevelDescription = string.Empty;
            _SLACode = string.Empty;
            _SLADescription = string.Empty;
            _OnHoldCode = string.Empty;
            _OnHoldDescription = string.Empty;
            _SalesRepNumber = string.Empty;
            _SalesRepName = string.Empty;
            _SalesRepEmail = string.Empty;
            _TechnicianNumber = string.Empty;
            _TechnicianName = string.Empty;
            _TechnicianEmail = string.Empty;
            // Status text starts empty, so an empty status does not by itself show whether the
            // record was ever filled.
            _Status = string.Empty;
            _StatusDescription = string.Empty;
        }
    }
}
