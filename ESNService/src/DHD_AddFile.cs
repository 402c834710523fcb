/*
 * Data-contract request that describes one file to add. It carries the database IDs tying header,
 * link, file, type and content together, plus the upload origin, content type and size.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_AddFile
    {
        [DataMember]
        public int DBFileHeaderID;
        [DataMember]
        public int DBFileLinkID;
        [DataMember]
        public int DBFileID;
        [DataMember]
        public int DBFileTypeID;
        [DataMember]
        public int DBFileLinkTypeID;
        [DataMember]
        public string Filename;
        [DataMember]
        public string Description;
        [DataMember]
        public string UploadComputer;
        [DataMember]
        public string UploadPath;
        [DataMember]
        public string ContentType;
        /// <summary>
        /// Size travels as a string, so a receiver has to parse it before comparing or doing
        /// arithmetic.
        /// </summary>
        [DataMember]
        public string FileSize;
        [DataMember]
        public int DBFileContentID;
        [DataMember]
        public string NetworkFilePath;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
