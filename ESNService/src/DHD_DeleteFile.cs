/*
 * Data-contract request that deletes a file, found by its header, file and link IDs, with optional
 * key-value extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_DeleteFile
    {
        [DataMember]
        public int DBFileHeaderID;
        [DataMember]
        public int DBFileID;
        [DataMember]
        public int DBFileLinkID;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
