/*
 * Data-contract request carrying a note ID and a note-detail ID, plus optional key-value extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_LinkNoteToTicket2
    {
        [DataMember]
        public int NoteID;
        [DataMember]
        public int NoteDetailID;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
