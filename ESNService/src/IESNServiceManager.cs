using System;
using System.Collections.Generic;
using SyviZo.Models;

using System.ServiceModel;
 
using System.Security.Cryptography;

using log4net; 
using System.Security.Principal;

using System.ServiceModel.Description;

using Ionic;
using Ionic.Zlib;
using Ionic.Zip;

namespace PriviLix.GARBERO.ESNService
{
    #region Customer List (w Custom format)

    /// <summary>
    /// Response to the custom-format customer list call. The status and description start as empty
    /// strings, and both collections are created in the constructor. A freshly built instance is
    /// therefore never null-valued, only empty.
    /// </summary>
    [Serializable]
    public class CustomerListExtResponse
    {
        /// <summary>
        /// Holds the received Customer List
        /// </summary>
        public CustomerListExtArray CustomerListArray { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public CustomerListExtResponse()
        {
            // The constructor fills the array, so a new response carries an empty customer list
            // rather than null. Callers can enumerate it without a null check unless something
            // later assigns null.
            CustomerListArray = new CustomerListExtArray();
            // The parameter list starts empty here, so callers can add key/value pairs straight
            // away. The other response classes in this file leave this list null until it is
            // assigned.
            _AdditionalParameters = new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success (or) Failure) of the Web Service Method execution
        /// </summary>
        public string _Status
        {
            // Returns an empty string, not null, until a status is assigned, because the backing
            // field is initialised to string.Empty.
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string _StatusDescription
        {
            // Empty until set. The declared convention is that it is filled when the status reads
            // "Failure".
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        /// <summary>
        /// Any Additional Message (or) Information regarding the Web Service Method Response Status.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Unlike most responses in this file, this property and its backing field carry a leading
        /// underscore in their names. Because the class is marked [Serializable], renaming either
        /// one can change the serialized shape that clients already depend on.
        /// </summary>
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Deriving from List&lt;T&gt; means serializers treat this type as a plain collection of
    /// customer records. The wrapper adds no members of its own.
    /// </summary>
    [Serializable]

    /// <summary>
    /// Contains the List of Customers
    /// </summary>
    public class CustomerListExtArray : List<customerListExtArray> { }

    /// <summary>
    /// One customer record. Only the additional parameters are created in the constructor. Every
    /// string field, and the alias list, stays null until it is assigned.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Contains the individual Customer Data
    /// </summary>
    public class customerListExtArray
    {
        /// <summary>
        /// Private member
        /// </summary>
        private string _customerNumber;

        /// <summary>
        /// A unique identifer, for the Customer in the ESN Environment.
        /// </summary>
        public string _CustomerNumber
        {
            // Null until assigned, because this class gives its string fields no default value.
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _customerName;

        /// <summary>
        /// Name of the Customer, in the ESN Iw7 Environment.
        /// </summary>
        public string _CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _address;

        /// <summary>
        /// Address of the Customer, in ESN
        /// </summary>
        public string _Address
        {
            get { return _address; }
            set { _address = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _city;

        /// <summary>
        /// City, belonging to the Customer, where the Customer is Located in ESN.
        /// </summary>
        public string _City
        {
            get { return _city; }
            set { _city = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _state;

        /// <summary>
        /// State, belonging to the Customer, where the Customer is Located in ESN.
        /// </summary>
        public string _State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _zip;
        /// <summary>
        /// Zip Code, belonging to the Customer, to be used to identify the actual location of the Customer.
        /// </summary>
        public string _Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _country;
        /// <summary>
        /// Country, belonging to the Customer, where the Customer is Located in ESN.
        /// </summary>
        public string _Country
        {
            get { return _country; }
            set { _country = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _phone1;

        /// <summary>
        /// Primary contact number belonging to the Customer in ESN.
        /// </summary>
        public string _Phone1
        {
            get { return _phone1; }
            set { _phone1 = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _phone2;

        /// <summary>
        /// Secondary contact number belonging to the Customer in ESN.
        /// </summary>

        public string _Phone2
        {
            get { return _phone2; }
            set { _phone2 = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message (or) Information regarding the Web Service Method Response.
        /// </summary>

        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }


        /// <summary>
        /// Private member
        /// </summary>
        private List<customerAliasesExtArray> _customerAliases;

        /// <summary>
        /// Contains the List of Customer Aliases, for the Customer, in ESN
        /// </summary>
        public List<customerAliasesExtArray> _CustomerAliases
        {
            // Null until assigned, because the constructor does not create this list. A customer
            // with no aliases may therefore carry null instead of an empty list.
            get { return _customerAliases; }
            set { _customerAliases = value; }
        }

        /// <summary>
        /// Creates the parameter list so it is empty rather than null. The alias list is
        /// deliberately not created here, so it stays null when no aliases were assigned; readers
        /// must handle null as well as empty.
        /// </summary>
        public customerListExtArray() {
            _AdditionalParameters = new List<KeyValuePair<string, string>>();
        }
    }

    /// <summary>
    /// Contains the Customer Aliases
    /// </summary>
    [Serializable]
    public class customerAliasesExtArray
    {
        /// <summary>
        /// Private member
        /// </summary>
        private string _customerAlias;
        /// <summary>
        ///  A unique identifier, for the Customer Alias, in the ESN Environment.
        /// </summary>
        public string _CustomerAlias
        {
            // Null until assigned. Each alias is wrapped in its own object rather than kept as a
            // bare string, so serializers emit one element per alias.
            get { return _customerAlias; }
            set { _customerAlias = value; }
        }
    }

    #endregion

    #region Active Sales Quotes By Date

    /// <summary>
    /// Contains the Received ActiveSals Quotes
    /// </summary>
    [Serializable]
    public class ActiveSalesQuotesByDate : List<ActiveSalesQuotesByDateResponse> { }

    /// <summary>
    /// Response for active sales quotes by date. The status strings default to empty and the quote
    /// array is created inline. AdditionalParameters has no initialiser, so it stays null until it
    /// is assigned.
    /// </summary>
    [Serializable]
    public class ActiveSalesQuotesByDateResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            // Null by default in this class, so callers must create the list before adding pairs.
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;

        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;

        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private ActiveSalesQuotesArray _activeSalesQuotesArray = new ActiveSalesQuotesArray();

        /// <summary>
        /// Array of Sales Quote objects
        /// </summary>
        public ActiveSalesQuotesArray ActiveSalesQuotesArray
        {
            // Created inline, so a response with no quotes carries an empty array rather than null
            // unless it is overwritten.
            get { return _activeSalesQuotesArray; }
            set { _activeSalesQuotesArray = value; }
        }
    }


    /// <summary>
    /// Contains several ActiveSalesQuotes array object, one for each Sales Quote
    /// </summary>
    [Serializable]
    public class ActiveSalesQuotesArray : List<ActiveSalesQuotes> { }


    /// <summary>
    /// One sales quote. The two dates are non-nullable DateTime values, so an unset date reads as
    /// DateTime.MinValue rather than null. Total and Tax read as 0 when they are not assigned.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Contains the details of ActiveSalesQuotes Recieved
    /// </summary>
    public class ActiveSalesQuotes
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _salesQuoteNumber;

        /// <summary>
        /// Contains the unique identifier for the Sales Quote in ESN
        /// </summary>
        public string SalesQuoteNumber
        {
            get { return _salesQuoteNumber; }
            set { _salesQuoteNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _description;

        /// <summary>
        /// Order description belonging to the Sales Quote in ESN
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// Date, when the Sales Quote was already opened in ESN.
        /// </summary>
        public DateTime Date
        {
            // A value type, so this property can never be null. An unset date comes back as
            // DateTime.MinValue, which callers must treat as "no date".
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _customerPONumber;
        /// <summary>
        /// Attribute to hold the Purchase Order Number of the Sales Quote in ESN.
        /// </summary>
        public string CustomerPONumber
        {
            get { return _customerPONumber; }
            set { _customerPONumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _orderedBy;

        /// <summary>
        /// Name of the Person, who ordered the Sales Quote in ESN.
        /// </summary>
        public string OrderedBy
        {
            get { return _orderedBy; }
            set { _orderedBy = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _salesRep;
        /// <summary>
        /// Sales Rep, who has taken the Sales Quote in ESN.
        /// </summary>
        public string SalesRep
        {
            get { return _salesRep; }
            set { _salesRep = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _orderType;

        /// <summary>
        /// Type of the Sales Quote, in the ESN Environment
        /// </summary>
        public string OrderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private DateTime _dueDate;

        /// <summary>
        /// Expected deadline for the Sales Quote in ESN.
        /// </summary>
        public DateTime DueDate
        {
            // Same rule as Date: an unset due date comes back as DateTime.MinValue, not null.
            get { return _dueDate; }
            set { _dueDate = value; }
        }


        /// <summary>
        /// Private member
        /// </summary>
        private string _shippingAttentionTo;

        /// <summary>
        /// Attention, to which the Equipment is to be shipped.
        /// </summary>
        public string ShippingAttentionTo
        {
            get { return _shippingAttentionTo; }
            set { _shippingAttentionTo = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _shippingAddress;

        /// <summary>
        /// Address, to which the Equipment is to be shipped, in the ESN Environment.
        /// </summary>

        public string ShippingAddress
        {
            get { return _shippingAddress; }
            set { _shippingAddress = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _shippingCity;

        /// <summary>
        /// City, belonging to the Customer, where the Sales Quote is to be shipped in ESN.
        /// </summary>
        public string ShippingCity
        {
            get { return _shippingCity; }
            set { _shippingCity = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _shippingState;

        /// <summary>
        /// State, belonging to the Customer, where the Sales Quote is to be shipped in ESN.
        /// </summary>
        public string ShippingState
        {
            get { return _shippingState; }
            set { _shippingState = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _shippingZip;
        ///<summary>
        /// Zip Code, belonging to the Customer, where the Sales Quote is to be shipped in ESN.
        /// </summary>
        public string ShippingZip
        {
            get { return _shippingZip; }
            set { _shippingZip = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _billingAttentionTo;


        /// <summary>
        /// Attention, to which the Invoice is to be send.
        /// </summary>
        public string BillingAttentionTo
        {
            get { return _billingAttentionTo; }
            set { _billingAttentionTo = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _billingAddress;

        /// <summary>
        /// Address, to which the Invoice is to be send, in the ESN Environment.
        /// </summary>
        public string BillingAddress
        {
            get { return _billingAddress; }
            set { _billingAddress = value; }
        }


        /// <summary>
        /// Private member
        /// </summary>
        private string _billingCity;

        /// <summary>
        /// City, belonging to the Customer, where the Invoice is to be sent in ESN.
        /// </summary>
        public string BillingCity
        {
            get { return _billingCity; }
            set { _billingCity = value; }
        }


        /// <summary>
        /// Private member
        /// </summary>
        private string _billingState;

        /// <summary>
        /// State, belonging to the Customer, where the Invoice is to be sent in ESN.
        /// </summary>
        public string BillingState
        {
            get { return _billingState; }
            set { _billingState = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _billingZip;

        /// <summary>
        /// Zip Code, belonging to the Customer, where the Invoice is to be sent in ESN.
        /// </summary>
        public string BillingZip
        {
            get { return _billingZip; }
            set { _billingZip = value; }
        }


        /// <summary>
        /// Private member
        /// </summary>
        private decimal _total;

        /// <summary>
        /// Total amount that is to be paid by the Customer for the Sales Quote in ESN
        /// </summary>
        public decimal Total
        {
            // A decimal, so an unset total reads as 0. Exact decimal arithmetic avoids the
            // rounding error that double would introduce on currency amounts.
            get { return _total; }
            set { _total = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private decimal _tax;

        /// <summary>
        /// Tax amount for the Sales Quote in the ESN environment.
        /// </summary>
        public decimal Tax
        {
            // Reads as 0 when unset. Nothing in this class relates Tax to Total; each is stored
            // exactly as assigned.
            get { return _tax; }
            set { _tax = value; }
        }
    }

    #endregion 
    
    #region Contract Lease Invoices by Contract Number

    /// <summary>
    /// Contains the Get Contract Lease List Service contract data
    /// </summary>
    [Serializable]
    public class GetContractLeaseListByCustomer : List<GetContractLeaseListByCustomerResponse> { }

    /// <summary>
    /// Response for contract leases by customer. The lease array is created inline, while
    /// AdditionalParameters starts null. Status and StatusDescription default to empty strings.
    /// </summary>
    [Serializable]
    public class GetContractLeaseListByCustomerResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private ContractLeaseByCustomerArray _contractLeaseByCustomerArray = new ContractLeaseByCustomerArray();
       
        /// <summary>
        /// Holds the received list of ContractLeaseByCustomer object
        /// </summary>
        public ContractLeaseByCustomerArray ContractLeaseArray
        {
            // Created inline, so "no leases" appears as an empty array unless it is overwritten.
            get { return _contractLeaseByCustomerArray; }
            set { _contractLeaseByCustomerArray = value; }
        }


        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            // Null until assigned, because no initialiser creates this list.
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;

        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }


    /// <summary>
    /// Contains the array of ContractLeaseByCustomer objects
    /// </summary>
    [Serializable]
    public class ContractLeaseByCustomerArray : List<ContractLeaseByCustomer> { }

    /// <summary>
    /// Contains the attributes of a ContractLeaseByCustomer received
    /// </summary>
    [Serializable]
    public class ContractLeaseByCustomer
    {
        /// <summary>
        /// Private member for store the lease number
        /// </summary>
        private string _leaseNumber;
        /// <summary>
        /// LeaseNumber is a system generated unique identifier to identify the lease in system
        /// </summary>
        public string LeaseNumber
        {
            // Null until assigned. This class gives none of its strings a default value.
            get { return _leaseNumber; }
            set { _leaseNumber = value; }
        }

        /// <summary>
        /// Private member for storing the customer number
        /// </summary>
        private string _customerNumber;
        /// <summary>
        /// CustomerNumber is a system generated unique identifier to identify the customer in ESN system
        /// </summary>
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _customerName;
        /// <summary>
        /// Name of the Customer in ESN
        /// </summary>
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _leaseCompanyNumber;
        /// <summary>
        /// LeaseCompanyNumber is a system generated unique number identifier to identify the leasing company in ESN
        /// </summary>
        public string LeaseCompanyNumber
        {
            get { return _leaseCompanyNumber; }
            set { _leaseCompanyNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _leaseCompanyName;

        /// <summary>
        /// Name of the leasing company for the lease
        /// </summary>
        public string LeaseCompanyName
        {
            get { return _leaseCompanyName; }
            set { _leaseCompanyName = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _leaseCode;

        /// <summary>
        /// Identifier for various types of leases in ESN. The information is configured in ESN
        /// </summary>
        public string LeaseCode
        {
            get { return _leaseCode; }
            set { _leaseCode = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _leaseCodeDescription;

        /// <summary>
        /// Description of the lease details in ESN
        /// </summary>
        public string LeaseCodeDescription
        {
            get { return _leaseCodeDescription; }
            set { _leaseCodeDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private DateTime? _startDate;

        /// <summary>
        /// Contains the date, when the lease was started/will be started in ESN.
        /// </summary>
        public DateTime? StartDate
        {
            // Nullable, so a lease without a start date is represented as null rather than
            // DateTime.MinValue. This differs from the non-nullable dates on sales quotes and
            // service calls.
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private DateTime? _terminationDate;
        /// <summary>
        /// Date, when the lease was actually closed/ inactive in the ESN environment.
        /// </summary>
        public DateTime? TerminationDate
        {
            // Null while the lease has no termination date. IsActive is a separate flag; this
            // class does not derive it from the date.
            get { return _terminationDate; }
            set { _terminationDate = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Status of the lease in ESN. If a lease is active or not
        /// </summary>
        public bool IsActive
        {
            // Defaults to false when not assigned, so an unpopulated record reads as inactive.
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            // This property keeps the underscore-prefixed name that the customer list uses, while
            // its siblings in this file use AdditionalParameters. Renaming it changes the
            // serialized member name.
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    #endregion

    #region Get Distribution Codes

    /// <summary>
    /// Collection wrapper for distribution code responses. Deriving from List&lt;T&gt; gives the
    /// collection semantics and adds nothing else.
    /// </summary>
    [Serializable]
    public class DistributionCodes : List<DistributionCodesResponse> { }

    /// <summary>
    /// Response for distribution codes. Neither list is created here, so both AdditionalParameters
    /// and DistributionCodes start null. RecordCount starts at 0.
    /// </summary>
    [Serializable]
    public class DistributionCodesResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        /// 
        private int _recordCount;
        /// <summary>
        /// Holds the count of total records when the GetRecordCount method is called.
        /// </summary>

        public int RecordCount
        {
            // An int defaulting to 0. A value of 0 cannot distinguish "no records" from "count not
            // requested" unless the caller also checks Status.
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private List<SyviZo.Models.ESN_DistributionCode> _distributionCodes;
        /// <summary>
        /// Holds the received list of DistributionCodes from ESN.
        /// </summary>
        /// 
        public List<SyviZo.Models.ESN_DistributionCode> DistributionCodes
        {
            // Null until assigned. An empty result may arrive as null or as an empty list, so
            // readers should accept both.
            get { return _distributionCodes; }
            set { _distributionCodes = value; }
        }

    }

    #endregion

    #region Get Departments

    /// <summary>
    /// Collection wrapper for department responses.
    /// </summary>
    [Serializable]
    public class Depts : List<DeptsResponse> { }

    /// <summary>
    /// Response for departments. It has the same shape and defaults as DistributionCodesResponse:
    /// both lists start null, RecordCount starts at 0, and the status strings start empty.
    /// </summary>
    [Serializable]
    public class DeptsResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        /// 
        private int _recordCount;
        /// <summary>
        /// Holds the count of total records when the GetRecordCount method is called.
        /// </summary>

        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private List<SyviZo.Models.ESN_Dept> _depts;
        /// <summary>
        /// Holds the received list of Departments from ESN.
        /// </summary>
        /// 
        public List<SyviZo.Models.ESN_Dept> Depts
        {
            // Null until assigned, so callers should treat null the same as an empty list.
            get { return _depts; }
            set { _depts = value; }
        }

    }

    #endregion

    #region Get Jobs

    /// <summary>
    /// Collection wrapper for job responses.
    /// </summary>
    [Serializable]
    public class Jobs : List<JobsResponse> { }

    /// <summary>
    /// Response for jobs. It follows the department and distribution code pattern: null lists, a
    /// zero count and empty status strings by default.
    /// </summary>
    [Serializable]
    public class JobsResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        /// 
        private int _recordCount;
        /// <summary>
        /// Holds the count of total records when the GetRecordCount method is called.
        /// </summary>

        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private List<SyviZo.Models.ESN_Job> _jobs;
        /// <summary>
        /// Holds the received list of Jobs from ESN.
        /// </summary>
        /// 
        public List<SyviZo.Models.ESN_Job> Jobs
        {
            // Null until assigned, so callers should treat null the same as an empty list.
            get { return _jobs; }
            set { _jobs = value; }
        }

    }

    #endregion

    #region Open Service Call by Equipment

    /// <summary>
    /// Collection wrapper for open service call responses looked up by equipment.
    /// </summary>
    [Serializable]
    public class OpenServiceCallsByEquipment : List<OpenServiceCallsByEquipmentResponse> { }

    /// <summary>
    /// Response for open service calls by equipment. Neither the parameter list nor the service
    /// call payload is created here; both start null.
    /// </summary>
    [Serializable]
    public class OpenServiceCallsByEquipmentResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        /// 
        private int _recordCount;
        /// <summary>
        /// Holds the count of total records when the GetRecordCount method is called.
        /// </summary>

        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>

        private SolmeNo.ESN_OpenServiceCalls _serviceCalls;

        /// <summary>
        /// Holds the received list of OpenServiceCallsByEquipment from ESN.
        /// </summary>
        /// 
        public SolmeNo.ESN_OpenServiceCalls ServiceCalls
        {
            // Null until assigned. The payload type comes from SolmeNo, so its own shape is
            // defined there.
            get { return _serviceCalls; }
            set { _serviceCalls = value; }
        }
    }

    #endregion

    #region Customer Sevice Calls By Date

    /// <summary>
    /// Contains the list of CustomerServiceCallsByDate object
    /// </summary>
    [Serializable]
    public class CustomerServiceCallsByDate : List<CustomerServiceCallsByDateResponse> { }

    /// <summary>
    /// Response for customer service calls by date. The work order array is created inline, while
    /// AdditionalParameters starts null.
    /// </summary>
    [Serializable]
    public class CustomerServiceCallsByDateResponse
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message(or) Information regarding the Web Service Method Response Status.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        /// <summary>
        /// Private member
        /// </summary>
        private string _status = string.Empty;
        /// <summary>
        /// Status(Success) or (Failure) of the Web Service Method execution
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Conatains the Error Message description, when the Status == "Failure"
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        /// 
        private int _recordCount;
        /// <summary>
        /// Holds the count of total records when the GetRecordCount method is called.
        /// </summary>

        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private CustomerServiceCallWorkOrderArray _customerServiceCallWorkOrderArray = new CustomerServiceCallWorkOrderArray();
        /// <summary>
        /// Array of CustomerServiceCallWorkOrdersByDate objects
        /// </summary>
        public CustomerServiceCallWorkOrderArray CustomerServiceCallWorkOrderArray
        {
            // Created inline, so a response without work orders carries an empty array.
            get { return _customerServiceCallWorkOrderArray; }
            set { _customerServiceCallWorkOrderArray = value; }
        }
    }

    /// <summary>
    /// Array of CustomerServiceCallWorkOrdersByDate objects
    /// </summary>
    [Serializable]
    public class CustomerServiceCallWorkOrderArray : List<CustomerServiceCallWorkOrdersByDate> { }


    /// <summary>
    /// One work order together with its service calls. The inner call list is not created here, so
    /// it stays null until assigned.
    /// </summary>
    [Serializable]
    public class CustomerServiceCallWorkOrdersByDate
    {
        /// <summary>
        /// Private member
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Any Additional Message (or) Information regarding the Web Service Method Response.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _workOrderNumber;

        /// <summary>
        /// WorkOrder Number Get in ESN
        /// </summary>
        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set { _workOrderNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private List<CustomerServiceCallByDate> _customerServiceCallsByDate;

        /// <summary>
        /// List of CustomerServiceCallByDate objects
        /// </summary>
        public List<CustomerServiceCallByDate> CustomerServiceCallsByDate
        {
            // Null until assigned, so readers should handle a work order that has no call list.
            get { return _customerServiceCallsByDate; }
            set { _customerServiceCallsByDate = value; }
        }
    }

    /// <summary>
    /// Contains the received CustomerServiceCallByDate attributes
    /// </summary>
    public class CustomerServiceCallByDate
    {
        /// <summary>
        /// Any Additional Message (or) Information regarding the Web Service Method Response.
        /// </summary>

        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Any Additional Message (or) Information regarding the Web Service Method Response.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _serviceCallNumber;

        /// <summary>
        /// ServiceCallNumber for the ServiceCall, assigned by ESN
        /// </summary>
        public string ServiceCallNumber
        {
            get { return _serviceCallNumber; }
            set { _serviceCallNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _serviceCallStatus;
        /// <summary>
        /// Contains the unique identifier for the Status of the Service Call, in ESN.
        /// </summary>
        public string ServiceCallStatus
        {
            get { return _serviceCallStatus; }
            set { _serviceCallStatus = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _equipmentNumber;
        /// <summary>
        /// Contains the unique identifier for the Equipment under service. 
        /// </summary>
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _itemNumber;

        /// <summary>
        /// Contains the unique identifier for the Make/Model of the Equipment.
        /// </summary>
        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _customerNumber;

        /// <summary>
        /// Contains the unique identifier for the Customer.
        /// </summary>
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _contactCaller;

        /// <summary>
        /// Name of the Contact person, who called for the Service.
        /// </summary>
        public string ContactCaller
        {
            get { return _contactCaller; }
            set { _contactCaller = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _callDescription;

        /// <summary>
        /// Description of the Service Call.
        /// </summary>
        public string CallDescription
        {
            get { return _callDescription; }
            set { _callDescription = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private DateTime _callCreationDate;

        /// <summary>
        /// Created Date for the Service Call
        /// </summary>
        public DateTime CallCreationDate
        {
            // Non-nullable, so an unset creation date reads as DateTime.MinValue.
            get { return _callCreationDate; }
            set { _callCreationDate = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _callType;

        /// <summary>
        /// Type of the Service Call.
        /// </summary>
        public string CallType
        {
            get { return _callType; }
            set { _callType = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private string _technician;

        /// <summary>
        /// Assigned Technician Name, to fix the Service Call.
        /// </summary>
        public string Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }

        /// <summary>
        /// Private member
        /// </summary>
        private DateTime _lastUpdate;

        /// <summary>
        /// Last Update of the Service Call in ESN.
        /// </summary>
        public DateTime LastUpdate
        {
            // Non-nullable, so an unset last update reads as DateTime.MinValue.
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
    }

    #endregion

    #region GetCustomerContactDetails

    /// <summary>
    /// Collection wrapper for customer contact detail responses.
    /// </summary>
    [Serializable]
    public class CustomerContactDetails : List<CustomerContactDetailResponse> { }

    /// <summary>
    /// Response for customer contact details. The status strings start empty and the detail object
    /// is created inline, while AdditionalParameters starts null.
    /// </summary>
    [Serializable]
    public class CustomerContactDetailResponse
    {
        /// <summary>
        /// Null until assigned, because no initialiser creates this list.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameters;
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }

        private string _status = string.Empty;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Created inline, so callers get an empty detail object rather than null unless it is
        /// overwritten.
        /// </summary>
        private CustomerContactDetail _customerContactDetail = new CustomerContactDetail();

        public CustomerContactDetail CustomerContactDetail
        {
            get { return _customerContactDetail; }
            set { _customerContactDetail = value; }
        }

    }

    /// <summary>
    /// A contact pair in which both strings default to empty rather than null, unlike the record
    /// classes above.
    /// </summary>
    [Serializable]
    public class CustomerContacts
    {
        /// <summary>
        /// Starts as string.Empty, so reading it never yields null unless null is assigned
        /// explicitly.
        /// </summary>
        private string contactNumber = string.Empty;
        public string ContactNumber
        {
            get { return contactNumber; }
            set { contactNumber = value; }
        }

        private string contactName = string.Empty;
        public string ContactName
        {
            get { return contactName; }
            set { contactName = value; }
        }
    }
    #endregion
}
