/*
 * Holds one result of a call-status query: the callStatus entries found and a status with its
 * description.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class getServiceCallStatusList
    {
        /// <summary>
        /// Starts as an empty CallStatus list, so iterating it on a new instance yields nothing
        /// rather than failing.
        /// </summary>
        private CallStatus callStatusList = new CallStatus();
        private string status = string.Empty;
        private string statusDescription = string.Empty;

        public CallStatus CallStatusList { get { return callStatusList; } set { callStatusList = value; } }

        public string Status { get { return status; } set { status = value; } }

        public string StatusDescription { get { return statusDescription; } set { statusDescription = value; } }
    }
}
