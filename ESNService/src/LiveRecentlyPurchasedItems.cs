/*
 * Holds recently purchased item results. LiveRecentlyPurchasedItems is a serializable list of
 * responses, each carrying a status, a description, extra key/value pairs, the customer number, a
 * count and an ESN_RecentlyPurchasedItems value with the products. The types only store what
 * callers assign.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class LiveRecentlyPurchasedItems : List<LiveRecentlyPurchasedItemsResponse>
    {
        public LiveRecentlyPurchasedItems()
        { 
            
        }
    }

    [Serializable]
    public class LiveRecentlyPurchasedItemsResponse
    {
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> AdditionalParameters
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

        private string _customerNumber = string.Empty;
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        /// <summary>
        /// A plain stored int; it is not derived from Products and can disagree with it.
        /// </summary>
        private int _count = 0;
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        private ESN_RecentlyPurchasedItems _products;
        public ESN_RecentlyPurchasedItems Products
        {
            get { return _products; }
            set { _products = value; }
        }         
    }
}
