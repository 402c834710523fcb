/*
 * Holds a status, a status description and extra key-value parameters. The two strings start
 * empty, while the parameter list starts null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class updateItemVendorList
    {
        private List<KeyValuePair<string, string>> _additionalParameters;
        private string _Status = string.Empty;
        private string _StatusDescription = string.Empty;


        /// <summary>
        /// Setters store whatever they are given, including null.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

}
