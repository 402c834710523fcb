/*
 * Holds a status, a status description and extra key-value parameters. The strings start empty and
 * the parameter list starts null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class usftUpdateServiceCallTech
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Readers must check this for null before enumerating, since no list is created here.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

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

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
