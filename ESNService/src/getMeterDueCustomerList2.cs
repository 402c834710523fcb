/*
 * Defines serializable data holders for a result listing customers: an outer list of result
 * records, each holding a customer list, status text and an optional key/value list. The customer
 * list is created empty with each record, and properties read and write their fields directly.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to List&lt;getMeterDueCustomerList2&gt;; order is kept, and duplicates are
    /// allowed.
    /// </summary>
    [Serializable]
    public class GetMeterDueCustomerList2 : List<getMeterDueCustomerList2>
    {

    }

    /// <summary>
    /// One result record. Its status strings start as string.Empty and AdditionalParameters starts
    /// null.
    /// </summary>
    [Serializable]
    public class getMeterDueCustomerList2
    {
        /// <summary>
        /// Created here, so CustomerList returns an empty list on a new record until a setter
        /// replaces it.
        /// </summary>
        private MDCL2_CustomerList _customerList = new MDCL2_CustomerList();

        private string _Status = string.Empty;

        private string _StatusDescription = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;


        public MDCL2_CustomerList CustomerList
        {
            get { return _customerList; }
            set { _customerList = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// A plain List&lt;MDCL2_Customer&gt; with no added behavior.
    /// </summary>
    [Serializable]
    public class MDCL2_CustomerList : List<MDCL2_Customer>
    {

    }
}
