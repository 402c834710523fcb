using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// This class is a list wrapper for the add-attachment replies.
    /// </summary>
    [Serializable]
    public class TALVIVEXAddNoteAttachment : List<talviVexAddNoteAttachment>
    {

    }

    /// <summary>
    /// This is the reply for adding a note attachment. Its private fields are its wire names.
    /// </summary>
    [Serializable]
    public class talviVexAddNoteAttachment
    {
        #region Local Variables
        /// <summary>
        /// This field has no initializer, so it defaults to 0, the same as an unset ID.
        /// </summary>
        private int _DBFileID;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the DBFileID
        /// </summary>
        public int DBFileID
        {
            get { return _DBFileID; }
            set
            {
                _DBFileID = value;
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

    /// <summary>
    /// This class is a list wrapper for the add-file replies.
    /// </summary>
    [Serializable]
    public class TALVIVEXAddFile : List<talviVexAddFile>
    {

    }

    /// <summary>
    /// This is the reply for adding a file. Unlike the sibling shapes, it has no
    /// AdditionalParameters field. Adding one would also add a member to the wire format.
    /// </summary>
    [Serializable]
    public class talviVexAddFile
    {
        #region Local Variables
        /// <summary>
        /// The header, link and file IDs all default to 0. The service fills them in as it creates
        /// each record.
        /// </summary>
        private int _DBFileHeaderID;
        private int _DBFileLinkID;
        private int _DBFileID;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion

        /// <summary>
        /// Gets or sets the DBFileHeaderID
        /// </summary>
        public int DBFileHeaderID
        {
            get { return _DBFileHeaderID; }
            set
            {
                _DBFileHeaderID = value;
            }
        }

        /// <summary>
        /// Gets or sets the DBFileLinkID
        /// </summary>
        public int DBFileLinkID
        {
            get { return _DBFileLinkID; }
            set
            {
                _DBFileLinkID = value;
            }
        }

        /// <summary>
        /// Gets or sets the DBFileID
        /// </summary>
        public int DBFileID
        {
            get { return _DBFileID; }
            set
            {
                _DBFileID = value;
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
}
