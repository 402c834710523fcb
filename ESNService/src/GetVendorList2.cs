/*
 * Result shape for a vendor-list query. Each result carries a status, a description and a list of
 * vendors, and each vendor has a number, a name and an active flag. The vendor list is created
 * empty when the result is built with new, while AdditionalParameters starts null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region GetVendorList2
    [Serializable]
    public class GetVendorList2 : List<getVendorList2>
    {
    }
    [Serializable]
    public class getVendorList2
    {
        /// <summary>
        /// GetVendorList2Entry is the list type, and getVendorList2Entry is a single vendor.
        /// </summary>
        private GetVendorList2Entry _vendorList = new GetVendorList2Entry();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public GetVendorList2Entry VendorList
        {
            get { return _vendorList; }
            set { _vendorList = value; }
        }
        /// <summary>
        /// Null until assigned; create the list before adding pairs.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
    [Serializable]
    public class GetVendorList2Entry : List<getVendorList2Entry>
    {
    }
    [Serializable]
    public class getVendorList2Entry
    {
        /// <summary>
        /// bool defaults to false, so a vendor counts as inactive unless set otherwise.
        /// </summary>
        private bool _active;
        private string _vendorNumber = string.Empty;
        private string _vendorName = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }
        public string VendorNumber
        {
            get { return _vendorNumber; }
            set { _vendorNumber = value; }
        }
        public string VendorName
        {
            get { return _vendorName; }
            set { _vendorName = value; }
        }
    }
    #endregion
}
