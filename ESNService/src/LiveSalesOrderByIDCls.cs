/*
 * Types for sales order results: liveSalesOrderList is a summary with TotalOrder, Status and a
 * SalesOrderListArray of salesOrdersListArray rows, while LiveSalesOrderByID is a list of
 * LiveSalesOrderByIDResponse, a detailed order that extends salesOrdersListArray with bill-to and
 * ship-to fields, OrderLines and TrackingInformation. Because of that inheritance a detailed
 * response can sit where a summary row is expected, and code holding it as the base type sees only
 * the summary fields. All behaviour is value storage, with defaults set in field initializers and
 * in the liveSalesOrderList constructor.
 */
using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Custom Type for LiveSalesOrderByIDRequest
    /// </summary>
    [Serializable]
    public class liveSalesOrderList
    {
        
        /// <summary>
        /// Creates both collections up front so a fresh summary can take rows and pairs without
        /// null checks.
        /// </summary>
        public liveSalesOrderList()
        {
            // Needed because SalesOrderListArray is an auto-property with no initializer; without
            // this line it would start null.
            this.SalesOrderListArray = new SalesOrderListArray();
            AdditionalParameters = new List<KeyValuePair<String, String>>();
        }

        private List<KeyValuePair<String, String>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Stored independently of SalesOrderListArray.Count, so the two can differ, e.g.
        /// TotalOrder 250 while the array holds 50 rows.
        /// </summary>
        private int _totalOrder;

        public int TotalOrder
        {
            get { return _totalOrder; }
            set { _totalOrder = value; }
        }


       

        #region " Operation "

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

        public SalesOrderListArray SalesOrderListArray { get; set; }

        #endregion
    }

    /// <summary>
    /// A named List of rows; the constructor adds nothing to List's default, so it starts empty.
    /// </summary>
    [Serializable]
    public class SalesOrderListArray : System.Collections.Generic.List<salesOrdersListArray>
        {
            
            public SalesOrderListArray()
            { }
        }

    /// <summary>
    /// One order row; strings start as string.Empty, decimal amounts at 0 and the dates at null, so
    /// only the dates can signal that no value was set.
    /// </summary>
    [Serializable]
    public class salesOrdersListArray 
    {

        #region " Others "

        private string _orderNumber = string.Empty;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; }
        }

        private string _customerNumber = string.Empty;
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        private string _orderTypeDescription = string.Empty;
        public string OrderTypeDescription
        {
            get { return _orderTypeDescription; }
            set { _orderTypeDescription = value; }
        }

        private string _orderStatusDescription = string.Empty;
        public string OrderStatusDescription
        {
            get { return _orderStatusDescription; }
            set { _orderStatusDescription = value; }
        }

        /// <summary>
        /// Nullable so a missing date stays null rather than DateTime.MinValue; ShipDate follows
        /// the same rule.
        /// </summary>
        private DateTime? _orderDate;
        public DateTime? OrderDate
        {
            get { return _orderDate; }
            set { _orderDate = value; }
        }


        private DateTime? _shipDate;
        public DateTime? ShipDate
        {
            get { return _shipDate; }
            set { _shipDate = value; }
        }

        /// <summary>
        /// DiscountTotal, SubTotal, Tax and Total are independent stored values; nothing computes
        /// Total, so with SubTotal 100, DiscountTotal 10 and Tax 7 the Total is whatever the caller
        /// set, not 97.
        /// </summary>
        private decimal _discountTotal;
        public decimal DiscountTotal
        {
            get { return _discountTotal; }
            set { _discountTotal = value; }
        }

        private decimal _subTotal;
        public decimal SubTotal
        {
            get { return _subTotal; }
            set { _subTotal = value; }
        }


        private decimal _tax;
        public decimal Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        private decimal _total;
        public decimal Total
        {
            get { return _total; }
            set { _total = value; }
        }


        private string _poNumber = string.Empty;
        public string PONumber
        {
            get { return _poNumber; }
            set { _poNumber = value; }
        }

        private string _remarks = string.Empty;
        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        private string _thirdPartyOrderNumber = string.Empty;
        public string ThirdPartyOrderNumber
        {
            get { return _thirdPartyOrderNumber; }
            set { _thirdPartyOrderNumber = value; }
        }

        /// <summary>
        /// Unlike the strings this list starts null, and LiveSalesOrderByIDResponse declares a
        /// member of the same name that hides this one.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion
    }

    /// <summary>
    /// List of detailed responses; the constructor leaves it empty.
    /// </summary>
    [Serializable]
    public class LiveSalesOrderByID : System.Collections.Generic.List<LiveSalesOrderByIDResponse>
    {
        public LiveSalesOrderByID()
        {}
    }

    /// <summary>
    /// Inherits every summary property from salesOrdersListArray and adds address, line and
    /// tracking data; the base fields are private, so this class reaches them only through the
    /// inherited properties.
    /// </summary>
    [Serializable]
    public class LiveSalesOrderByIDResponse : salesOrdersListArray
    {

        #region " Others "

        /// <summary>
        /// All bill-to and ship-to strings start as string.Empty, so an absent address reads as
        /// empty text rather than null.
        /// </summary>
        private string _billToNumber = string.Empty;
        public string BillToNumber
        {
            get { return _billToNumber; }
            set { _billToNumber = value; }
        }

        private string _billToName = string.Empty;
        public string BillToName
        {
            get { return _billToName; }
            set { _billToName = value; }
        }

        private string _billToAddress = string.Empty;
        public string BillToAddress
        {
            get { return _billToAddress; }
            set { _billToAddress = value; }
        }

        private string _billToCity = string.Empty;
        public string BillToCity
        {
            get { return _billToCity; }
            set { _billToCity = value; }
        }

        private string _billToState = string.Empty;
        public string BillToState
        {
            get { return _billToState; }
            set { _billToState = value; }
        }

        private string _billToZip = string.Empty;
        public string BillToZip
        {
            get { return _billToZip; }
            set { _billToZip = value; }
        }

        private string _shipToNumber = string.Empty;
        public string ShipToNumber
        {
            get { return _shipToNumber; }
            set { _shipToNumber = value; }
        }

        private string _shipToName = string.Empty;
        public string ShipToName
        {
            get { return _shipToName; }
            set { _shipToName = value; }
        }

        private string _shipToAddress = string.Empty;
        public string ShipToAddress
        {
            get { return _shipToAddress; }
            set { _shipToAddress = value; }
        }

        private string _shipToCity = string.Empty;
        public string ShipToCity
        {
            get { return _shipToCity; }
            set { _shipToCity = value; }
        }

        private string _shipToState = string.Empty;
        public string ShipToState
        {
            get { return _shipToState; }
            set { _shipToState = value; }
        }

        private string _shipToZip = string.Empty;
        public string ShipToZip
        {
            get { return _shipToZip; }
            set { _shipToZip = value; }
        }



        private string _orderedBy = string.Empty;
        public string OrderedBy
        {
            get { return _orderedBy; }
            set { _orderedBy = value; }
        }


       

        /// <summary>
        /// Initialized so lines can be added at once; the setter stores whatever list it gets, null
        /// included, and code that already fetched the old list keeps it.
        /// </summary>
        private List<OrderLines> _orderLines = new List<OrderLines>();
        public List<OrderLines> OrderLines
        {
            get { return _orderLines; }
            set
            {
                _orderLines = value;
            }
        }


        /// <summary>
        /// Same pattern as OrderLines: starts empty and is replaced wholesale by the setter.
        /// </summary>
        private List<TrackingInformation> _trackingInformation = new List<TrackingInformation>();
        public List<TrackingInformation> TrackingInformation
        {
            get { return _trackingInformation; }
            set
            {
                _trackingInformation = value;
            }
        }

        #endregion

        #region " Operation "

        /// <summary>
        /// Status and StatusDescription are new at this level; the base row has neither.
        /// </summary>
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
        /// Hides the inherited AdditionalParameters, so the object holds two separate lists and the
        /// one a caller gets depends on the static type used: LiveSalesOrderByIDResponse gives this
        /// one, salesOrdersListArray the base one. Both start null, and pairs added through one
        /// type are not seen through the other.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        #endregion

    }

    /// <summary>
    /// One line of an order; quantities and money are decimal, so fractional quantities fit, while
    /// strings start as string.Empty and the pair list as null.
    /// </summary>
    [Serializable]
    public class OrderLines
    {
        #region " Others "

        /// <summary>
        /// Defaults to 0, and nothing here enforces uniqueness or ordering among the lines in
        /// OrderLines.
        /// </summary>
        private int _lineNumber;
        public int LineNumber
        {
            get { return _lineNumber; }
            set { _lineNumber = value; }
        }
        private string _itemNumber = string.Empty;

        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        private string _sku = string.Empty;

        public string SKU
        {
            get { return _sku; }
            set { _sku = value; }
        }

        private string _description = string.Empty;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _note = string.Empty;

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        private string _unitOfMeasure = string.Empty;

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set { _unitOfMeasure = value; }
        }

        /// <summary>
        /// OrderQty and ShipQty are kept apart with no check between them, so ShipQty can be below,
        /// equal to or above OrderQty; likewise Total is not derived from UnitPrice, quantity and
        /// Tax.
        /// </summary>
        private decimal _orderQty;
        public decimal OrderQty
        {
            get { return _orderQty; }
            set { _orderQty = value; }
        }

        private decimal _shipQty;
        public decimal ShipQty
        {
            get { return _shipQty; }
            set { _shipQty = value; }
        }

        private decimal _unitPrice;
        public decimal UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }

        private decimal _tax;
        public decimal Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        private decimal _total;
        public decimal Total
        {
            get { return _total; }
            set { _total = value; }
        }
        #endregion

        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }


    }

    /// <summary>
    /// One shipment record; CarrierAccountNumber has no initializer and starts null, while Note,
    /// TrackingNumber and TrackingURL start as string.Empty.
    /// </summary>
    [Serializable]
    public class TrackingInformation
    {
        #region " Others "

        private string _carrierAccountNumber;
        public string CarrierAccountNumber
        {
            get { return _carrierAccountNumber; }
            set { _carrierAccountNumber = value; }
        }

        private decimal _deliveryCharge;
        public decimal DeliveryCharge
        {
            get { return _deliveryCharge; }
            set { _deliveryCharge = value; }
        }

        /// <summary>
        /// Non-nullable, unlike the dates on the order row, so an unknown DeliveryDate or
        /// ShippingDate reads DateTime.MinValue, and nothing checks that delivery comes after
        /// shipping.
        /// </summary>
        private DateTime _deliveryDate;
        public DateTime DeliveryDate
        {
            get { return _deliveryDate; }
            set { _deliveryDate = value; }
        }

        private DateTime _shippingDate;
        public DateTime ShippingDate
        {
            get { return _shippingDate; }
            set { _shippingDate = value; }
        }

        private decimal _weight;
        public decimal Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        private string _note = string.Empty;

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        private string _trackingNumber = string.Empty;

        public string TrackingNumber
        {
            get { return _trackingNumber; }
            set { _trackingNumber = value; }
        }

        /// <summary>
        /// Stored as plain text; nothing here validates it or builds it from TrackingNumber.
        /// </summary>
        private string _trackingURL = string.Empty;
        public string TrackingURL
        {
            get { return _trackingURL; }
            set { _trackingURL = value; }
        }
        #endregion

        /// <summary>
        /// Starts null like the other line-level pair lists.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<String, String>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }



    }
}
