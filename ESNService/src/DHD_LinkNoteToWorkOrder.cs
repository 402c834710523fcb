/*
 * Data contract that pairs a note ID with a note detail ID, plus extra key-value pairs. IDs that
 * are never assigned serialize as 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_LinkNoteToWorkOrder
    {
        [DataMember]
        public int NoteID;
        [DataMember]
        public int NoteDetailID;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }
}
