/*
 * Lists lease codes as a serializable named list of rows, each with a description, a code, an
 * active flag and key/value extras.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetSCLeaseCodesList : List<getSCLeaseCodesList> { }

    [Serializable]
    public class getSCLeaseCodesList
    {
        private string _description = string.Empty;
        public string _Description
        {
            get { return _description;}
            set { _description = value;}
        }
        
        private string _leaseCode = string.Empty;
        public string _LeaseCode
        {
            get { return _leaseCode;}
            set { _leaseCode = value; }
        }

        /// <summary>
        /// Defaults to false, so a row not explicitly marked reads as inactive.
        /// </summary>
        private bool _active;
        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }

        private List<KeyValuePair<string, string>> _additionalParameters;
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// Unlike the other extras lists here, this one is created up front, so callers can add
        /// pairs without a null check; the two strings are already empty from their initializers.
        /// </summary>
        public getSCLeaseCodesList()
        {
            _AdditionalParameters = new List<KeyValuePair<string, string>>();
        }

    }
    
}
