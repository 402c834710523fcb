/*
 * Plain data classes for order results. InsertOrderResponse is what each ESN_SalesOrder Create
 * method returns, and the others hold sales order lists, one order's full detail with lines and
 * tracking, and shipment freight data. Their only behaviour is constructors that start their lists
 * empty.
 */
using System;
using System.Collections.Generic;
using SolmeNo.Resources;
using DG.DB;

namespace SolmeNo
{
    /// <summary>
    /// Response for Inserting an Order
    /// </summary>
    public class InsertOrderResponse
    {
        /// <summary>
        /// IsSuccess is false only when CreateSalesOrder finds no order type, and then OrderID is
        /// IDNull and OrderNumber is empty; database errors are thrown rather than reported here.
        /// </summary>
        public bool IsSuccess;
        public string ResponseMessage;
        /// <summary>
        /// OrderID holds the new quote, sales order or purchase order ID, and OrderNumber the
        /// number the header procedure returned.
        /// </summary>
        public int OrderID;
        public string OrderNumber;
    }

    /// <summary>
    /// Freight Information
    /// </summary>
    public class SOShipments
    {
        /// <summary>
        /// One shipment's address, dates, carrier, tracking and freight values;
        /// ESN_ActiveSalesOrderDetails holds a list of these.
        /// </summary>
        public string SONumber;
        public string ShipmentNumber;
        public string ShipToName;
        public string ShipToAttn;
        public string ShipToAddr1;
        public string ShipToAddr2;
        public string ShipToAddr3;
        public string ShipToCity;
        public string ShipToState;
        public string ShipToZip;
        public string ShipToCountry;
        public string ShipToPhone;
        public string Email;
        public DateTime ShipDate;
        public DateTime DeliveryDate;
        public DateTime EstimatedDeliveryDate;
        public string ShipMethod;
        public string ShipMethodDescription;
        public string TrackingNumbers;
        public string ShipmentNotes;
        public decimal FreightCost;
        public decimal Freight;
        public decimal Weight;
        public string ShippingCompany;
        public string ShippingCompanyName;
        public string ShippingCompanyWebsite;
        public string ShippingCompanyTrackingURL;
    }


    public class getSalesOrderList
    {
        public List<getSalesOrderListData> SalesOrderList;
        public string Status;
        public string StatusDescription;
        public int TotalOrder;

        /// <summary>
        /// Starts SalesOrderList empty so callers can add without a null check; TotalOrder is a
        /// separate field and is not kept in step with the list here.
        /// </summary>
        public getSalesOrderList()
        {
            this.SalesOrderList = new List<getSalesOrderListData>();
        }

    }

    public class getSalesOrderListData
    {
        public int SOID;
        public string OrderNumber;
        public string CustomerNumber;
        public string OrderTypeDescription;
        public string OrderStatusDescription;
        public DateTime OrderDate;
        public DateTime ShipDate;
        public decimal DiscountTotal;
        public decimal SubTotal;
        public decimal Tax;
        public decimal Total;
        public string PONumber;
        public string Remarks;
        public string ThirdPartyOrderNumber;

    }


    /// <summary>
    /// Inherits the header fields of getSalesOrderListData and adds bill-to and ship-to details,
    /// the line and tracking lists, and status text.
    /// </summary>
    public class ESN_GetSalesOrderByID : getSalesOrderListData
    {
        public string OrderedBy;
        public string BillToNumber;
        public string BillToName;
        public string BillToAddress;
        public string BillToCity;
        public string BillToState;
        public string BillToZip;
        public string ShipToNumber;
        public string ShipToName;
        public string ShipToAddress;
        public string ShipToCity;
        public string ShipToState;
        public string ShipToZip;

        public List<getSalesOrderLinesData> SalesOrderLines;
        public List<getTrackingInformationData> TrackingInformation;
        public string Status;
        public string StatusDescription;

        /// <summary>
        /// Both lists start empty, not null.
        /// </summary>
        public ESN_GetSalesOrderByID()
        {
            this.SalesOrderLines = new List<getSalesOrderLinesData>();
            this.TrackingInformation = new List<getTrackingInformationData>();
        }


    }

    public class getSalesOrderLinesData
    {
        public int LineNumber;
        public string ItemNumber;
        public string SKU;
        public string Description;
        public string Note;
        public string UnitOfMeasure;
        /// <summary>
        /// Quantities are decimal here, while ESN_SalesOrderItem keeps them as double.
        /// </summary>
        public decimal OrderQty;
        public decimal ShipQty;
        public decimal UnitPrice;
        public decimal Tax;
        public decimal Total;
    }

    public class getTrackingInformationData
    {
        public string CarrierAccountNumber;
        public decimal DeliveryCharge;
        public DateTime DeliveryDate;
        public DateTime ShippingDate;
        public decimal Weight;
        public string Note;
        public string TrackingNumber;
        public string TrackingURL;

    }

}
