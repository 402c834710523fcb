/*
 * Serializable attachment record carrying a file name, an attachment document string, and a status
 * with its description, plus its List<T> wrapper.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class TALVIVEXAttachmentDetail : List<talviVexAttachmentDetail> { }

    [Serializable()]
    public class talviVexAttachmentDetail
    {
        #region Private Members

        private string _fileName = string.Empty;
        /// <summary>
        /// Has no initializer, unlike the other strings, so AttachmentDocument returns null on a
        /// new instance until it is set; check for null before calling string methods on it.
        /// </summary>
        private string _attachmentDocument;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion Private Members

        #region Public Properties

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string AttachmentDocument
        {
            get { return _attachmentDocument; }
            set { _attachmentDocument = value; }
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
               

        #endregion Public Properties
    }
}
