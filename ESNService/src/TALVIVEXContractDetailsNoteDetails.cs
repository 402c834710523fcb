using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXContractDetailsNoteDetails

    /// <summary>
    /// Response root for the add, edit and delete contract note calls.
    /// </summary>
    [Serializable]
    public class TALVIVEXContractDetailsNoteDetails : List<talviVexContractDetailsNoteDetails>
    {
    }
    /// <summary>
    /// Outcome only. This type has no AdditionalParameters, unlike its sibling results.
    /// </summary>
    [Serializable]
    public class talviVexContractDetailsNoteDetails
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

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
    }

    #endregion
}
