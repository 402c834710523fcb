/*
 * Declares reply and record shapes for contact and customer lookups, all plain [Serializable]
 * carriers with no behavior. The reply types pair Status and StatusDescription, both starting
 * empty, with an optional payload. talviVexAddContact also carries a ContactNumber,
 * talviVexGetContacts carries a ContactArray, and talviVexEditContact carries the status alone.
 * The record types talviVexContactArray and privilixDHDCFindCustomerArray hold flat text fields
 * that start empty, and the contact record's flags start false.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Status and StatusDescription begin as empty strings, so a reply nobody fills in reads as
    /// empty text, not null.
    /// </summary>
    [Serializable]
    public class talviVexAddContact
    {
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        /// <summary>
        /// This number starts empty, so callers can't tell an unset number from an empty one by the
        /// value alone.
        /// </summary>
        private string _contactNumber = string.Empty;
        public string ContactNumber { get { return _contactNumber; } set { _contactNumber = value; } }
    }

    [Serializable]
    public class talviVexEditContact
    {
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }

    [Serializable]
    public class talviVexGetContacts
    {
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        /// <summary>
        /// Unlike the strings, this payload has no initializer and stays null until assigned, so a
        /// reply carrying only a status gives null here.
        /// </summary>
        private TALVIVEXContactArray _contactArray;
        public TALVIVEXContactArray ContactArray { get { return _contactArray; } set { _contactArray = value; } }
    }

    /// <summary>
    /// One contact of a customer.
    /// </summary>
    [Serializable]
    public class talviVexContactArray
    {
        /// <summary>
        /// Every text field starts empty and the four bool flags start false, so a record built
        /// with only a name has every flag off.
        /// </summary>
        private string _lastName = string.Empty;
        public string LastName { get { return _lastName; } set { _lastName = value; } }
        private string _firstName = string.Empty;
        public string FirstName { get { return _firstName; } set { _firstName = value; } }
        private string _contactNumber = string.Empty;
        public string ContactNumber { get { return _contactNumber; } set { _contactNumber = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        private string _phone1 = string.Empty;
        public string Phone1 { get { return _phone1; } set { _phone1 = value; } }
        private string _phone2 = string.Empty;
        public string Phone2 { get { return _phone2; } set { _phone2 = value; } }
        private string _email = string.Empty;
        public string Email { get { return _email; } set { _email = value; } }
        private string _contactMethod = string.Empty;
        public string ContactMethod { get { return _contactMethod; } set { _contactMethod = value; } }
        /// <summary>
        /// This EmailType is a bool, unlike the text EmailType of CustomerContactDetail, so the two
        /// can't be mapped field to field without conversion.
        /// </summary>
        private bool _emailType;
        public bool EmailType { get { return _emailType; } set { _emailType = value; } }
        private string _fax = string.Empty;
        public string Fax { get { return _fax; } set { _fax = value; } }
        private string _contactType = string.Empty;
        public string ContactType { get { return _contactType; } set { _contactType = value; } }
        private string _jobTitle = string.Empty;
        public string JobTitle { get { return _jobTitle; } set { _jobTitle = value; } }
        /// <summary>
        /// IsEquipmentContact, IsDecisionMakerContact and IsARContact are independent flags;
        /// nothing stops a contact from having several set or none.
        /// </summary>
        private bool _isEquipmentContact;
        public bool IsEquipmentContact { get { return _isEquipmentContact; } set { _isEquipmentContact = value; } }
        private bool _isDecisionMakerContact;
        public bool IsDecisionMakerContact { get { return _isDecisionMakerContact; } set { _isDecisionMakerContact = value; } }
        private bool _isARContact;
        public bool IsARContact { get { return _isARContact; } set { _isARContact = value; } }
    }

    /// <summary>
    /// One customer found.
    /// </summary>
    [Serializable]
    public class privilixDHDCFindCustomerArray
    {
        /// <summary>
        /// FullAddress and its parts are both kept. Nothing here builds one from the others, so
        /// each must be filled for them to stay in step.
        /// </summary>
        private string _customerNumber = string.Empty;
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        private string _customerName = string.Empty;
        public string CustomerName { get { return _customerName; } set { _customerName = value; } }
        private string _fullAddress = string.Empty;
        public string FullAddress { get { return _fullAddress; } set { _fullAddress = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        /// <summary>
        /// Only one phone number is kept for each customer found.
        /// </summary>
        private string _phone1 = string.Empty;
        public string Phone1 { get { return _phone1; } set { _phone1 = value; } }
    }
}
