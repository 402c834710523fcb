/*
 * Holds that shipment's details as plain data: a number, ship-to name and address lines, email,
 * delivery date, ship method, tracking text, notes, cost and weight figures, and the carrier's
 * name and links. Strings start empty, the decimals at zero and the date at DateTime.MinValue. The
 * class checks and computes nothing.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// One shipment of a sales order.
    /// </summary>
    [Serializable]
    public class getShipmentArray
    {
        private string _shipmentNumber = string.Empty;
        public string ShipmentNumber { get { return _shipmentNumber; } set { _shipmentNumber = value; } }
        private string _shipToName = string.Empty;
        public string ShipToName { get { return _shipToName; } set { _shipToName = value; } }
        private string _shipToAttention = string.Empty;
        public string ShipToAttention { get { return _shipToAttention; } set { _shipToAttention = value; } }
        /// <summary>
        /// Three address lines are kept apart; unused lines stay empty strings, so joining all
        /// three can leave blank lines.
        /// </summary>
        private string _shipToAddress1 = string.Empty;
        public string ShipToAddress1 { get { return _shipToAddress1; } set { _shipToAddress1 = value; } }
        private string _shipToAddress2 = string.Empty;
        public string ShipToAddress2 { get { return _shipToAddress2; } set { _shipToAddress2 = value; } }
        private string _shipToAddress3 = string.Empty;
        public string ShipToAddress3 { get { return _shipToAddress3; } set { _shipToAddress3 = value; } }
        private string _shipToCity = string.Empty;
        public string ShipToCity { get { return _shipToCity; } set { _shipToCity = value; } }
        private string _shipToState = string.Empty;
        public string ShipToState { get { return _shipToState; } set { _shipToState = value; } }
        private string _shipToZip = string.Empty;
        public string ShipToZip { get { return _shipToZip; } set { _shipToZip = value; } }
        private string _shipToCountry = string.Empty;
        public string ShipToCountry { get { return _shipToCountry; } set { _shipToCountry = value; } }
        private string _shipToPhone = string.Empty;
        public string ShipToPhone { get { return _shipToPhone; } set { _shipToPhone = value; } }
        private string _email = string.Empty;
        public string Email { get { return _email; } set { _email = value; } }
        /// <summary>
        /// DeliveryDate is a non-nullable DateTime, so a shipment with no date reads as
        /// DateTime.MinValue rather than null; test for that value before display.
        /// </summary>
        private DateTime _deliveryDate;
        public DateTime DeliveryDate { get { return _deliveryDate; } set { _deliveryDate = value; } }
        private string _shipMethod = string.Empty;
        public string ShipMethod { get { return _shipMethod; } set { _shipMethod = value; } }
        private string _shipMethodDescription = string.Empty;
        public string ShipMethodDescription { get { return _shipMethodDescription; } set { _shipMethodDescription = value; } }
        /// <summary>
        /// All tracking numbers share one string; this class does not split or count them.
        /// </summary>
        private string _trackingNumbers = string.Empty;
        public string TrackingNumbers { get { return _trackingNumbers; } set { _trackingNumbers = value; } }
        private string _shipmentNotes = string.Empty;
        public string ShipmentNotes { get { return _shipmentNotes; } set { _shipmentNotes = value; } }
        /// <summary>
        /// FreightCost and Freight are two independent amounts; neither is derived from the other
        /// or from Weight, so each must be set on its own.
        /// </summary>
        private decimal _freightCost;
        public decimal FreightCost { get { return _freightCost; } set { _freightCost = value; } }
        private decimal _freight;
        public decimal Freight { get { return _freight; } set { _freight = value; } }
        /// <summary>
        /// Weight carries no unit in this class.
        /// </summary>
        private decimal _weight;
        public decimal Weight { get { return _weight; } set { _weight = value; } }
        private string _shippingCompany = string.Empty;
        public string ShippingCompany { get { return _shippingCompany; } set { _shippingCompany = value; } }
        private string _shippingCompanyName = string.Empty;
        public string ShippingCompanyName { get { return _shippingCompanyName; } set { _shippingCompanyName = value; } }
        private string _shippingCompanyWebsite = string.Empty;
        public string ShippingCompanyWebsite { get { return _shippingCompanyWebsite; } set { _shippingCompanyWebsite = value; } }
        /// <summary>
        /// The website and tracking URL are stored as given, without any check that they are
        /// well-formed.
        /// </summary>
        private string _shippingCompanyTrackingURL = string.Empty;
        public string ShippingCompanyTrackingURL { get { return _shippingCompanyTrackingURL; } set { _shippingCompanyTrackingURL = value; } }
    }
}
