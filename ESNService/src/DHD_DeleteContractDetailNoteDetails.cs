/*
 * Data-contract request that names the note detail to delete by its ID alone.
 */
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_DeleteContractDetailNoteDetails
    {
        [DataMember]
        public int NoteDetailID;
    }

}
