/*
 * Data-carrying types for an active-sales-orders-by-date result: ActiveSalesOrdersByDate is a list
 * of ActiveSalesOrdersByDateResponse, and each response pairs a Status and StatusDescription with
 * a SalesOrders list of ActiveSalesOrder records. None of the types holds logic; each property
 * simply stores and returns its backing field, so callers fill the graph from the top down and
 * readers walk it the same way. All three classes carry [Serializable], so the graph can go
 * through runtime serialization as a whole.
 */
using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Summary description for ActiveSalesOrdersByDate.
    /// </summary>

    /// Custom Type for ActiveSalesOrdersByDateRequest


    [Serializable]
    public class ActiveSalesOrdersByDate : System.Collections.Generic.List<ActiveSalesOrdersByDateResponse>
    {
        /// <summary>
        /// Adds nothing over the List base, so a new instance starts with Count 0 and holds no
        /// responses until callers add them.
        /// </summary>
        public ActiveSalesOrdersByDate()
        { }
    }

    /// <summary>
    /// One result entry; Status and StatusDescription start as string.Empty rather than null, so
    /// readers can compare or concatenate them before anything has been set.
    /// </summary>
    [Serializable]
    public class ActiveSalesOrdersByDateResponse
    {
        #region " Operation "

        /// <summary>
        /// Starts as null, unlike SalesOrders, so callers must create the list before adding pairs
        /// and readers must check for null; as a List of pairs rather than a dictionary it keeps
        /// insertion order and allows the same key more than once.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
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
        /// Initialized to an empty list so callers can Add orders at once; the setter accepts any
        /// list, null included, and code that fetched the old list keeps that old instance.
        /// </summary>
        private List<ActiveSalesOrder> _salesorders = new List<ActiveSalesOrder>();
        public List<ActiveSalesOrder> SalesOrders
        {
            get { return _salesorders; }
            set { _salesorders = value; }
        }
        #endregion
    }

    /// <summary>
    /// One sales order with shipping, billing and money fields; nothing here has an initializer, so
    /// strings start null, the DateTime fields start at DateTime.MinValue and the decimals at 0,
    /// which makes an unset amount look the same as a real zero.
    /// </summary>
    [Serializable]
    public class ActiveSalesOrder
    {
        #region " Others "

        private string _salesOrderNumber;

        public string SalesOrderNumber
        {
            get { return _salesOrderNumber; }
            set { _salesOrderNumber = value; }
        }

        private string _salesQuoteNumber;

        public string SalesQuoteNumber
        {
            get { return _salesQuoteNumber; }
            set { _salesQuoteNumber = value; }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset Date reads DateTime.MinValue rather than null;
        /// code that must tell "no date" apart has to compare against that value.
        /// </summary>
        private DateTime _date;

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        private string _customerPONumber;

        public string CustomerPONumber
        {
            get { return _customerPONumber; }
            set { _customerPONumber = value; }
        }

        private string _orderedBy;

        public string OrderedBy
        {
            get { return _orderedBy; }
            set { _orderedBy = value; }
        }

        private string _salesRep;

        public string SalesRep
        {
            get { return _salesRep; }
            set { _salesRep = value; }
        }

        private string _orderType;

        public string OrderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }

        private string _orderStatus;

        public string OrderStatus
        {
            get { return _orderStatus; }
            set { _orderStatus = value; }
        }

        /// <summary>
        /// Same default as Date, and nothing here checks that DueDate falls on or after Date.
        /// </summary>
        private DateTime _dueDate;

        public DateTime DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        private string _shippingAttentionTo;

        public string ShippingAttentionTo
        {
            get { return _shippingAttentionTo; }
            set { _shippingAttentionTo = value; }
        }

        private string _shippingAddress;

        public string ShippingAddress
        {
            get { return _shippingAddress; }
            set { _shippingAddress = value; }
        }

        private string _shippingCity;

        public string ShippingCity
        {
            get { return _shippingCity; }
            set { _shippingCity = value; }
        }

        private string _shippingState;

        public string ShippingState
        {
            get { return _shippingState; }
            set { _shippingState = value; }
        }

        private string _shippingZip;

        public string ShippingZip
        {
            get { return _shippingZip; }
            set { _shippingZip = value; }
        }

        private string _billingAttentionTo;

        public string BillingAttentionTo
        {
            get { return _billingAttentionTo; }
            set { _billingAttentionTo = value; }
        }

        private string _billingAddress;

        public string BillingAddress
        {
            get { return _billingAddress; }
            set { _billingAddress = value; }
        }

        private string _billingCity;

        public string BillingCity
        {
            get { return _billingCity; }
            set { _billingCity = value; }
        }

        private string _billingState;

        public string BillingState
        {
            get { return _billingState; }
            set { _billingState = value; }
        }

        private string _billingZip;

        public string BillingZip
        {
            get { return _billingZip; }
            set { _billingZip = value; }
        }

        /// <summary>
        /// Total, Tax and Freight are stored independently; nothing adds Tax and Freight into Total
        /// or checks the sum, so Total 100 with Tax 8 and Freight 12 is kept exactly as set.
        /// </summary>
        private decimal _total;

        public decimal Total
        {
            get { return _total; }
            set { _total = value; }
        }

        private decimal _tax;

        public decimal Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        private decimal _freight;

        public decimal Freight
        {
            get { return _freight; }
            set { _freight = value; }
        }

        /// <summary>
        /// Order-level pair list, separate from the one on the response; it also starts null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        #endregion
    }

}
