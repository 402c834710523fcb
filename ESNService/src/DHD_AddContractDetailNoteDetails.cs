/*
 * Data-contract request that adds a note of a given type to the contract detail whose ID it
 * carries, with optional key-value extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_AddContractDetailNoteDetails
    {
        [DataMember]
        public int ContractDetailID;
        [DataMember]
        public string Note;
        [DataMember]
        public string NoteType;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
