/*
 * Carries one customer contact as flat fields with no behavior. Every text field starts as an
 * empty string, so a fresh object never yields null text unless a caller stores null. The three
 * flags start false and AdditionalParameters starts null. Being [Serializable], it is copied by
 * its private fields, so renaming a field changes that serialized form even when the property name
 * stays.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// One contact of a customer, as GetCustomerContactDetails returns it.
    /// </summary>
    [Serializable]
    public class CustomerContactDetail
    {
        /// <summary>
        /// Left null on construction, so callers that append extra name/value pairs have to create
        /// the list first. Duplicate keys are kept, since a list of pairs does no lookup.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        private string _contactNumber = string.Empty;
        public string ContactNumber { get { return _contactNumber; } set { _contactNumber = value; } }
        /// <summary>
        /// Links the contact to its customer; nothing here checks that ContactNumber and
        /// CustomerNumber are both filled.
        /// </summary>
        private string _customerNumber = string.Empty;
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        private string _firstName = string.Empty;
        public string FirstName { get { return _firstName; } set { _firstName = value; } }
        private string _lastName = string.Empty;
        public string LastName { get { return _lastName; } set { _lastName = value; } }
        /// <summary>
        /// PrefName and PrefFullName are stored apart from FirstName and LastName. No property
        /// builds one from the others, so each must be set on its own.
        /// </summary>
        private string _prefName = string.Empty;
        public string PrefName { get { return _prefName; } set { _prefName = value; } }
        private string _prefFullName = string.Empty;
        public string PrefFullName { get { return _prefFullName; } set { _prefFullName = value; } }
        private string _attn = string.Empty;
        public string Attn { get { return _attn; } set { _attn = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        private string _country = string.Empty;
        public string Country { get { return _country; } set { _country = value; } }
        private string _phone1 = string.Empty;
        public string Phone1 { get { return _phone1; } set { _phone1 = value; } }
        private string _phone2 = string.Empty;
        public string Phone2 { get { return _phone2; } set { _phone2 = value; } }
        private string _email = string.Empty;
        public string Email { get { return _email; } set { _email = value; } }
        private string _fax = string.Empty;
        public string Fax { get { return _fax; } set { _fax = value; } }
        private string _salesRep = string.Empty;
        public string SalesRep { get { return _salesRep; } set { _salesRep = value; } }
        private string _preferredContactMethod = string.Empty;
        public string PreferredContactMethod { get { return _preferredContactMethod; } set { _preferredContactMethod = value; } }
        /// <summary>
        /// EmailType is text here, while talviVexContactArray keeps a bool of the same name, so
        /// values can't be copied between the two types as they are.
        /// </summary>
        private string _emailType = string.Empty;
        public string EmailType { get { return _emailType; } set { _emailType = value; } }
        private string _contactType = string.Empty;
        public string ContactType { get { return _contactType; } set { _contactType = value; } }
        /// <summary>
        /// These flags default to false, so a contact built without setting them reads as off for
        /// each.
        /// </summary>
        private bool _includeMeterInstructions;
        public bool IncludeMeterInstructions { get { return _includeMeterInstructions; } set { _includeMeterInstructions = value; } }
        private bool _includeEquipmentLocationRemarks;
        public bool IncludeEquipmentLocationRemarks { get { return _includeEquipmentLocationRemarks; } set { _includeEquipmentLocationRemarks = value; } }
        private bool _einfoEnabled;
        public bool EinfoEnabled { get { return _einfoEnabled; } set { _einfoEnabled = value; } }
    }
}
