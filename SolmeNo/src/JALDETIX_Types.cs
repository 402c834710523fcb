/*
 * Data shapes for active quotes and orders: a detail line and a header by date, each with an order
 * version that inherits the quote version and adds order-only fields. They have no behaviour
 * beyond automatic properties.
 */
using System;
using System.Collections.Generic;

namespace SolmeNo
{
    /// <summary>
    /// Active Sales Quote Details
    /// </summary>
    /// 
    public class ESN_ActiveSalesQuoteDetails
    {
        /// <summary>
        /// Price, Quantity and Discount are decimal here, while JALDETIX_SalesOrderItem uses double
        /// for quantities.
        /// </summary>
        public string EquipmentNumber { get; set; }
        public string ContractNumber { get; set; }
        public string ItemNumber { get; set; }
        public string ItemDescription { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public decimal Discount { get; set; }
    }
    
    /// <summary>
    /// Active Sales Order Details
    /// </summary>
    /// 
    public class ESN_ActiveSalesOrderDetails : ESN_ActiveSalesQuoteDetails
    {
        /// <summary>
        /// Shipments has no initializer, so it is null until set.
        /// </summary>
        public List<SOShipments> Shipments { get; set; }
    }

    /// <summary>
    /// Active Quotes By Date
    /// </summary>
    /// 
    public class ESN_ActiveSalesQuotesByDate
    {
        public string SalesQuoteNumber { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public string CustomerPONumber { get; set; }
        public string OrderedBy { get; set; }
        public string SalesRep { get; set; }
        public string OrderType { get; set; }
        public DateTime DueBy { get; set; }
        public string ShippingAttentionTo { get; set; }
        public string ShippingAddress { get; set; }
        public string ShippingCity { get; set; }
        public string ShippingState { get; set; }
        public string ShippingZip { get; set; }
        public string BillingAttentionTo { get; set; }
        public string BillingAddress { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZip { get; set; }
        /// <summary>
        /// Total and Tax are stored separately; nothing here derives one from the other.
        /// </summary>
        public decimal Total { get; set; }
        public decimal Tax { get; set; }
    }

    /// <summary>
    /// Active Orders By Date
    /// </summary>
    public class ESN_ActiveSalesOrdersByDate : ESN_ActiveSalesQuotesByDate
    {
        /// <summary>
        /// The order row keeps the inherited SalesQuoteNumber and adds its own SalesOrderNumber, so
        /// it has properties for both numbers.
        /// </summary>
        public string SalesOrderNumber { get; set; }
        public string OrderStatus { get; set; }
        public decimal Freight { get; set; }
    }
}
