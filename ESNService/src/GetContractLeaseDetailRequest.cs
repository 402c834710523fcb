/*
 * Declares the serializable data holders for a lease-detail result. ContractLeaseDetail carries
 * the lease header: lease company and customer identity, lease code, dates, amounts, rate, billing
 * period count and notes. ContractLeaseEquipmentArray lists the leased machines, each with its own
 * financed and payment amounts. GetContractLeaseDetailResponse combines one header with one
 * equipment list. Unlike the contract-detail types, both classes here create their
 * AdditionalParameters list up front, so callers can add pairs right away.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Strings start empty, amounts and BillingPeriods start at zero, IsActive starts false and
    /// both dates start null. A zero amount therefore looks the same whether it was unset or truly
    /// zero.
    /// </summary>
    [Serializable]
    public class ContractLeaseDetail
    {
        private string _leaseNumber = string.Empty;
        public string LeaseNumber
        {
            get { return _leaseNumber; }
            set { _leaseNumber = value; }
        }

        private string _leaseCompanyNumber = string.Empty;
        public string LeaseCompanyNumber
        {
            get { return _leaseCompanyNumber; }
            set { _leaseCompanyNumber = value; }
        }

        private string _leaseCompanyName = string.Empty;
        public string LeaseCompanyName
        {
            get { return _leaseCompanyName; }
            set { _leaseCompanyName = value; }
        }

        private string _customerNumber = string.Empty;
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        private string _customerName = string.Empty;
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        private string _leaseCode = string.Empty;
        public string LeaseCode
        {
            get { return _leaseCode; }
            set { _leaseCode = value; }
        }

        private string _leaseCodeDescription = string.Empty;
        public string LeaseCodeDescription
        {
            get { return _leaseCodeDescription; }
            set { _leaseCodeDescription = value; }
        }

        /// <summary>
        /// Nullable dates: null means no date was supplied, so StartDate and TerminationDate need
        /// HasValue checks. Nothing here checks that the termination date falls after the start
        /// date.
        /// </summary>
        private DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private DateTime? _terminationDate;
        public DateTime? TerminationDate
        {
            get { return _terminationDate; }
            set { _terminationDate = value; }
        }

        /// <summary>
        /// FinancedAmount, BillingPeriods, PaymentAmount and InterestRate are stored exactly as
        /// set, and no member computes a payment from the other three. For example, changing
        /// BillingPeriods from 36 to 48 leaves PaymentAmount unchanged.
        /// </summary>
        private decimal _financedAmount = decimal.Zero;
        public decimal FinancedAmount
        {
            get { return _financedAmount; }
            set { _financedAmount = value; }
        }

        private int _billingPeriods = 0;
        public int BillingPeriods
        {
            get { return _billingPeriods; }
            set { _billingPeriods = value; }
        }

        private decimal _paymentAmount = decimal.Zero;
        public decimal PaymentAmount
        {
            get { return _paymentAmount; }
            set { _paymentAmount = value; }
        }

        private decimal _interestRate = decimal.Zero;
        public decimal InterestRate
        {
            get { return _interestRate; }
            set { _interestRate = value; }
        }

        private bool _isActive = false;
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        private string _notes = string.Empty;
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
       
        /// <summary>
        /// Created eagerly, unlike the AdditionalParameters lists in the contract-detail types, so
        /// Add works on a new instance; a setter can still replace the list with null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>(); 
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        
    }

    [Serializable]
    public class ContractLeaseEquipmentArray : List<ContractLeaseEquipment> { }

    /// <summary>
    /// One leased machine. Its FinancedAmount and PaymentAmount are separate from the header's, and
    /// nothing here sums the equipment amounts into the header values.
    /// </summary>
    [Serializable]
    public class ContractLeaseEquipment
    {
        private string _equipmentNumber = string.Empty;
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        private string _make = string.Empty;
        public string Make
        {
            get { return _make; }
            set { _make = value; }
        }

        private string _makeDescription = string.Empty;
        public string MakeDescription
        {
            get { return _makeDescription; }
            set { _makeDescription = value; }
        }

        private string _model = string.Empty;
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        private string _modelDescription = string.Empty;
        public string ModelDescription
        {
            get { return _modelDescription; }
            set { _modelDescription = value; }
        }

        private string _serialNumber = string.Empty;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        private string _itemNumber = string.Empty;
        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        private string _itemDescription = string.Empty;
        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }

        private decimal _financedAmount = decimal.Zero;
        public decimal FinancedAmount
        {
            get { return _financedAmount; }
            set { _financedAmount = value; }
        }

        private decimal _paymentAmount = decimal.Zero;
        public decimal PaymentAmount
        {
            get { return _paymentAmount; }
            set { _paymentAmount = value; }
        }

        /// <summary>
        /// The only string in these lease types initialized to null rather than string.Empty, so
        /// callers must null-check AssetNumber before using string operations on it.
        /// </summary>
        private string _assetNumber = null;
        public string AssetNumber
        {
            get { return _assetNumber; }
            set { _assetNumber = value; }
        }

        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters = new List<System.Collections.Generic.KeyValuePair<string, string>>();
        public List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
