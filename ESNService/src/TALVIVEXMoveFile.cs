/*
 * Result shape for a file move: a list of entries, each reporting a status, its description and
 * optional key-value extras.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXMoveFile
    /// <summary>
    /// Adds no members to List&lt;talviVexMoveFile&gt;.
    /// </summary>
    [Serializable]
    public class TALVIVEXMoveFile : List<talviVexMoveFile>
    {
    }
    [Serializable]
    public class talviVexMoveFile
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned; the two strings start empty, so only this member needs a null
        /// check.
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
