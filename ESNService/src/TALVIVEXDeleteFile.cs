using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXDeleteFile
    /// <summary>
    /// Response root for deleting a file. It has the same outcome shape as the move result.
    /// </summary>
    [Serializable]
    public class TALVIVEXDeleteFile : List<talviVexDeleteFile>
    {
    }
    /// <summary>
    /// Outcome of a file delete. There are no identifiers of the deleted file.
    /// </summary>
    [Serializable]
    public class talviVexDeleteFile
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null unless assigned, as in the other outcome types.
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
