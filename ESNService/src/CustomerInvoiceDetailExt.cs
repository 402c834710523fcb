/*
 * Models an extended customer invoice for serialization. CustomerInvoiceDetailExt is a list of
 * invoice headers (customerInvoiceDetailExt). Each header holds invoice, billing, contact and
 * address data plus a CustomerInvoiceArrayExt of lines. Each line (customerInvoiceArrayExt)
 * records item, pricing, coverage period, meter readings and mail-to address, and may point to an
 * assetDetailExt describing the equipment. Every value is stored as set; no amount, date range or
 * meter figure is derived or checked here.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class CustomerInvoiceDetailExt : List<customerInvoiceDetailExt>
    {
        public CustomerInvoiceDetailExt()
        {

        }

        
    }

    /// <summary>
    /// Public property names start with an underscore and differ from their private backing fields
    /// only by letter case, so _status and _Status are separate members. Check the case when
    /// editing.
    /// </summary>
    [Serializable]
    public class customerInvoiceDetailExt
    {
        private string _customerinvoicenumber = string.Empty;
        public string _CustomerInvoiceNumber
        {
            get { return _customerinvoicenumber; }
            set { _customerinvoicenumber = value; }
        }

        /// <summary>
        /// Dates are non-nullable and default to DateTime.MinValue, so a date never set and one
        /// explicitly set to MinValue look the same to readers.
        /// </summary>
        private DateTime _invoicedate = DateTime.MinValue;
        public DateTime _InvoiceDate
        {
            get { return _invoicedate; }
            set { _invoicedate = value; }
        }

        private string _billtonumber = string.Empty;
        public string _BillToNumber
        {
            get { return _billtonumber; }
            set { _billtonumber = value; }
        }

        private string _shiptonumber = string.Empty;
        public string _ShipToNumber
        {
            get { return _shiptonumber; }
            set { _shiptonumber = value; }
        }

        private string _customergroupnumber = string.Empty;
        public string _CustomerGroupNumber
        {
            get { return _customergroupnumber; }
            set { _customergroupnumber = value; }
        }

        /// <summary>
        /// Strings in this header default to string.Empty, so readers get "" rather than null for
        /// anything not set.
        /// </summary>
        private string _salesrepid = string.Empty;
        public string _SalesRepID
        {
            get { return _salesrepid; }
            set { _salesrepid = value; }
        }

        private string _status = string.Empty;
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        private string _attention = string.Empty;
        public string _Attention
        {
            get { return _attention; }
            set { _attention = value; }
        }

        private DateTime _dueDate = DateTime.MinValue;
        public DateTime _DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        /// <summary>
        /// Total, BalanceDue, Tax and InvoiceSubTotal are separate stored amounts, each defaulting
        /// to 0. Nothing derives Total from InvoiceSubTotal plus Tax, or BalanceDue from Total.
        /// </summary>
        private decimal _total = 0;
        public decimal _Total
        {
            get { return _total; }
            set { _total = value; }
        }

        private string _poNumber = string.Empty;
        public string _PONumber
        {
            get { return _poNumber; }
            set { _poNumber = value; }
        }

        private decimal _balanceDue = 0;
        public decimal _BalanceDue
        {
            get { return _balanceDue; }
            set { _balanceDue = value; }
        }

        private decimal _tax = 0;
        public decimal _Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        private string _paymentTerms = string.Empty;
        public string _PaymentTerms
        {
            get { return _paymentTerms; }
            set { _paymentTerms = value; }
        }

        private string _contactName = string.Empty;
        public string _ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }

        private string _contactPhone = string.Empty;
        public string _ContactPhone
        {
            get { return _contactPhone; }
            set { _contactPhone = value; }
        }

        /// <summary>
        /// StartDate and ExpirationDate are stored independently; no check keeps the start before
        /// the expiration.
        /// </summary>
        private DateTime _startDate = DateTime.MinValue;
        public DateTime _StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private DateTime _expirationDate = DateTime.MinValue;
        public DateTime _ExpirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }

        private string _customerName = string.Empty;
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

        private decimal _invoiceSubTotal = 0;
        public decimal _InvoiceSubTotal
        {
            get { return _invoiceSubTotal; }
            set { _invoiceSubTotal = value; }
        }

        /// <summary>
        /// Auto-property holding the invoice lines. The constructor gives it a starting value.
        /// </summary>
        public CustomerInvoiceArrayExt CustomerInvoiceArrayExt { get; set; }

        /// <summary>
        /// Creating the line list here means a new header never has a null line list, so callers
        /// can Add lines at once. Assigning null later undoes that.
        /// </summary>
        public customerInvoiceDetailExt()
        {
            this.CustomerInvoiceArrayExt = new CustomerInvoiceArrayExt();
        }
    }

    [Serializable]
    public class CustomerInvoiceArrayExt : List<customerInvoiceArrayExt>
    {
        public CustomerInvoiceArrayExt()
        {

        }
    }

    /// <summary>
    /// One invoice line. Its string fields start as string.Empty except _description, which starts
    /// null, so code reading _Description must allow for null.
    /// </summary>
    [Serializable]
    public class customerInvoiceArrayExt 
    {
        private string _assetid = string.Empty;
        public string _AssetID
        {
            get { return _assetid; }
            set { _assetid = value; }
        }

        private string _systemhostassetid = string.Empty;
        public string _SystemHostAssetID
        {
            get { return _systemhostassetid; }
            set { _systemhostassetid = value; }
        }

        private string _itemid = string.Empty;
        public string _ItemID
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        private string _location = string.Empty;
        public string _Location
        {
            get { return _location; }
            set { _location = value; }
        }

        private string _unitofmeasure = string.Empty;
        public string _UnitOfMeasure
        {
            get { return _unitofmeasure; }
            set { _unitofmeasure = value; }
        }

        private decimal _quantity = 0;
        public decimal _Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Stored price figures, all defaulting to 0. ExtendedPrice is not computed: with _Quantity
        /// 3 and _UnitPrice 2.50, _ExtendedPrice stays 0 until a caller sets it to 7.50.
        /// </summary>
        private decimal _unitprice = 0;
        public decimal _UnitPrice
        {
            get { return _unitprice; }
            set { _unitprice = value; }
        }

        private decimal _extendedprice = 0;
        public decimal _ExtendedPrice
        {
            get { return _extendedprice; }
            set { _extendedprice = value; }
        }

        private string _description;
        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _contracttype = string.Empty;
        public string _ContractType
        {
            get { return _contracttype; }
            set { _contracttype = value; }
        }

        /// <summary>
        /// The coverage period bounds default to DateTime.MinValue and are not checked against each
        /// other, so a from-date after the to-date is kept as given.
        /// </summary>
        private DateTime _coverageperiodfromdate = DateTime.MinValue;
        public DateTime _CoveragePeriodFromDate
        {
            get { return _coverageperiodfromdate; }
            set { _coverageperiodfromdate = value; }
        }

        private DateTime _coverageperiodtodate = DateTime.MinValue;
        public DateTime _CoveragePeriodToDate
        {
            get { return _coverageperiodtodate; }
            set { _coverageperiodtodate = value; }
        }

        private string _contractid = string.Empty;
        public string _ContractID
        {
            get { return _contractid; }
            set { _contractid = value; }
        }

        private string _metercode = string.Empty;
        public string _MeterCode
        {
            get { return _metercode; }
            set { _metercode = value; }
        }

        /// <summary>
        /// Previous and current readings are kept separately, each with its own date. With
        /// _PreviousMeter 1000 and _CurrentMeter 1250, no usage of 250 is computed here, and
        /// _ContractedUsage is a separate figure the caller supplies.
        /// </summary>
        private decimal _previousmeter = 0;
        public decimal _PreviousMeter
        {
            get { return _previousmeter; }
            set { _previousmeter = value; }
        }

        private DateTime _previousmeterdate = DateTime.MinValue;
        public DateTime _PreviousMeterDate
        {
            get { return _previousmeterdate; }
            set { _previousmeterdate = value; }
        }

        private decimal _currentmeter = 0;
        public decimal _CurrentMeter
        {
            get { return _currentmeter; }
            set { _currentmeter = value; }
        }

        private DateTime _currentmeterdate = DateTime.MinValue;
        public DateTime _CurrentMeterDate
        {
            get { return _currentmeterdate; }
            set { _currentmeterdate = value; }
        }

        /// <summary>
        /// Unlike the meter readings, which are decimal, the copy count is an int.
        /// </summary>
        private int _servicecopies = 0;
        public int _ServiceCopies
        {
            get { return _servicecopies; }
            set { _servicecopies = value; }
        }

        private decimal _contractedusage = 0;
        public decimal _ContractedUsage
        {
            get { return _contractedusage; }
            set { _contractedusage = value; }
        }

        private string _callid = string.Empty;
        public string _CallID
        {
            get { return _callid; }
            set { _callid = value; }
        }


        private string _chargeType = string.Empty;
        public string _ChargeType
        {
            get { return _chargeType; }
            set { _chargeType = value; }
        }

        private string _meterGroupID = string.Empty;
        public string _MeterGroupID
        {
            get { return _meterGroupID; }
            set { _meterGroupID = value; }
        }

        private string _meterGroupName = string.Empty;
        public string _MeterGroupName
        {
            get { return _meterGroupName; }
            set { _meterGroupName = value; }
        }

        /// <summary>
        /// Mail-to address fields belong to the line and are separate from the header's _Address,
        /// _City, _State and _Zip. Nothing copies values between the two sets.
        /// </summary>
        private string _mailToAttn = string.Empty;
        public string _MailToAttn
        {
            get { return _mailToAttn; }
            set { _mailToAttn = value; }
        }

        private string _mailToName = string.Empty;
        public string _MailToName
        {
            get { return _mailToName; }
            set { _mailToName = value; }
        }
        private string _mailToAddress = string.Empty;
        public string _MailToAddress
        {
            get { return _mailToAddress; }
            set { _mailToAddress = value; }
        }
        private string _mailToCity = string.Empty;
        public string _MailToCity
        {
            get { return _mailToCity; }
            set { _mailToCity = value; }
        }
        private string _mailToState = string.Empty;
        public string _MailToState
        {
            get { return _mailToState; }
            set { _mailToState = value; }
        }
        private string _mailToZip = string.Empty;
        public string _MailToZip
        {
            get { return _mailToZip; }
            set { _mailToZip = value; }
        }
        private string _mailToCountry = string.Empty;
        public string _MailToCountry
        {
            get { return _mailToCountry; }
            set { _mailToCountry = value; }
        }

        private string _meterType = string.Empty;
        public string _MeterType
        {
            get { return _meterType; }
            set { _meterType = value; }
        }

        /// <summary>
        /// Stays null unless assigned; the header constructor creates the line list but no Asset,
        /// so readers must check for null.
        /// </summary>
        private assetDetailExt _asset;

        public assetDetailExt Asset
        {
            get { return _asset; }
            set { _asset = value; }
        }      
    }

    /// <summary>
    /// Equipment details attached to an invoice line. Its property names have no leading
    /// underscore, unlike the invoice types. Its strings default to null, and InstallDate defaults
    /// to DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class assetDetailExt 
    {
        private string _make;
        public string Make
        {
            get { return _make; }
            set { _make = value; }
        }

        private string _modelNumber;
        public string ModelNumber
        {
            get { return _modelNumber; }
            set { _modelNumber = value; }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        private string _equipmentNumber;
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        private string _itemNumber;
        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        private string _itemDescription;
        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }

        private DateTime _installDate = DateTime.MinValue;
        public DateTime InstallDate
        {
            get { return _installDate; }
            set { _installDate = value; }
        }
        
        private string _equipmentCondition;
        public string EquipmentCondition
        {
            get { return _equipmentCondition; }
            set { _equipmentCondition = value; }
        }
    }
}
