/*
 * Holds the outcome of inserting a call note as a status and its description.
 */
using System;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class insertServiceCallNote
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        public string Status { get { return _status; } set { _status = value; } }

        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }
}
