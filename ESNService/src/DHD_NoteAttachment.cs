/*
 * Data-contract record for a file attached to a note. It joins the file's database IDs and
 * metadata to the note and note detail it belongs to, and adds an attachment count and a
 * description.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_NoteAttachment
    {
        [DataMember]
        public int DBFileID;
        [DataMember]
        public int DBFileTypeID;
        [DataMember]
        public string Filename;
        [DataMember]
        public string ContentType;
        [DataMember]
        public string FileSize;
        [DataMember]
        public int DBFileContentID;
        [DataMember]
        public string NetworkFilePath;
        [DataMember]
        public int NoteID;
        [DataMember]
        public int NoteDetailID;
        [DataMember]
        public int DBFileHeaderID;
        /// <summary>
        /// Plain int with no initializer, so a count that is never set reads as 0.
        /// </summary>
        [DataMember]
        public int NumAttachments;
        [DataMember]
        public string Description;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
