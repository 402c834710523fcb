/*
 * Holds one result of a call-note update query: the note records returned and a status with its
 * description.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class getServiceCallNoteUpdateList
    {
        /// <summary>
        /// Starts as an empty CallNotesArray, so readers get an empty list rather than null unless
        /// a caller sets null.
        /// </summary>
        private CallNotesArray ticketList = new CallNotesArray();
        private string status = string.Empty;
        private string statusDescription = string.Empty;

        public CallNotesArray TicketList { get { return ticketList; } set { ticketList = value; } }
        public string Status { get { return status; } set { status = value; } }
        public string StatusDescription { get { return statusDescription; } set { statusDescription = value; } }
    }
}
