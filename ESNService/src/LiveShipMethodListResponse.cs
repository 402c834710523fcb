/*
 * Holds a shipping-method query result: extra key/value pairs, a status with its description, and
 * the list of methods returned.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
   public class LiveShipMethodListResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Starts as null, like the key/value pairs, so a response with no methods may carry null
        /// rather than an empty list.
        /// </summary>
        private List<ESN_ShipMethods> _shippingMethods;

        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalparameters; } set { _additionalparameters = value; } }

        public string Status { get { return _status; } set { _status = value; } }

        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }

        public List<ESN_ShipMethods> ShippingMethods { get { return _shippingMethods; } set { _shippingMethods = value; } }
    }
}
