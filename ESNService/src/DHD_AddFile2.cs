/*
 * Data contract of public fields that describes one file to add: its database IDs, type IDs, name,
 * description, upload origin, content type and size, content ID, and location as network path,
 * path and file strings, plus extra key-value pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_AddFile2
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
        /// FileSize is a string, so this type checks no numeric range or unit.
        /// </summary>
        [DataMember]
        public string FileSize;
        [DataMember]
        public int DBFileContentID;
        [DataMember]
        public string NetworkFilePath;
        [DataMember]
        public string Path;
        [DataMember]
        public string File;
        /// <summary>
        /// Null until assigned. The list keeps insertion order and allows repeated keys.
        /// </summary>
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }
}
