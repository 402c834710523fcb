/*
 * Serializable attachment listings. Each talviVexAttachmentList item ties a ticket number to an
 * AttachmentArray of attachmentArray rows, with a status, a status description and extra key/value
 * parameters. The constructor creates the inner array, so a new listing can take rows at once,
 * while AdditionalParameters stays null until assigned. Each attachmentArray row carries file
 * metadata, with dates kept as strings and numeric ids as ints.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class TALVIVEXAttachmentList : List<talviVexAttachmentList> { }
    [Serializable()]
    public class talviVexAttachmentList
    {
        #region Private Members

        /// <summary>
        /// No initializer, so TicketNumber is null on a new instance, whereas the status strings
        /// start empty.
        /// </summary>
        private string _ticketNumber;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion Private Members

        #region Public Properties

        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }
        public AttachmentArray AttachmentArray { get; set; }

        /// <summary>
        /// Creates the empty AttachmentArray so callers can Add rows to AttachmentArray without a
        /// null check; the auto-property setter can still replace it with null.
        /// </summary>
        public talviVexAttachmentList()
        {
            AttachmentArray = new AttachmentArray();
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

        /// <summary>
        /// Null until assigned, so create a list before adding parameters. Being a list of pairs,
        /// it keeps insertion order and allows repeated keys.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
               

        #endregion Public Properties
    }

    [Serializable()]
    public class AttachmentArray : System.Collections.Generic.List<attachmentArray> { }

    [Serializable()]
    public class attachmentArray
    {
        #region Private Members
        /// <summary>
        /// Both dates are stored as strings with no parsing or format check, so ordering or
        /// comparing them requires the caller to parse them first.
        /// </summary>
        private string _lastModificationDate = string.Empty;
        /// <summary>
        /// Number and DBFileLinkID are ints that default to 0 when not set.
        /// </summary>
        private int _number;
        private string _filename = string.Empty;
        private string _description = string.Empty;
        private string _link = string.Empty;
        private int _DBFileLinkID;
        private string _createDate = string.Empty;
        private string _mimeHeader = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion Private Members

        #region Public Properties

        public string LastModificationDate
        {
            get { return _lastModificationDate; }
            set { _lastModificationDate = value; }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }

        public int DBFileLinkID
        {
            get { return _DBFileLinkID; }
            set { _DBFileLinkID = value; }
        }

        public string CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public string MimeHeader
        {
            get { return _mimeHeader; }
            set { _mimeHeader = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion Public Properties
    }
}
