using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: talviVexEditTicket4
    /// Description: Contains return values from the DHDEditTicket4 operation call.
    /// </summary>
    [Serializable]
    public class talviVexEditTicket4
    {
        /// <summary>
        /// Status and StatusDescription start as empty strings rather than null, so a result whose
        /// status is never set still carries an empty value instead of a missing one.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// AddedFiles, AddedNoteFiles and AdditionalParameters have no initializer and stay null
        /// until assigned, so callers must test for null before enumerating them.
        /// </summary>
        private List<talviVexEditTicket3File> _addedFiles;
        private List<talviVexEditTicket3NoteFile> _addedNoteFiles;
        /// <summary>
        /// Each entry is a KeyValuePair rather than a dictionary, so the list keeps its order and
        /// may hold the same key more than once.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #region Properties

        /// <summary>
        /// Property: AddedFiles
        /// Description: Gets/sets a list of added files in the system as a result of a call. This would be reflected in the GARBERO database as the NewFileID and FilenameOverride.
        /// </summary>
        public List<talviVexEditTicket3File> AddedFiles
        {
            get { return _addedFiles; }
            set { _addedFiles = value; }
        }

        /// <summary>
        /// Property: AddedNoteFiles
        /// Description: Gets/sets a list of added files in the system as a result of a call that was added as a NoteFile record. 
        /// </summary>
        public List<talviVexEditTicket3NoteFile> AddedNoteFiles
        {
            get { return _addedNoteFiles; }
            set { _addedNoteFiles = value; }
        }

        /// <summary>
        /// Property: Status
        /// Description: Gets/sets operation status return value.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Property: StatusDescription
        /// Description: Gets/sets operation status description return value.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Property: AdditionalParameters
        /// Description:  Gets/sets parameters that are reserved for special functionality , contact GARBERO for more information.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion 
    }
}
