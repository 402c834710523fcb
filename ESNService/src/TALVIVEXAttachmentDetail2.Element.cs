using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;
using SolmeNo;
using log4net;


namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Attachment content returned with its status. This type has no AdditionalParameters.
    /// </summary>
    [Serializable]
    public class talviVexAttachmentDetail2
    {
        private string _fileName = string.Empty;
        /// <summary>
        /// Holds base64 text, so its length is about four thirds of the file size; a 3000-byte file
        /// gives 4000 characters.
        /// </summary>
        private string _attachmentDocument = string.Empty;
        private string _mimeHeader = string.Empty;
        /// <summary>
        /// Status starts as an empty string, which is neither 0 nor 1, so an unset result cannot be
        /// read as success.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public  string  FileName          
        {
            get { return _fileName; }
            set { _fileName = value; }
        }   
        /// <summary>
        /// A base64 encoded string containing the attachment document.
        /// </summary>
        public  string  AttachmentDocument
        {
            get { return _attachmentDocument; }
            set { _attachmentDocument = value; }
        }  
        /// <summary>
        /// The attachment's MIME Type.
        /// </summary>
        public  string  MimeHeader        
        {
            get { return _mimeHeader; }
            set { _mimeHeader = value; }
        }
        /// <summary>
        /// Upon completion of this operation, this attribute will contain a value indicating whether the operation was (0) successful or (1) resulted in an error.
        /// </summary>
        public  string  Status            
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// If Status = 1, then this attribute contains an error message description.
        /// </summary>
        public  string  StatusDescription 
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
}
