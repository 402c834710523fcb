/*
 * Result shape for a resolution-code history query: each entry carries a status, its description,
 * optional extras, and a list of past resolution codes.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXGetResolutionCodeHistory
    [Serializable]
    public class TALVIVEXGetResolutionCodeHistory : List<talviVexGetResolutionCodeHistory>
    {
    }
    [Serializable]
    public class talviVexGetResolutionCodeHistory
    {
        /// <summary>
        /// No initializer, so the history list is null on a new entry and readers must check it
        /// before iterating.
        /// </summary>
        private ResolutionCodeHistoryArray _resolutionCodeHistoryArray;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned, while the two status strings start empty.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public ResolutionCodeHistoryArray ResolutionCodeHistory
        {
            get { return _resolutionCodeHistoryArray; }
            set { _resolutionCodeHistoryArray = value; }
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
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// Collects resolutionCodeHistory items and adds no members of its own.
    /// </summary>
    [Serializable]
    public class ResolutionCodeHistoryArray : List<resolutionCodeHistory>
    {
    }


    #endregion
}
