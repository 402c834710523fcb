/*
 * Serializable data holders for ticket holds: a list type wrapping hold records, each record
 * carrying a hold code and description, set and release times, two exclusion flags and an optional
 * list of extra key/value pairs. Strings start empty and times start at DateTime.MinValue. The
 * properties pass values straight through with no checks.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// TALVIVEXTicketDetails2HoldsArray extends a List of privilixTicketDetails2Holds.
    /// </summary>
    [Serializable]
    public class TALVIVEXTicketDetails2HoldsArray : List<privilixTicketDetails2Holds>
    {
    }

    /// <summary>
    /// It has the same code, description and flag members as talviVexGetOnHoldCodeType, and it also
    /// carries SetTime and ReleaseTime.
    /// </summary>
    [Serializable]
    public class privilixTicketDetails2Holds
    {
        
        #region Private Members
        private string _onHoldCode = string.Empty;
        private string _onHoldDescription = string.Empty;
        private DateTime _setTime = DateTime.MinValue;
        /// <summary>
        /// Stays DateTime.MinValue until assigned, so a hold with no release value reads MinValue
        /// rather than null.
        /// </summary>
        private DateTime _releaseTime = DateTime.MinValue;
        private bool _excludeFromResponseTime;
        private bool _excludeFromResolutionTime;
        /// <summary>
        /// Null until a caller assigns a list; the getter never creates one.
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

        public DateTime SetTime
        {
            get { return _setTime; }
            set { _setTime = value; }
        }

        public DateTime ReleaseTime
        {
            get { return _releaseTime; }
            set { _releaseTime = value; }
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
