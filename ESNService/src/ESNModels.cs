/*
 * Serializable data holders carry location, meter code, item save, item cost and service call
 * results as plain string properties with no logic. Every string backing field starts as an empty
 * string, so a fresh object reads empty text rather than null until a caller assigns null through
 * a setter. The two AdditionalParameters lists start null and exist only once a caller assigns
 * one. Each collection type is an empty subclass of List<T> over its element class, giving a named
 * type for a whole result set.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    #region Location

    /// <summary>
    /// Marked [Serializable] so runtime serializers that require the attribute accept it; every
    /// type reached through its properties must be serializable too, which string and a List of
    /// KeyValuePair&lt;string, string&gt; are.
    /// </summary>
    [Serializable]
    public class Location
    {
        private string _locationnumber = string.Empty;
        public string _LocationNumber
        {
            get { return _locationnumber; }
            set { _locationnumber = value; }
        }

        private string _locationDescription = string.Empty;
        public string _LocationDescription
        {
            get { return _locationDescription; }
            set { _locationDescription = value; }
        }

        private string _binnumber = string.Empty;
        public string _BinNumber
        {
            get { return _binnumber; }
            set { _binnumber = value; }
        }

        private string _binDescription = string.Empty;
        public string _BinDescription
        {
            get { return _binDescription; }
            set { _binDescription = value; }
        }

        /// <summary>
        /// Left null by default, so code that adds pairs must first assign a new list, and code
        /// that reads it must test for null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters = null;
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }

    #endregion

    #region MeterCodes

    /// <summary>
    /// Adds no members to List&lt;T&gt;, so it behaves exactly as a list of metercodelist; both
    /// types carry [Serializable] because serializing the list also serializes each element.
    /// </summary>
    [Serializable]
    public class MeterCodeList : List<metercodelist>
    {
    }

    [Serializable]
    public class metercodelist
    {
        private string _metercode = string.Empty;
        public string _MeterCode
        {
            get { return _metercode; }
            set { _metercode = value; }
        }

        private string _description = string.Empty;
        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _metercodecrossreference = string.Empty;
        public string _MeterCodeCrossReference
        {
            get { return _metercodecrossreference; }
            set { _metercodecrossreference = value; }
        }

    }

    #endregion

    #region SaveItem

    [Serializable]
    public class SaveItem : List<saveItem>
    {
    }

    [Serializable]
    public class saveItem
    {
        private string _itemNumber = string.Empty;
        public string _ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        private string _status = string.Empty;
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

    }

    #endregion

    #region UpdateItemCost

    [Serializable]
    public class UpdateItemCost : List<updateItemCost>
    {
    }

    [Serializable]
    public class updateItemCost
    {
        private string _status = string.Empty;
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }


    }

    #endregion

    #region ZENDAVIAUpdateServiceCall

    [Serializable]
    public class ZENDAVIAUpdateServiceCall : List<CallResponse>
    {
    }

    /// <summary>
    /// Unlike the other element classes, its properties have no leading underscore, so any
    /// serializer that writes property names emits Status and StatusDescription here rather than
    /// _Status and _StatusDescription.
    /// </summary>
    [Serializable]
    public class CallResponse
    {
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

        private List<KeyValuePair<string, string>> _additionalParameters = null;
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }

    #endregion
}
