/*
 * Result shape for cancelling a service call: a list of responses, each with a status, its
 * description and optional key-value extras.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region ZENDAVIACancelServiceCall

    /// <summary>
    /// A plain List of CancelCallResponse items with no members of its own.
    /// </summary>
    [Serializable]
    public class ZENDAVIACancelServiceCall : List<CancelCallResponse>
    {
    }
    [Serializable]
    public class CancelCallResponse
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned, unlike the status strings, which start empty.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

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

    #endregion
}
