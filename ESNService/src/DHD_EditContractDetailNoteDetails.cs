/*
 * Data-contract request that replaces the text and type of an existing note detail, found by its
 * ID, with optional key-value extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_EditContractDetailNoteDetails
    {
        [DataMember]
        public int NoteDetailID;
        [DataMember]
        public string Note;
        [DataMember]
        public string NoteType;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
