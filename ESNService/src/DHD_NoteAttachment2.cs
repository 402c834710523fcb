/*
 * Data contract that describes one file tied to a note: file IDs and metadata, the note and note
 * detail IDs, a file header ID, an attachment count, and a location given as network path, path
 * and file strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_NoteAttachment2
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
        /// An int count carried beside the single file's fields. Nothing in this type ties it to
        /// the size of any list.
        /// </summary>
        [DataMember]
        public int NumAttachments;
        [DataMember]
        public string Description;
        [DataMember]
        public string Path;
        [DataMember]
        public string File;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }
}
