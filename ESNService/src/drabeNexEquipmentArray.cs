/*
 * Serializable list and record types for equipment. Each record holds identifiers, contract and
 * billing values, make, model and serial, network addresses, install and due dates, a location
 * with contact and address, two activity flags and optional extra key/value pairs. Strings start
 * empty, dates start at DateTime.MinValue and flags start at false. Every property passes its
 * field through unchanged, so no value is derived from another.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Extends List of type drabeNexEquipmentRecord.
    /// </summary>
    [Serializable]
    public class drabeNexEquipmentArray : List<drabeNexEquipmentRecord>
    {
    }

    /// <summary>
    /// Marked [Serializable] like its list type, so a whole drabeNexEquipmentArray can pass through
    /// serializers that require the attribute on every element.
    /// </summary>
    [Serializable]
    public class drabeNexEquipmentRecord
    {
        #region Private Variables
        /// <summary>
        /// AssetID and EquipmentNumber are two separate fields; setting one never updates the
        /// other, even though each property summary names the other as an alternative.
        /// </summary>
        private string _assetID = string.Empty;        //OriginationID
        private string _equipmentNumber = string.Empty;
        private string _customerNumber = string.Empty;     //cust
        private string _contractType = string.Empty;
        private string _billCode = string.Empty;
        private string _billCodeDescription = string.Empty;
        /// <summary>
        /// IsContractActive is stored, not computed from ContractExpiration, so the two can
        /// disagree if a producer sets only one.
        /// </summary>
        private bool _isContractActive;
        private DateTime _ContractExpiration = DateTime.MinValue;
        /// <summary>
        /// Both dates stay DateTime.MinValue until assigned, which a consumer sees instead of null.
        /// </summary>
        private DateTime _MeterDueDate = DateTime.MinValue;
        private string _makeDescription = string.Empty;                  //EquipmentMake
        private string _modelDescription = string.Empty;            //descr
        private string _serialNumber = string.Empty;        //serial
        /// <summary>
        /// MACAddress and IPAddress are plain strings, with no format check or parsing.
        /// </summary>
        private string _MACAddress = string.Empty;
        private string _IPAddress = string.Empty;
        /// <summary>
        /// InstallDate also defaults to DateTime.MinValue.
        /// </summary>
        private DateTime _installDate = DateTime.MinValue;          //install
        /// <summary>
        /// Location, contact and address values are one string each, so one record carries at most
        /// one of each.
        /// </summary>
        private string _location = string.Empty;           //loc_name
        private string _contact = string.Empty;            //Contact
        private string _contactEmail = string.Empty;
        private string _contactPhone = string.Empty;
        private string _address = string.Empty;           //addr1
        private string _city = string.Empty;               //city
        private string _state = string.Empty;              // st
        private string _zip = string.Empty;                //zip
        /// <summary>
        /// IsActive is independent of IsContractActive; both default to false, so a fresh record
        /// reports neither.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Null until assigned; it is a List of pairs, so duplicate keys are possible and lookups
        /// must scan it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #endregion

        #region Properties
        /// <summary>
        /// Equipment Number or Origination ID
        /// </summary>
        public string AssetID
        {
            get { return _assetID; }
            set { _assetID = value; }
        }

        /// <summary>
        /// Equipment Number or Asset ID
        /// </summary>
        public string EquipmentNumber
        {
            // Returns only _equipmentNumber; an empty result does not fall back to AssetID.
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }
        public string ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }
        public string BillCode
        {
            get { return _billCode; }
            set { _billCode = value; }
        }
        public string BillCodeDescription
        {
            get { return _billCodeDescription; }
            set { _billCodeDescription = value; }
        }
        public bool IsContractActive
        {
            get { return _isContractActive; }
            set { _isContractActive = value; }
        }
        public DateTime ContractExpiration
        {
            // The setter stores the DateTime as given, including its Kind, and no check compares
            // it with any other date.
            get { return _ContractExpiration; }
            set { _ContractExpiration = value; }
        }
        public DateTime MeterDueDate
        {
            get { return _MeterDueDate; }
            set { _MeterDueDate = value; }
        }
        public string MakeDescription
        {
            get { return _makeDescription; }
            set { _makeDescription = value; }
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
        public string MACAddress
        {
            get { return _MACAddress; }
            set { _MACAddress = value; }
        }
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        public DateTime InstallDate
        {
            get { return _installDate; }
            set { _installDate = value; }
        }
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        /// <summary>
        /// Primary ContactEmail
        /// </summary>
        public string ContactEmail
        {
            get { return _contactEmail; }
            set { _contactEmail = value; }
        }

        /// <summary>
        /// Primary ContactPhone
        /// </summary>
        public string ContactPhone
        {
            get { return _contactPhone; }
            set { _contactPhone = value; }
        }

        /// <summary>
        /// Street Address
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// City
        /// </summary>
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        /// <summary>
        /// State (or Country in an alternate implementation)
        /// </summary>
        public string State
        {
            // No list of valid codes is checked; any text is kept.
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// ZIP (or Postal Code in an alternate implementation)
        /// </summary>
        public string ZIP
        {
            // Kept as a string, so leading zeros and letters survive unchanged.
            get { return _zip; }
            set { _zip = value; }
        }
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Purpose : To store additional soft params in a key, value pair list format.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            // Returns the stored reference, so pairs added to it change this record.
            get { return this._additionalParameters; }
            set { this._additionalParameters = value; }
        }
        #endregion

    }
}
