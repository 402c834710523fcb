/*
 * Defines serializable data holders for an asset list result: an outer list of result records,
 * each holding a list of asset summaries, status text and an optional key/value list. Each asset
 * summary carries identifying strings much like the detailed asset record, but it has no meter or
 * contract lists. The asset list is created empty with each record, and all properties are direct
 * field reads and writes.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to List&lt;getAssetList&gt;; order is kept, and duplicates are allowed.
    /// </summary>
    [Serializable]
    public class GetAssetList : List<getAssetList>
    {

    }

    /// <summary>
    /// One asset list result record.
    /// </summary>
    [Serializable]
    public class getAssetList
    {
        /// <summary>
        /// Created up front, so Assets returns an empty list rather than null on a new record.
        /// </summary>
        private AssetList _assetList = new AssetList();

        private string _Status = string.Empty;

        private string _StatusDescription = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;


        /// <summary>
        /// Exposed as Assets although the field is _assetList; both names refer to the same list.
        /// </summary>
        public AssetList Assets
        {
            get { return _assetList; }
            set { _assetList = value; }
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
    /// A plain List&lt;assetInfo&gt; with no added behavior.
    /// </summary>
    [Serializable]
    public class AssetList : List<assetInfo>
    {

    }

    /// <summary>
    /// One asset summary. Every field is a string that starts as string.Empty, except
    /// AdditionalParameters, which starts null.
    /// </summary>
    [Serializable]
    public class assetInfo
    {
        private string _assetID = string.Empty;

        private string _auxiliaryID = string.Empty;

        private string _make = string.Empty;

        private string _model = string.Empty;

        private string _serialNumber = string.Empty;

        private string _MACAddress = string.Empty;

        private string _customerNumber = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;

        public string AssetID
        {
            get { return _assetID; }
            set { _assetID = value; }
        }

        public string AuxiliaryID
        {
            get { return _auxiliaryID; }
            set { _auxiliaryID = value; }
        }

        public string Make
        {
            get { return _make; }
            set { _make = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }


        public string MACAddress
        {
            get { return _MACAddress; }
            set { _MACAddress = value; }
        }


        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }


}
