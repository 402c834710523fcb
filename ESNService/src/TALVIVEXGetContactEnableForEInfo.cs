/*
 * Result shape for a yes/no query: each entry holds an enabled flag, a status with its
 * description, and optional key-value extras.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXGetContactEnableForEInfo
    /// <summary>
    /// Adds nothing to List&lt;talviVexGetContactEnableForEInfo&gt; beyond its own type name.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetContactEnableForEInfo : List<talviVexGetContactEnableForEInfo>
    {
    }
    [Serializable]
    public class talviVexGetContactEnableForEInfo
    {
        /// <summary>
        /// Starts false, so an entry whose flag is never set reads as not enabled.
        /// </summary>
        private bool _isEnabled = false;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned; test it before adding pairs.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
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
    #endregion
}
