using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// This class wraps the note detail replies as a list.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetContractDetailNoteDetails : List<talviVexGetContractDetailNoteDetails>
    {

    }

    /// <summary>
    /// This is the reply for a note detail lookup.
    /// </summary>
    [Serializable]
    public class talviVexGetContractDetailNoteDetails
    {
        #region Local Variables
        /// <summary>
        /// Unlike the contract detail reply, this list has no initializer and is null until
        /// assigned. Callers must check for null before they enumerate it.
        /// </summary>
        private TALVIVEXGetContractDetailNotes _noteDetails;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// This list stays null until it is set.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion


        /// <summary>
        /// Gets or sets the NoteDetails result array
        /// </summary> 
        public TALVIVEXGetContractDetailNotes NoteDetails
        {
            get { return _noteDetails; }
            set
            {
                _noteDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the Status AKA ReturnCode
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription AKA ReturnMessage
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
            }
        }

    }

    [Serializable]
    public class TALVIVEXGetContractDetailNotes : List<talviVexGetContractDetailNote>
    {

    }

    [Serializable]
    public class talviVexGetContractDetailNote
    {
        #region Local Variables
        /// <summary>
        /// The IDs default to 0 when they are not filled, so 0 does not reliably mean a real
        /// record.
        /// </summary>
        private int _noteID = 0;
        private int _noteDetailID = 0;
        private string _note = string.Empty;
        /// <summary>
        /// NoteType is free text. This shape does not restrict its values.
        /// </summary>
        private string _noteType = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the NoteID
        /// </summary> 
        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }

        /// <summary>
        /// Gets or sets the NoteDetailID
        /// </summary> 
        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }

        /// <summary>
        /// Gets or sets the Note
        /// </summary> 
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// Gets or sets the NoteType
        /// </summary> 
        public string NoteType
        {
            get { return _noteType; }
            set { _noteType = value; }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }
    }
}
