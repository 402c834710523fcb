/*
 * Holds one result of a ticket update query: the ticket rows returned, a status, and a status
 * description.
 */
using System;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class getServiceTicketUpdateList
    {
        /// <summary>
        /// Starts as an empty GetServiceTicketUpdateListArray and is exposed as TicketList;
        /// replacing it with null makes readers face a null list.
        /// </summary>
        private GetServiceTicketUpdateListArray ticketList = new GetServiceTicketUpdateListArray();
        private string status = string.Empty;
        private string statusDescription = string.Empty;

        public GetServiceTicketUpdateListArray TicketList { get { return ticketList; } set { ticketList = value; } }

        public string Status { get { return status; } set { status = value; } }

        public string StatusDescription { get { return statusDescription; } set { statusDescription = value; } }
    }
}
