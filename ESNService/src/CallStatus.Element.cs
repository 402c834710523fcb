/*
 * Holds the state of one service call: its number, three yes/no flags and a status code with its
 * description.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
   public class callStatus
    {
        private string callNumber = string.Empty;
        private bool isArrived = false; // default false
        private bool hasHold = false; // default false
        private bool hasLabor = false; // default false
        /// <summary>
        /// Both status strings start as "" rather than null, so a new instance reads as an empty
        /// status until they are set.
        /// </summary>
        private string statusCode = string.Empty;
        private string statusCodeDescription = string.Empty;

        public string CallNumber { get { return callNumber; } set { callNumber = value; } }

        public bool IsArrived { get { return isArrived; } set { isArrived = value;  } }

        public bool HasHold { get { return hasHold; } set { hasHold = value; } }

        public bool HasLabor { get { return hasLabor; } set { hasLabor = value; } }

        public string StatusCode { get { return statusCode; } set { statusCode = value; } }

        public string StatusCodeDescription { get { return statusCodeDescription; } set { statusCodeDescription = value; } }
    }
}
