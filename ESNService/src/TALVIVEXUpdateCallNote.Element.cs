/*
 * Holds only a status and a status description, both starting as empty strings. Unlike most of
 * these types, it has no extra key-value parameter list.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class talviVexUpdateCallNote
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
}
