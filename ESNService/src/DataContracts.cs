/*
 * Defines serializable data classes with no logic beyond default values. Each region starts with a
 * collection class that derives from List<T> and adds no members, and most regions also declare
 * the item classes that collection holds. Several item classes pair a status string and its
 * description with a list of extra key-value parameters, and most of them also hold a nested list
 * of records. The KeyValuePair<string, string> lists bind to the KeyValuePair class declared in
 * this namespace, not to the framework struct, because C# checks the enclosing namespace before
 * using directives. Whether a list field starts empty or null differs between classes.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region getRelatedServiceCalls
    /// <summary>
    /// Adds no members to List&lt;getRelatedServiceCalls&gt;, so it acts as a plain list under its
    /// own type name. The same holds for every List-derived class in this file.
    /// </summary>
    [Serializable]
    public class GetRelatedServiceCalls : List<getRelatedServiceCalls>
    {
    }
    /// <summary>
    /// A fresh instance has an empty _CallList and empty status strings, but _AdditionalParameters
    /// is null. Only the call list can be added to without first assigning a new list.
    /// </summary>
    [Serializable]
    public class getRelatedServiceCalls
    {
        /// <summary>
        /// Created inline so a call list always exists on a fresh instance, and ServiceCall entries
        /// can be added straight away.
        /// </summary>
        private CallList _callList = new CallList();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Has no initializer, so it stays null until a caller sets it. Code that reads the
        /// parameters must allow for null, and code that adds to them must create the list first.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public CallList _CallList
        {
            get { return _callList; }
            set { _callList = value; }
        }

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
    /// <summary>
    /// Holds the ServiceCall records of one getRelatedServiceCalls entry. As a List subclass it
    /// offers Add, indexing and enumeration directly.
    /// </summary>
    [Serializable]
    public class CallList : List<ServiceCall>
    {
    }
    /// <summary>
    /// No field has an initializer, so the strings and the parameter list start null and
    /// _StatusDate starts at default(DateTime), which is DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class ServiceCall
    {
        private string _callNumber;
        private string _statusCode;
        /// <summary>
        /// Being a value type it is never null, so a missing date can only be detected by comparing
        /// with DateTime.MinValue, whose Kind is Unspecified.
        /// </summary>
        private DateTime _statusDate;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }

        public string _StatusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        public DateTime _StatusDate
        {
            get { return _statusDate; }
            set { _statusDate = value; }
        }

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }
    #endregion

    #region GetServiceTypes
    [Serializable]
    public class GetServiceTypesList : List<getServiceTypesList>
    {
    }
    /// <summary>
    /// Starts with an empty _ServiceTypeCodes list and empty status strings, while
    /// _AdditionalParameters alone starts null, the same split as in getRelatedServiceCalls.
    /// </summary>
    [Serializable]
    public class getServiceTypesList
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Initialized here so callers can add getServiceTypeCode entries at once. Assigning null
        /// through the setter removes that guarantee.
        /// </summary>
        private List<getServiceTypeCode> _serviceTypeCodes = new List<getServiceTypeCode>();

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        public List<getServiceTypeCode> _ServiceTypeCodes
        {
            get { return _serviceTypeCodes; }
            set { _serviceTypeCodes = value; }
        }
    }
    /// <summary>
    /// Each of the four string properties starts as an empty string and reads null only if a caller
    /// assigns null. The parameter list starts null.
    /// </summary>
    [Serializable]
    public class getServiceTypeCode
    {
        private string _serviceType = string.Empty;
        private string _serviceTypeCode = string.Empty;
        private string _serviceTypeDescription = string.Empty;
        private string _associatedCode = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string _ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        public string _ServiceTypeCode
        {
            get { return _serviceTypeCode; }
            set { _serviceTypeCode = value; }
        }

        public string _ServiceTypeDescription
        {
            get { return _serviceTypeDescription; }
            set { _serviceTypeDescription = value; }
        }

        public string _AssociatedCode
        {
            get { return _associatedCode; }
            set { _associatedCode = value; }
        }

        /// <summary>
        /// Unlike the other properties of this class, this one has no leading underscore, so code,
        /// and any serializer that names output after properties, uses AdditionalParameters.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }
    #endregion

    #region CustomerDetail
    /// <summary>
    /// Holds customerdetail records, which, unlike the status classes, have no status fields or
    /// parameter list of their own.
    /// </summary>
    [Serializable]
    public class CustomerDetail : List<customerdetail>
    {
    }
    /// <summary>
    /// Every string property starts empty and _NumberOfEmployees starts at 0, so an instance that
    /// was never filled in holds no nulls.
    /// </summary>
    [Serializable]
    public class customerdetail
    {
        private string _number = string.Empty;

        public string _Number
        {
            get { return _number; }
            set { _number = value; }
        }
        private string _name = string.Empty;

        public string _Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _address1 = string.Empty;

        public string _Address1
        {
            get { return _address1; }
            set { _address1 = value; }
        }
        private string _address2 = string.Empty;

        public string _Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }
        private string _city = string.Empty;

        public string _City
        {
            get { return _city; }
            set { _city = value; }
        }
        private string _state = string.Empty;

        public string _State
        {
            get { return _state; }
            set { _state = value; }
        }
        private string _zip = string.Empty;

        public string _Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }
        private string _phone = string.Empty;

        public string _Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        private string _fax = string.Empty;

        public string _Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }
        /// <summary>
        /// _BillToCustomerNumber is a separate string from _Number, and nothing here links them or
        /// checks one against the other.
        /// </summary>
        private string _billToCustomerNumber = string.Empty;

        public string _BillToCustomerNumber
        {
            get { return _billToCustomerNumber; }
            set { _billToCustomerNumber = value; }
        }
        private string _businessType = string.Empty;

        public string _BusinessType
        {
            get { return _businessType; }
            set { _businessType = value; }
        }
        private string _groupNumber = string.Empty;

        public string _GroupNumber
        {
            get { return _groupNumber; }
            set { _groupNumber = value; }
        }
        private string _contact = string.Empty;

        public string _Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        private string _servicePriority = string.Empty;

        public string _ServicePriority
        {
            get { return _servicePriority; }
            set { _servicePriority = value; }
        }
        /// <summary>
        /// _TaxExempt is a string rather than a bool, so no value is enforced, and readers must
        /// match the writer's exact text.
        /// </summary>
        private string _taxExempt = string.Empty;

        public string _TaxExempt
        {
            get { return _taxExempt; }
            set { _taxExempt = value; }
        }
        private string _status = string.Empty;

        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Dates are kept as plain strings with no parsing or format check, so their format is
        /// whatever the code filling this object writes. The same applies to _LastStatementDate.
        /// </summary>
        private string _dateEstablished = string.Empty;

        public string _DateEstablished
        {
            get { return _dateEstablished; }
            set { _dateEstablished = value; }
        }
        private string _lastStatementDate = string.Empty;

        public string _LastStatementDate
        {
            get { return _lastStatementDate; }
            set { _lastStatementDate = value; }
        }
        /// <summary>
        /// The only non-string field is an int that starts at 0, so a count of zero cannot be told
        /// apart from one that was never set.
        /// </summary>
        private int _numberOfEmployees;

        public int _NumberOfEmployees
        {
            get { return _numberOfEmployees; }
            set { _numberOfEmployees = value; }
        }
    }
    #endregion

    #region CustomerBalance
    [Serializable]
    public class CustomerBalance : List<customerbalance>
    {
    }
    /// <summary>
    /// All five amounts are decimals starting at 0, which keeps base-10 values such as 0.10 exact,
    /// unlike double. _Number starts as an empty string.
    /// </summary>
    [Serializable]
    public class customerbalance
    {
        private string _number = string.Empty;

        public string _Number
        {
            get { return _number; }
            set { _number = value; }
        }
        private decimal _annualRevenue;

        public decimal _AnnualRevenue
        {
            get { return _annualRevenue; }
            set { _annualRevenue = value; }
        }
        private decimal _lastStatementBalance;

        public decimal _LastStatementBalance
        {
            get { return _lastStatementBalance; }
            set { _lastStatementBalance = value; }
        }

        /// <summary>
        /// _AccountBalance is stored on its own. Nothing in this class sums _LateChargeBalance and
        /// _FinanceChargeBalance into it or checks that they agree.
        /// </summary>
        private decimal _accountBalance;

        public decimal _AccountBalance
        {
            get { return _accountBalance; }
            set { _accountBalance = value; }
        }
        private decimal _lateChargeBalance;

        public decimal _LateChargeBalance
        {
            get { return _lateChargeBalance; }
            set { _lateChargeBalance = value; }
        }
        private decimal _financeChargeBalance;

        public decimal _FinanceChargeBalance
        {
            get { return _financeChargeBalance; }
            set { _financeChargeBalance = value; }
        }

    }
    #endregion

    #region InvoiceList2
    [Serializable]
    public class InvoiceList2 : List<invoiceList2>
    {
    }
    /// <summary>
    /// Every string starts empty, while _AdditionalParameters starts null. _InvoiceDate is text
    /// like the customer dates, with no format enforced here.
    /// </summary>
    [Serializable]
    public class invoiceList2
    {
        private string _internalInvoiceNumber = string.Empty;

        public string _InternalInvoiceNumber
        {
            get { return _internalInvoiceNumber; }
            set { _internalInvoiceNumber = value; }
        }
        private string _invoiceType = string.Empty;

        public string _InvoiceType
        {
            get { return _invoiceType; }
            set { _invoiceType = value; }
        }
        private string _invoiceDate = string.Empty;

        public string _InvoiceDate
        {
            get { return _invoiceDate; }
            set { _invoiceDate = value; }
        }
        private string _customerNumber = string.Empty;

        public string _CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion

    #region CustomerList
    /// <summary>
    /// CustomerList holds customerList items, and each of those holds its own CustomerListArray of
    /// customerListArray entries, giving a list inside a list.
    /// </summary>
    [Serializable]
    public class CustomerList : List<customerList>
    {

    }
    /// <summary>
    /// The constructor creates both CustomerListArray and _AdditionalParameters, so a fresh
    /// instance has two empty lists rather than nulls, unlike most other status classes in this
    /// file.
    /// </summary>
    [Serializable]
    public class customerList
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// This auto-property has a public setter, so the empty list made by the constructor can be
        /// replaced, including with null.
        /// </summary>
        public CustomerListArray CustomerListArray { get; set; }

        /// <summary>
        /// Sets both lists through the public properties rather than through fields, so both are
        /// non-null before any caller sees the object.
        /// </summary>
        public customerList()
        {
            CustomerListArray = new CustomerListArray();
            _AdditionalParameters = new List<KeyValuePair<string, string>>();
        }
    }
    [Serializable]
    public class CustomerListArray : List<customerListArray>
    {
    }
    /// <summary>
    /// The constructor gives each entry an empty parameter list, but _CustomerNumber and
    /// _CustomerName have no initializer and stay null until set.
    /// </summary>
    [Serializable]
    public class customerListArray
    {
        private string _customerNumber;

        public string _CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }
        private string _customerName;

        public string _CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        public customerListArray()
        {
            _AdditionalParameters = new List<KeyValuePair<string, string>>();
        }
    }
    #endregion

    #region TALVIVEXContactMethods
    [Serializable]
    public class TALVIVEXContactMethods : List<talviVexContactMethods>
    {

    }
    /// <summary>
    /// The constructor creates the TALVIVEXContactMethodsArray collection, but
    /// _AdditionalParameters has no initializer and starts null.
    /// </summary>
    [Serializable]
    public class talviVexContactMethods
    {
        private string _status = string.Empty;
        /// <summary>
        /// The field is spelled with a lowercase d, but the _StatusDescription property reads and
        /// writes it just like the same-named fields elsewhere.
        /// </summary>
        private string _statusdescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string _StatusDescription
        {
            get { return _statusdescription; }
            set { _statusdescription = value; }
        }
        public TALVIVEXContactMethodsArray TALVIVEXContactMethodsArray { get; set; }

        public talviVexContactMethods()
        {
            TALVIVEXContactMethodsArray = new TALVIVEXContactMethodsArray();
        }
    }
    #endregion

    #region ESNAutoUpdate
    /// <summary>
    /// The collection name InternalESNAutoUpdate differs from the item type esnAutoUpdate, so a
    /// search by one name will not find the other.
    /// </summary>
    [Serializable]
    public class InternalESNAutoUpdate : List<esnAutoUpdate>
    {

    }
    /// <summary>
    /// Carries only the status pair and the parameter list, with no nested record list. The
    /// parameter list is created inline, so it starts empty, not null.
    /// </summary>
    [Serializable]
    public class esnAutoUpdate
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>();

        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }

    #endregion

    #region TALVIVEXGetLocations
    [Serializable]
    public class TALVIVEXGetLocations : List<talviVexGetLocations>
    {

    }
    [Serializable]
    public class talviVexGetLocations
    {
        /// <summary>
        /// Created inline so location entries can be added at once, whereas _AdditionalParameters
        /// gets no initializer and starts null.
        /// </summary>
        private TALVIVEXLocationCustomer _locationCustomers = new TALVIVEXLocationCustomer();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        public TALVIVEXLocationCustomer _LocationCustomers
        {
            get { return _locationCustomers; }
            set { _locationCustomers = value; }
        }
    }
    /// <summary>
    /// Item list for talviVexGetLocations._LocationCustomers, where each talviVexLocationCustomer
    /// holds one customer record with a single address line.
    /// </summary>
    [Serializable]
    public class TALVIVEXLocationCustomer : List<talviVexLocationCustomer>
    {
    }

    /// <summary>
    /// _CustomerNumber and _CustomerName have no initializer and start null, while the address,
    /// city, state and zip fields start as empty strings. Code reading the two groups must handle
    /// both cases.
    /// </summary>
    [Serializable]
    public class talviVexLocationCustomer
    {
        private string _customerNumber;

        public string _CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }
        private string _customerName;

        public string _CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }
        private string _address = string.Empty;

        public string _Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _city = string.Empty;

        public string _City
        {
            get { return _city; }
            set { _city = value; }
        }
        private string _state = string.Empty;

        public string _State
        {
            get { return _state; }
            set { _state = value; }
        }
        private string _zip = string.Empty;

        public string _Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion

    #region TALVIVEXGetTechsInGroup
    [Serializable]
    public class TALVIVEXGetTechsInGroup : List<talviVexGetTechsInGroup>
    {
    }
    /// <summary>
    /// In this class and the ones after it, the public properties drop the leading underscore, so
    /// Status here differs from _Status in the earlier classes. Mapping code must use each name as
    /// declared.
    /// </summary>
    [Serializable]
    public class talviVexGetTechsInGroup
    {
        /// <summary>
        /// Created inline, so TechnicianArray starts as an empty list, while AdditionalParameters
        /// starts null.
        /// </summary>
        private TALVIVEXTechnicianArray _technicianArray = new TALVIVEXTechnicianArray();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public TALVIVEXTechnicianArray TechnicianArray
        {
            get { return _technicianArray; }
            set { _technicianArray = value; }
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

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
    [Serializable]
    public class TALVIVEXTechnicianArray : List<talviVexTechnicianArray>
    {
    }
    [Serializable]
    public class talviVexTechnicianArray
    {
        /// <summary>
        /// No property is computed from another. PrefFullName and FullName are stored as given, and
        /// nothing keeps them in step with FirstName and LastName.
        /// </summary>
        private string _prefFullName = string.Empty;
        private string _firstName = string.Empty;
        private string _lastName = string.Empty;
        private string _agentNumber = string.Empty;
        private string _fullName = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string PrefFullName
        {
            get { return _prefFullName; }
            set { _prefFullName = value; }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public string AgentNumber
        {
            get { return _agentNumber; }
            set { _agentNumber = value; }
        }

        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion

    #region GetTechnicianList
    [Serializable]
    public class GetTechnicianList : List<getTechnicianList>
    {
    }

    /// <summary>
    /// Same layout as talviVexGetTechsInGroup, but its records are TechnicianDetail items in a
    /// TechnicianList that starts empty. AdditionalParameters starts null.
    /// </summary>
    [Serializable]
    public class getTechnicianList
    {
        private TechnicianList _technicianList = new TechnicianList();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public TechnicianList TechnicianList
        {
            get { return _technicianList; }
            set { _technicianList = value; }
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

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
    /// <summary>
    /// TechnicianDetail items differ from talviVexTechnicianArray items: they carry Active and
    /// Technician instead of an agent number and full names.
    /// </summary>
    [Serializable]
    public class TechnicianList : List<TechnicianDetail>
    {
    }
    [Serializable]
    public class TechnicianDetail
    {
        /// <summary>
        /// The field name keeps a capital A after the underscore. As a bool it starts false, so
        /// Active reads false until it is set to true.
        /// </summary>
        private bool _Active;

        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        /// <summary>
        /// Has no initializer, so Technician starts null, while FirstName and LastName start as
        /// empty strings.
        /// </summary>
        private string _technician;

        public string Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }
        private string _firstName = string.Empty;

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        private string _lastName = string.Empty;

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion

    #region TALVIVEXNotesList
    [Serializable]
    public class TALVIVEXNotesList : List<talviVexNotesList>
    {
    }
    /// <summary>
    /// Neither note list has an initializer, so CallNotes and WONotes both start null and must be
    /// assigned before entries are added. The status strings start empty.
    /// </summary>
    [Serializable]
    public class talviVexNotesList
    {
        private TALVIVEXNotesListCallNotes _callnotes;
        private TALVIVEXNotesListCWONotes _woNotes;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public TALVIVEXNotesListCallNotes CallNotes
        {
            get { return _callnotes; }
            set { _callnotes = value; }
        }
        public TALVIVEXNotesListCWONotes WONotes
        {
            get { return _woNotes; }
            set { _woNotes = value; }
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

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
    /// <summary>
    /// Holds the call-note entries of one talviVexNotesList. Because that property starts null,
    /// this list must be created and assigned before use.
    /// </summary>
    [Serializable]
    public class TALVIVEXNotesListCallNotes : List<talviVexNotesListCallNotes>
    {
    }

    [Serializable]
    public class talviVexNotesListCallNotes
    {
        private string _callNumber = string.Empty;
        private string _note = string.Empty;
        /// <summary>
        /// Defaults to the local time at which the object is constructed, so an instance whose date
        /// is never set carries its creation moment rather than DateTime.MinValue.
        /// </summary>
        private DateTime _detailCreationDate = DateTime.Now;
        /// <summary>
        /// The ids are ints starting at 0 and NoteRead is a bool starting false, so an unset value
        /// cannot be told apart from the same value set explicitly.
        /// </summary>
        private int _noteID;
        private int _noteDetailID;
        private bool _noteRead;
        private string _contactNumber = string.Empty;
        private string _contact = string.Empty;
        /// <summary>
        /// Starts null like the other notes parameter lists, while CallNumber, Note, ContactNumber
        /// and Contact start as empty strings.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }

        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }

        public string CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        public DateTime DetailCreationDate
        {
            get { return _detailCreationDate; }
            set { _detailCreationDate = value; }
        }

        public bool NoteRead
        {
            get { return _noteRead; }
            set { _noteRead = value; }
        }
        public string ContactNumber
        {
            get { return _contactNumber; }
            set { _contactNumber = value; }
        }
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// The collection name carries an extra C that the item type name lacks. It holds
    /// talviVexNotesListWONotes entries and is the type talviVexNotesList.WONotes expects.
    /// </summary>
    [Serializable]
    public class TALVIVEXNotesListCWONotes : List<talviVexNotesListWONotes>
    {
    }
    /// <summary>
    /// Each id starts at 0 and Filename starts as an empty string, while the parameter list starts
    /// null.
    /// </summary>
    [Serializable]
    public class talviVexNotesListWONotes
    {
        private int _noteID;
        private int _noteDetailID;
        private int _dbFileID;
        private string _filename = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }

        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }

        public int DBFileID
        {
            get { return _dbFileID; }
            set { _dbFileID = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// Holds the same fields as talviVexNotesListWONotes, but names the file property FileName
    /// rather than Filename. Code that maps one to the other must match each name exactly.
    /// </summary>
    [Serializable]
    public class talviVexNoteAttachmentsArray
    {
        /// <summary>
        /// Defaults match talviVexNotesListWONotes field for field: ids start at 0, the file name
        /// is empty and the parameter list is null.
        /// </summary>
        private int _noteID;
        private int _noteDetailID;
        private int _dbFileID;
        private string _fileName = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }
        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }
        public int DBFileID
        {
            get { return _dbFileID; }
            set { _dbFileID = value; }
        }
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion


    #region TALVIVEXTicketDetails
    /// <summary>
    /// Like the other collection classes, it adds nothing to List&lt;talviVexTicketDetails&gt;, so
    /// all of its behavior comes from List.
    /// </summary>
    [Serializable]
    public class TALVIVEXTicketDetails : List<talviVexTicketDetails>
    {
    }
    #endregion
}
