/*
 * Holds one note record tied to a service call, with the call, equipment, serial, work order and
 * customer identifiers plus the note text and its metadata.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class callNotesArray
    {
        private string callNumber = string.Empty;
        private string equipmentNumber = string.Empty;
        private string serialNumber = string.Empty;
        private string workOrderNumber = string.Empty;
        private string customerNumber = string.Empty;
        private string note = string.Empty;

        /// <summary>
        /// Unlike the string fields, which start as "", these ints start at 0 and lastUpdate starts
        /// at DateTime.MinValue, so an unset value cannot be told apart from a real zero or minimum
        /// date.
        /// </summary>
        private int noteID;
        private int noteDetailID;
        private string noteType = string.Empty;
        private string noteTypeDesc = string.Empty;
        private string userID = string.Empty;
        private DateTime lastUpdate;

        public string CallNumber { get { return callNumber; } set { callNumber = value; } }
        public string EquipmentNumber { get { return equipmentNumber; } set { equipmentNumber = value; } }
        public string SerialNumber { get { return serialNumber; } set { serialNumber = value; } }
        public string WorkOrderNumber { get { return workOrderNumber; } set { workOrderNumber = value; } }
        public string CustomerNumber { get { return customerNumber; } set { customerNumber = value; } }
        public string Note { get { return note; } set { note = value; } }
        public int NoteID {get { return noteID; }set { noteID = value; }}
        /// <summary>
        /// The property named NoteDetailD reads and writes noteDetailID; any code that maps by name
        /// sees NoteDetailD, not NoteDetailID.
        /// </summary>
        public int NoteDetailD {get { return noteDetailID; }set { noteDetailID = value; }}
        public string NoteType {get { return noteType; }set { noteType = value; }}
        public string NoteTypeDesc {get { return noteTypeDesc; }set { noteTypeDesc = value; }}
        public string UserID {get { return userID; }set { userID = value; }}
        public DateTime LastUpdate {get { return lastUpdate; }set { lastUpdate = value; }}
    }
}
