/*
 * Defines serializable data holders for an attachment-list result: a named list of result records,
 * each carrying a link, a status pair, optional key/value extras and a nested named list of
 * per-attachment entries. Nothing here computes anything; callers fill the properties and the
 * whole object graph is serialized together. Every string field except the attachment link starts
 * empty, and the nested attachment list starts as a fresh empty list. A new record can therefore
 * be serialized or iterated without null checks on those members.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The attribute is repeated on each derived list because SerializableAttribute is not
    /// inherited; without it, runtime serialization of this list type would throw even though
    /// List&lt;T&gt; itself is serializable.
    /// </summary>
    [Serializable]
    public class PRIVILIXGetAttachmentListByType : List<priviLixGetAttachmentListByType>
    {

    }

    [Serializable()]
    public class priviLixGetAttachmentListByType
    {
        /// <summary>
        /// Left null on construction, unlike the status strings, so readers must handle a missing
        /// link.
        /// </summary>
        private string _attachmentLink;
        /// <summary>
        /// Created by its field initializer, which runs before the empty constructor body, so each
        /// record owns its own empty list from the start.
        /// </summary>
        private AttachmentArrayByType _attachmentArrayByType = new AttachmentArrayByType();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until a caller assigns a list; the setters keep whatever reference they are given,
        /// null included.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string AttachmentLink
        {
            get { return _attachmentLink; }
            set { _attachmentLink = value; }
        }
        public AttachmentArrayByType AttachmentArrayByType
        {
            get { return _attachmentArrayByType; }
            set { _attachmentArrayByType = value; }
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
        public priviLixGetAttachmentListByType()
        {

        }
    }

    [Serializable()]
    public class AttachmentArrayByType : List<attachmentArrayByType>
    {

    }

    [Serializable()]
    public class attachmentArrayByType
    {
        /// <summary>
        /// Dates are kept as plain strings with no format or parsing applied, so whatever text the
        /// producer sets passes through unchanged.
        /// </summary>
        private string _lastModificationDate = string.Empty;
        /// <summary>
        /// Numeric and flag fields here default to 0 and false, so an unset entry cannot be told
        /// apart from one explicitly set to those values.
        /// </summary>
        private int _number;
        private string _filename = string.Empty;
        private string _description = string.Empty;
        private string _link = string.Empty;
        private int _DBFileLinkID;
        private string _createDate = string.Empty;
        private string _mimeHeader = string.Empty;
        private bool _securityValid;
        private string _securityMessage = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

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
        public bool SecurityValid
        {
            get { return _securityValid; }
            set { _securityValid = value; }
        }
        public string SecurityMessage
        {
            get { return _securityMessage; }
            set { _securityMessage = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Has nothing to do, because every field that needs a starting value gets it from its
        /// initializer.
        /// </summary>
        public attachmentArrayByType()
        {

        }
    }
}
