/*
 * Defines two row types for a find-any search result, one for customers and one for contacts, each
 * carrying a row number and display fields. Neither type has behavior; strings start empty and row
 * numbers at zero. Contact rows repeat the customer's number, name and part of the address.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// A customer row keeps FullAddress beside the separate Address, City, State and Zip; nothing
    /// ties them, so changing one does not update the other.
    /// </summary>
    [Serializable]
    public class talviVexFindAnyCustomer
    {
        /// <summary>
        /// RowNumber defaults to 0; the class assigns no numbering, so any ordering comes from
        /// whoever fills the rows.
        /// </summary>
        private int _rowNumber;
        public int RowNumber { get { return _rowNumber; } set { _rowNumber = value; } }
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
        private string _phone1 = string.Empty;
        public string Phone1 { get { return _phone1; } set { _phone1 = value; } }
    }

    /// <summary>
    /// A contact row has no Zip or FullAddress, unlike the customer row.
    /// </summary>
    [Serializable]
    public class talviVexFindAnyContact
    {
        private int _rowNumber;
        public int RowNumber { get { return _rowNumber; } set { _rowNumber = value; } }
        private string _contactNumber = string.Empty;
        public string ContactNumber { get { return _contactNumber; } set { _contactNumber = value; } }
        private string _firstName = string.Empty;
        public string FirstName { get { return _firstName; } set { _firstName = value; } }
        private string _lastName = string.Empty;
        public string LastName { get { return _lastName; } set { _lastName = value; } }
        private string _email = string.Empty;
        public string Email { get { return _email; } set { _email = value; } }
        private string _phone1 = string.Empty;
        public string Phone1 { get { return _phone1; } set { _phone1 = value; } }
        /// <summary>
        /// These customer fields are copies held on the contact row, not a reference to a
        /// talviVexFindAnyCustomer.
        /// </summary>
        private string _customerNumber = string.Empty;
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        private string _customerName = string.Empty;
        public string CustomerName { get { return _customerName; } set { _customerName = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
    }
}
