using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Named list type for serialization. The explicit constructor does the same as the default
    /// one.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetOnHoldCodeTypes : List<talviVexGetOnHoldCodeTypes>
    {
        #region Constructors
        public TALVIVEXGetOnHoldCodeTypes()
        { }
        #endregion
    }

    /// <summary>
    /// Designed for HELPDESK Only
    /// Get list of OnHold Codes
    ///     OnHoldCode
    ///     OnHoldDescription
    ///     ExcludeFromResponseTime
    ///     ExcludeFromResolutionTime
    /// </summary>
    [Serializable]
    public class talviVexGetOnHoldCodeTypes
    {
        #region Private Members
        /// <summary>
        /// This list is created up front, unlike the lists in the other response records, so a
        /// response with no codes carries an empty list rather than null.
        /// </summary>
        private TALVIVEXGetOnHoldCodeTypeArray _onHoldCodeTypes = new TALVIVEXGetOnHoldCodeTypeArray();
        /// <summary>
        /// Status and StatusDescription carry the error state when no codes could be returned.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Starts as null, unlike the code list above.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Property access to the underlying OnHold code type objects... 
        /// </summary>
        public TALVIVEXGetOnHoldCodeTypeArray OnHoldCodeTypes
        {
            get { return _onHoldCodeTypes; }
            set { _onHoldCodeTypes = value; }
        }

        /// <summary>
        /// Property access to retrieve error status in case of exceptions.  (If EsService Retreive Data methods return null)
        /// </summary>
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

        /// <summary>
        /// Purpose : To store additional soft params in a key, value pair list format.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return this._additionalParameters; }
            set { this._additionalParameters = value; }
        }
    }
}
