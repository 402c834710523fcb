/*
 * Holds the data shapes for customer invoice details and for payment status replies. A
 * CustomerInvoiceDetail list holds customerInvoiceDetail headers, and each header owns a
 * CustomerInvoiceArray of customerInvoiceArray line items, which its constructor creates.
 * InvoicesPaymentsStatuses and UnappliedPaymentStatuses are lists of two separate status types
 * that share the same two fields. Every member is a plain stored value: nothing computes totals,
 * parses dates or checks that values agree, so callers that fill these objects set every figure
 * themselves.
 */
#pragma warning disable 1591

namespace EquipmentLookup
{

    /// <summary>
    /// SerializableAttribute is not inherited, so each List&lt;T&gt; subclass here carries its own
    /// copy. The empty constructor does the same as the implicit default one and adds no state.
    /// </summary>
    [System.Serializable()]
    public class CustomerInvoiceDetail : System.Collections.Generic.List<customerInvoiceDetail>
    {
        public CustomerInvoiceDetail() { }
    }

    /// <summary>
    /// Invoice header. Every string field starts as string.Empty rather than null, so an unset text
    /// property reads as an empty string, and the numeric fields start at zero.
    /// </summary>
    [System.Serializable()]
    public class customerInvoiceDetail
    {
        private string _customerinvoicenumber = string.Empty;
        private string _invoicedate = string.Empty;
        private string _billtonumber = string.Empty;
        private string _shiptonumber = string.Empty;
        private string _customergroupnumber = string.Empty;
        private string _salesrepid = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private string _attention = string.Empty;
        /// <summary>
        /// Dates in this class are plain strings with no enforced format, and nothing parses them.
        /// Sorting or comparing by _DueDate means parsing the text first, because string order need
        /// not match date order.
        /// </summary>
        private string _dueDate = string.Empty;
        /// <summary>
        /// _total, _balanceDue and _tax are double, while _invoiceSubTotal is decimal. Combining
        /// them needs an explicit cast either way, for example (decimal)_Total - _InvoiceSubTotal.
        /// A double such as 0.1 is not stored exactly, so sums of these values can carry small
        /// rounding differences.
        /// </summary>
        private double _total;
        private string _poNumber = string.Empty;
        /// <summary>
        /// Nothing links _balanceDue to _total. A balance of 40 on a total of 100 is just two
        /// stored numbers, and the paid amount (60 here) must be worked out by the caller.
        /// </summary>
        private double _balanceDue;
        private double _tax;
        private string _paymentTerms = string.Empty;
        private string _contactName = string.Empty;
        private string _contactPhone = string.Empty;
        private string _startDate = string.Empty;
        private string _expirationDate = string.Empty;
        private string _customerName = string.Empty;
        private string _address = string.Empty;
        private string _city = string.Empty;
        private string _state = string.Empty;
        private string _zip = string.Empty;
        /// <summary>
        /// Decimal, unlike the other money fields, and it defaults to 0m. No code here sums the
        /// line items' _ExtendedPrice into it.
        /// </summary>
        private decimal _invoiceSubTotal;

        /// <summary>
        /// Creates the line-item list up front so a new header can receive items at once.
        /// CustomerInvoiceArray names both the property and its type, and in the expression new
        /// CustomerInvoiceArray() C# resolves the name to the type.
        /// </summary>
        public customerInvoiceDetail()
        {
            this.CustomerInvoiceArray = new CustomerInvoiceArray();
        }

        /// <summary>
        /// Each property below reads and writes its backing field directly, with no trimming,
        /// validation or change tracking. The value set is the value read back, including null.
        /// </summary>
        public string _CustomerInvoiceNumber
        {
            get
            {
                return this._customerinvoicenumber;
            }
            set
            {
                this._customerinvoicenumber = value;
            }
        }

        /// <summary>
        /// _InvoiceDate, like _DueDate, _StartDate and _ExpirationDate, is text. An empty string
        /// means unset rather than a parse failure, since no parsing happens here.
        /// </summary>
        public string _InvoiceDate
        {
            get
            {
                return this._invoicedate;
            }
            set
            {
                this._invoicedate = value;
            }
        }

        public string _BillToNumber
        {
            get
            {
                return this._billtonumber;
            }
            set
            {
                this._billtonumber = value;
            }
        }

        public string _ShipToNumber
        {
            get
            {
                return this._shiptonumber;
            }
            set
            {
                this._shiptonumber = value;
            }
        }

        public string _CustomerGroupNumber
        {
            get
            {
                return this._customergroupnumber;
            }
            set
            {
                this._customergroupnumber = value;
            }
        }

        public string _SalesRepID
        {
            get
            {
                return this._salesrepid;
            }
            set
            {
                this._salesrepid = value;
            }
        }

        /// <summary>
        /// The header's _Status and _StatusDescription are separate from the InvoicesPaymentStatus
        /// types below, and no code maps between them.
        /// </summary>
        public string _Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string _StatusDescription
        {
            get
            {
                return this._statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }

        public string _Attention
        {
            get
            {
                return this._attention;
            }
            set
            {
                this._attention = value;
            }
        }

        public string _DueDate
        {
            get
            {
                return this._dueDate;
            }
            set
            {
                this._dueDate = value;
            }
        }

        /// <summary>
        /// Stored as given; no code here derives it from the line items or from _Tax.
        /// </summary>
        public double _Total
        {
            get
            {
                return this._total;
            }
            set
            {
                this._total = value;
            }
        }

        public string _PONumber
        {
            get
            {
                return this._poNumber;
            }
            set
            {
                this._poNumber = value;
            }
        }

        public double _BalanceDue
        {
            get
            {
                return this._balanceDue;
            }
            set
            {
                this._balanceDue = value;
            }
        }

        public double _Tax
        {
            get
            {
                return this._tax;
            }
            set
            {
                this._tax = value;
            }
        }

        public string _PaymentTerms
        {
            get
            {
                return this._paymentTerms;
            }
            set
            {
                this._paymentTerms = value;
            }
        }

        public string _ContactName
        {
            get
            {
                return this._contactName;
            }
            set
            {
                this._contactName = value;
            }
        }

        public string _ContactPhone
        {
            get
            {
                return this._contactPhone;
            }
            set
            {
                this._contactPhone = value;
            }
        }

        public string _StartDate
        {
            get
            {
                return this._startDate;
            }
            set
            {
                this._startDate = value;
            }
        }

        public string _ExpirationDate
        {
            get
            {
                return this._expirationDate;
            }
            set
            {
                this._expirationDate = value;
            }
        }

        public string _CustomerName
        {
            get
            {
                return this._customerName;
            }
            set
            {
                this._customerName = value;
            }
        }

        public string _Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }

        public string _City
        {
            get
            {
                return this._city;
            }
            set
            {
                this._city = value;
            }
        }

        public string _State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        public string _Zip
        {
            get
            {
                return this._zip;
            }
            set
            {
                this._zip = value;
            }
        }

        public decimal _InvoiceSubTotal
        {
            get
            {
                return this._invoiceSubTotal;
            }
            set
            {
                this._invoiceSubTotal = value;
            }
        }

        /// <summary>
        /// Auto-property holding the line items. A caller can replace it or set it to null; after
        /// that the constructor's empty list is gone, and enumerating the property throws a
        /// NullReferenceException.
        /// </summary>
        public CustomerInvoiceArray CustomerInvoiceArray { get; set; }
    }

    /// <summary>
    /// Line-item list for one invoice header, created empty by customerInvoiceDetail's constructor.
    /// </summary>
    [System.Serializable()]
    public class CustomerInvoiceArray : System.Collections.Generic.List<customerInvoiceArray>
    {
        public CustomerInvoiceArray() { }
    }

    /// <summary>
    /// One invoice line. Every string field except _description starts as string.Empty.
    /// _description starts null, so _Description returns null until set, and callers formatting it
    /// must allow for that.
    /// </summary>
    [System.Serializable()]
    public class customerInvoiceArray
    {
        private string _assetid = string.Empty;
        private string _systemhostassetid = string.Empty;
        private string _itemid = string.Empty;
        private string _location = string.Empty;
        private string _unitofmeasure = string.Empty;
        /// <summary>
        /// _quantity, _unitprice and _extendedprice are stored separately and never checked against
        /// each other. With a quantity of 3 and a unit price of 2.50, nothing sets the extended
        /// price to 7.50, so the caller must store the product itself.
        /// </summary>
        private decimal _quantity;
        private decimal _unitprice;
        private decimal _extendedprice;
        private string _description;
        private string _contracttype = string.Empty;
        /// <summary>
        /// The coverage period bounds are strings with no enforced format, and nothing checks that
        /// the from-date comes before the to-date.
        /// </summary>
        private string _coverageperiodfromdate = string.Empty;
        private string _coverageperiodtodate = string.Empty;
        private string _contractid = string.Empty;
        private string _metercode = string.Empty;
        /// <summary>
        /// Both the previous and current meter readings are stored, but no difference is computed.
        /// A previous reading of 1200 and a current one of 1500 give a usage of 300 only if a
        /// caller subtracts them. Their dates are strings, like the other dates here.
        /// </summary>
        private decimal _previousmeter;
        private string _previousmeterdate = string.Empty;
        private decimal _currentmeter;
        private string _currentmeterdate = string.Empty;
        /// <summary>
        /// _servicecopies is an int while _contractedusage is a decimal. Comparing the two converts
        /// the int implicitly to decimal, for example 250 copies against 300m contracted.
        /// </summary>
        private int _servicecopies;
        private decimal _contractedusage;
        private string _callid = string.Empty;
        private string _chargeType = string.Empty;
        private string _meterGroupID = string.Empty;
        private string _meterGroupName = string.Empty;
        /// <summary>
        /// The mail-to fields form a separate address from the header's _Address, _City, _State and
        /// _Zip, and nothing copies one to the other.
        /// </summary>
        private string _mailToAttn = string.Empty;
        private string _mailToName = string.Empty;
        private string _mailToAddress = string.Empty;
        private string _mailToCity = string.Empty;
        private string _mailToState = string.Empty;
        private string _mailToZip = string.Empty;
        private string _mailToCountry = string.Empty;
        private string _meterType = string.Empty;

        public string _AssetID
        {
            get
            {
                return this._assetid;
            }
            set
            {
                this._assetid = value;
            }
        }

        public string _SystemHostAssetID
        {
            get
            {
                return this._systemhostassetid;
            }
            set
            {
                this._systemhostassetid = value;
            }
        }

        public string _ItemID
        {
            get
            {
                return this._itemid;
            }
            set
            {
                this._itemid = value;
            }
        }

        public string _Location
        {
            get
            {
                return this._location;
            }
            set
            {
                this._location = value;
            }
        }

        public string _UnitOfMeasure
        {
            get
            {
                return this._unitofmeasure;
            }
            set
            {
                this._unitofmeasure = value;
            }
        }

        /// <summary>
        /// Decimal, so fractional quantities such as 0.5 are stored exactly.
        /// </summary>
        public decimal _Quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                this._quantity = value;
            }
        }

        public decimal _UnitPrice
        {
            get
            {
                return this._unitprice;
            }
            set
            {
                this._unitprice = value;
            }
        }

        public decimal _ExtendedPrice
        {
            get
            {
                return this._extendedprice;
            }
            set
            {
                this._extendedprice = value;
            }
        }

        /// <summary>
        /// Returns null until a value is assigned, because its field has no initializer.
        /// </summary>
        public string _Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        public string _ContractType
        {
            get
            {
                return this._contracttype;
            }
            set
            {
                this._contracttype = value;
            }
        }

        public string _CoveragePeriodFromDate
        {
            get
            {
                return this._coverageperiodfromdate;
            }
            set
            {
                this._coverageperiodfromdate = value;
            }
        }

        public string _CoveragePeriodToDate
        {
            get
            {
                return this._coverageperiodtodate;
            }
            set
            {
                this._coverageperiodtodate = value;
            }
        }

        public string _ContractID
        {
            get
            {
                return this._contractid;
            }
            set
            {
                this._contractid = value;
            }
        }

        public string _MeterCode
        {
            get
            {
                return this._metercode;
            }
            set
            {
                this._metercode = value;
            }
        }

        public decimal _PreviousMeter
        {
            get
            {
                return this._previousmeter;
            }
            set
            {
                this._previousmeter = value;
            }
        }

        public string _PreviousMeterDate
        {
            get
            {
                return this._previousmeterdate;
            }
            set
            {
                this._previousmeterdate = value;
            }
        }

        public decimal _CurrentMeter
        {
            get
            {
                return this._currentmeter;
            }
            set
            {
                this._currentmeter = value;
            }
        }

        public string _CurrentMeterDate
        {
            get
            {
                return this._currentmeterdate;
            }
            set
            {
                this._currentmeterdate = value;
            }
        }

        public int _ServiceCopies
        {
            get
            {
                return this._servicecopies;
            }
            set
            {
                this._servicecopies = value;
            }
        }

        public decimal _ContractedUsage
        {
            get
            {
                return this._contractedusage;
            }
            set
            {
                this._contractedusage = value;
            }
        }

        /// <summary>
        /// _CallID, _ContractID and _AssetID are independent strings; nothing here checks that they
        /// refer to the same equipment or contract.
        /// </summary>
        public string _CallID
        {
            get
            {
                return this._callid;
            }
            set
            {
                this._callid = value;
            }
        }

        public string _ChargeType
        {
            get
            {
                return this._chargeType;
            }
            set
            {
                this._chargeType = value;
            }
        }

        public string _MeterGroupID
        {
            get
            {
                return this._meterGroupID;
            }
            set
            {
                this._meterGroupID = value;
            }
        }

        public string _MeterGroupName
        {
            get
            {
                return this._meterGroupName;
            }
            set
            {
                this._meterGroupName = value;
            }
        }

        public string _MailToAttn
        {
            get
            {
                return this._mailToAttn;
            }
            set
            {
                this._mailToAttn = value;
            }
        }

        public string _MailToName
        {
            get
            {
                return this._mailToName;
            }
            set
            {
                this._mailToName = value;
            }
        }

        public string _MailToAddress
        {
            get
            {
                return this._mailToAddress;
            }
            set
            {
                this._mailToAddress = value;
            }
        }

        public string _MailToCity
        {
            get
            {
                return this._mailToCity;
            }
            set
            {
                this._mailToCity = value;
            }
        }

        public string _MailToState
        {
            get
            {
                return this._mailToState;
            }
            set
            {
                this._mailToState = value;
            }
        }

        public string _MailToZip
        {
            get
            {
                return this._mailToZip;
            }
            set
            {
                this._mailToZip = value;
            }
        }

        public string _MailToCountry
        {
            get
            {
                return this._mailToCountry;
            }
            set
            {
                this._mailToCountry = value;
            }
        }

        public string _MeterType
        {
            get
            {
                return this._meterType;
            }
            set
            {
                this._meterType = value;
            }
        }
    }

    /// <summary>
    /// Reply shapes for invoice payment calls. InvoicesPaymentStatus and UnappliedPaymentStatus
    /// have the same two string fields but are distinct types. A value of one cannot be assigned to
    /// the other without copying _Status and _StatusDescription across.
    /// </summary>
    [System.Serializable()]
    public class InvoicesPaymentsStatuses : System.Collections.Generic.List<InvoicesPaymentStatus>
    {
        public InvoicesPaymentsStatuses() { }
    }

    /// <summary>
    /// Both fields start as string.Empty, so an unset status reads as empty rather than null.
    /// </summary>
    [System.Serializable()]
    public class InvoicesPaymentStatus
    {
        private string _status = string.Empty;
        private string _statusdescription = string.Empty;

        public string _Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string _StatusDescription
        {
            get
            {
                return this._statusdescription;
            }
            set
            {
                this._statusdescription = value;
            }
        }
    }

    /// <summary>
    /// Same shape as InvoicesPaymentsStatuses but a separate list type; the two lists do not
    /// convert to each other.
    /// </summary>
    [System.Serializable()]
    public class UnappliedPaymentStatuses : System.Collections.Generic.List<UnappliedPaymentStatus>
    {
        public UnappliedPaymentStatuses() { }
    }

    /// <summary>
    /// Mirrors InvoicesPaymentStatus field for field, and both strings start empty.
    /// </summary>
    [System.Serializable()]
    public class UnappliedPaymentStatus
    {
        private string _status = string.Empty;
        private string _statusdescription = string.Empty;

        public string _Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string _StatusDescription
        {
            get
            {
                return this._statusdescription;
            }
            set
            {
                this._statusdescription = value;
            }
        }
    }
}

#pragma warning restore 1591
