using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Because this class is marked Serializable and has no DataContract attribute, WCF serializes
    /// its private fields by field name rather than its properties. Renaming any field below
    /// therefore changes the wire format that clients see.
    /// </summary>
    [Serializable]
    public class talviVexGetCustomerDetail
    {
        #region Local Variables        
        /// <summary>
        /// The string fields start as empty strings, so a freshly built reply never returns null
        /// text. Deserialization does not run these initializers, though, so a field missing from
        /// incoming data stays null.
        /// </summary>
        private string _customerNumber = string.Empty;
        private string _CustomerName = string.Empty;
        private string _address = string.Empty;
        private string _city = string.Empty;
        private string _state = string.Empty;
        private string _zip = string.Empty;
        private string _phone1 = string.Empty;
        private string _website = string.Empty;
        private string _billToName = string.Empty;
        private string _billtoAddress = string.Empty;
        private string _billToCity = string.Empty;
        private string _billToState = string.Empty;
        private string _billtoZip = string.Empty;
        /// <summary>
        /// The credit figures are double, not decimal, so values such as 0.1 are not stored
        /// exactly. Both figures default to 0 when the service does not set them.
        /// </summary>
        private double _billToCreditLimit = 0;
        private double _billToCreditBalance = 0;
        private string _billToCreditStatus = string.Empty;
        private string _billToTerms = string.Empty;
        private string _billToChargeMethod = string.Empty;
        /// <summary>
        /// The three child lists start empty rather than null, so callers can add items without a
        /// null check. A setter can still replace a list with null.
        /// </summary>
        private TALVIVEXGetCustomerDetailContacts _contacts = new TALVIVEXGetCustomerDetailContacts();
        private TALVIVEXGetCustomerDetailLocations _locations = new TALVIVEXGetCustomerDetailLocations();
        private TALVIVEXGetCustomerDetailContracts _contracts = new TALVIVEXGetCustomerDetailContracts();
        /// <summary>
        /// Status and StatusDescription carry the call's outcome. Their values are set by the
        /// service code that fills this shape.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Unlike the other fields, this list has no initializer and stays null until it is set.
        /// Check for null before adding to it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the CustomerNumber
        /// </summary> 
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set
            {
                _customerNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the CustomerName
        /// </summary> 
        public string CustomerName
        {
            get { return _CustomerName; }
            set
            {
                _CustomerName = value;
            }
        }

        /// <summary>
        /// Gets or sets the Address
        /// </summary> 
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
            }
        }

        /// <summary>
        /// Gets or sets the City
        /// </summary> 
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
            }
        }

        /// <summary>
        /// Gets or sets the State
        /// </summary> 
        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Gets or sets the Zip
        /// </summary> 
        public string Zip
        {
            get { return _zip; }
            set
            {
                _zip = value;
            }
        }

        /// <summary>
        /// Gets or sets the Phone1
        /// </summary> 
        public string Phone1
        {
            get { return _phone1; }
            set
            {
                _phone1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the Website
        /// </summary> 
        public string Website
        {
            get { return _website; }
            set
            {
                _website = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToName
        /// </summary> 
        public string BillToName
        {
            get { return _billToName; }
            set
            {
                _billToName = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToAddress
        /// </summary> 
        public string BillToAddress
        {
            get { return _billtoAddress; }
            set
            {
                _billtoAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToCity
        /// </summary> 
        public string BillToCity
        {
            get { return _billToCity; }
            set
            {
                _billToCity = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToState
        /// </summary> 
        public string BillToState
        {
            get { return _billToState; }
            set
            {
                _billToState = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToZip
        /// </summary> 
        public string BillToZip
        {
            get { return _billtoZip; }
            set
            {
                _billtoZip = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToCreditLimit
        /// </summary> 
        public double BillToCreditLimit
        {
            get { return _billToCreditLimit; }
            set
            {
                _billToCreditLimit = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToCreditBalance
        /// </summary> 
        public double BillToCreditBalance
        {
            get { return _billToCreditBalance; }
            set
            {
                _billToCreditBalance = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToCreditStatus
        /// </summary> 
        public string BillToCreditStatus
        {
            get { return _billToCreditStatus; }
            set
            {
                _billToCreditStatus = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToTerms
        /// </summary> 
        public string BillToTerms
        {
            get { return _billToTerms; }
            set
            {
                _billToTerms = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillToChargeMethod
        /// </summary> 
        public string BillToChargeMethod
        {
            get { return _billToChargeMethod; }
            set
            {
                _billToChargeMethod = value;
            }
        }

        /// <summary>
        /// Gets or sets the Contact result array
        /// </summary> 
        public TALVIVEXGetCustomerDetailContacts Contacts
        {
            get { return _contacts; }
            set
            {
                _contacts = value;
            }
        }

        /// <summary>
        /// Gets or sets the Locations result array
        /// </summary> 
        public TALVIVEXGetCustomerDetailLocations Locations
        {
            get { return _locations; }
            set
            {
                _locations = value;
            }
        }

        /// <summary>
        /// Gets or sets the Contracts result array
        /// </summary> 
        public TALVIVEXGetCustomerDetailContracts Contracts
        {
            get { return _contracts; }
            set
            {
                _contracts = value;
            }
        }

         /// <summary>
        /// Gets or sets the Status AKA ReturnCode
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription AKA ReturnMessage
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// This class derives from List, so it travels as a plain collection. Any members added to this
    /// subclass would not be serialized.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetCustomerDetailContacts : List<talviVexGetCustomerDetailContact>
    {

    }

    /// <summary>
    /// This shape is serialized by its private field names, the same as the parent class.
    /// </summary>
    [Serializable]
    public class talviVexGetCustomerDetailContact
    {
        #region Local Variables        
        /// <summary>
        /// These fields use a leading capital letter, unlike the parent class. Their names are part
        /// of the wire format, so keep them as they are.
        /// </summary>
        private string _ContactName = string.Empty;
        private string _ContactPhone = string.Empty;
        private string _ContactEmail = string.Empty;
        private string _ContactJobTitle = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the ContactName
        /// </summary> 
        public string ContactName
        {
            get { return _ContactName; }
            set
            {
                _ContactName = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContactPhone
        /// </summary> 
        public string ContactPhone
        {
            get { return _ContactPhone; }
            set
            {
                _ContactPhone = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContactEmail
        /// </summary> 
        public string ContactEmail
        {
            get { return _ContactEmail; }
            set
            {
                _ContactEmail = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContactJobTitle
        /// </summary> 
        public string ContactJobTitle
        {
            get { return _ContactJobTitle; }
            set
            {
                _ContactJobTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }

    }

    /// <summary>
    /// This class is a collection of location entries. It starts empty in the customer reply.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetCustomerDetailLocations : List<talviVexGetCustomerDetailLocation>
    {

    }

    /// <summary>
    /// This class is a collection of contract entries. It starts empty in the customer reply.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetCustomerDetailContracts : List<talviVexGetCustomerDetailContract>
    {

    }

    [Serializable]
    public class talviVexGetCustomerDetailContract
    {
        #region Local Variables        
        private string _ContractNumber = string.Empty;
        private string _ContractCode = string.Empty;
        /// <summary>
        /// The start and expiry dates are plain strings, not DateTime, so their format depends on
        /// whoever fills them. This shape does not parse or check them.
        /// </summary>
        private string _StartDate = string.Empty;
        private string _ExpDate = string.Empty;
        private string _BillCodeDescription = string.Empty;
        private string _PONumber = string.Empty;
        private string _ContractStatus = string.Empty;
        /// <summary>
        /// Expired is stored separately from ExpDate and is not worked out from it here. The two
        /// values are only consistent if the service sets them that way.
        /// </summary>
        private bool _Expired = false;
        private string _ContractCodeDescription = string.Empty;
        /// <summary>
        /// This list stays null until it is assigned.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion


        /// <summary>
        /// Gets or sets the ContractNumber
        /// </summary> 
        public string ContractNumber
        {
            get { return _ContractNumber; }
            set
            {
                _ContractNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContractCode
        /// </summary> 
        public string ContractCode
        {
            get { return _ContractCode; }
            set
            {
                _ContractCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the StartDate
        /// </summary> 
        public string StartDate
        {
            get { return _StartDate; }
            set
            {
                _StartDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExpDate
        /// </summary> 
        public string ExpDate
        {
            get { return _ExpDate; }
            set
            {
                _ExpDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the BillCodeDescription
        /// </summary> 
        public string BillCodeDescription
        {
            get { return _BillCodeDescription; }
            set
            {
                _BillCodeDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the PONumber
        /// </summary> 
        public string PONumber
        {
            get { return _PONumber; }
            set
            {
                _PONumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContractStatus
        /// </summary> 
        public string ContractStatus
        {
            get { return _ContractStatus; }
            set
            {
                _ContractStatus = value;
            }
        }

        /// <summary>
        /// Gets or sets the Expired
        /// </summary> 
        public bool Expired
        {
            get { return _Expired; }
            set
            {
                _Expired = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContractCodeDescription
        /// </summary> 
        public string ContractCodeDescription
        {
            get { return _ContractCodeDescription; }
            set
            {
                _ContractCodeDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }


    }
}
