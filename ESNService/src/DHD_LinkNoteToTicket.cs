/*
 * Data contract of four note fields (detail ID, text, type and a string user ID) plus extra
 * key-value pairs. DataContractSerializer writes each field because it carries [DataMember].
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_LinkNoteToTicket
    {
        [DataMember]
        public int NoteDetailID;
        [DataMember]
        public string Note;
        [DataMember]
        public string NoteType;
        [DataMember]
        public string UserID;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }
}
