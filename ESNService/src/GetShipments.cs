/*
 * Defines a shipment result as a list, GetShipments, of getShipments entries. Each entry pairs a
 * sales order number with a GetShipmentArray and a status pair.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// GetShipments and getShipments differ only in the case of the first letter, and C# treats
    /// them as separate types.
    /// </summary>
    [Serializable]
    public class GetShipments : List<getShipments>  { }

    [Serializable]
    public class getShipments
    {
        private string salesOrderNumber = string.Empty;
        public string SalesOrderNumber
        {
            get { return salesOrderNumber; }
            set { salesOrderNumber = value; }
        }
        /// <summary>
        /// Created with the entry, so ShipmentArray is non-null unless a setter replaces it.
        /// </summary>
        private GetShipmentArray shipmentArray = new GetShipmentArray();
        public GetShipmentArray ShipmentArray
        {
            get { return shipmentArray; }
            set { shipmentArray = value; }
        }
        private string status = string.Empty;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private string statusDescription = string.Empty;
        public string StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }

        /// <summary>
        /// Null until assigned, and exposed through a property named _AdditionalParameters, with
        /// the leading underscore.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    [Serializable]
    public class GetShipmentArray : List<getShipmentArray> { }
}
