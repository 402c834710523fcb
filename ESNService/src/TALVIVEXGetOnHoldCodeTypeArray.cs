/*
 * Serializable list and record types describing hold codes. Each record holds a code, a
 * description, two exclusion flags and optional extra key/value pairs, with no times attached.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXGetOnHoldCodeTypeArray : List<talviVexGetOnHoldCodeType>
    {

    }

    /// <summary>
    /// Shares its code, description and flag members with privilixTicketDetails2Holds but has no
    /// base class in common with it, so a member added to one is not seen by the other.
    /// </summary>
    [Serializable]
    public class talviVexGetOnHoldCodeType
    {
        #region Private Members

        private string _onHoldCode = string.Empty;
        private string _onHoldDescription = string.Empty;
        /// <summary>
        /// Both exclusion flags default to false.
        /// </summary>
        private bool _excludeFromResponseTime;
        private bool _excludeFromResolutionTime;
        /// <summary>
        /// Null until assigned; because it is a List, duplicate keys are allowed and insertion
        /// order is kept.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        public string OnHoldCode
        {
            get { return _onHoldCode; }
            set { _onHoldCode = value; }
        }

        public string OnHoldDescription
        {
            get { return _onHoldDescription; }
            set { _onHoldDescription = value; }
        }

        public bool ExcludeFromResponseTime
        {
            get { return _excludeFromResponseTime; }
            set { _excludeFromResponseTime = value; }
        }

        public bool ExcludeFromResolutionTime
        {
            get { return _excludeFromResolutionTime; }
            set { _excludeFromResolutionTime = value; }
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
