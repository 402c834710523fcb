/*
 * Holds that user's status, login name, active flag, names, email and extra key/value parameters
 * as plain data.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// One ERP user.
    /// </summary>
    [Serializable]
    public class getUserInfo
    {
        /// <summary>
        /// Status fields default to empty strings; the setter keeps whatever is assigned, null
        /// included.
        /// </summary>
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        private string _userName = string.Empty;
        public string UserName { get { return _userName; } set { _userName = value; } }
        /// <summary>
        /// Active defaults to false, so a user built without this field set reads as inactive.
        /// </summary>
        private bool _active;
        public bool Active { get { return _active; } set { _active = value; } }
        private string _firstName = string.Empty;
        public string FirstName { get { return _firstName; } set { _firstName = value; } }
        private string _lastName = string.Empty;
        public string LastName { get { return _lastName; } set { _lastName = value; } }
        private string _preferredName = string.Empty;
        public string PreferredName { get { return _preferredName; } set { _preferredName = value; } }
        private string _emailAddress = string.Empty;
        public string EmailAddress { get { return _emailAddress; } set { _emailAddress = value; } }
        /// <summary>
        /// Null until assigned, unlike the string fields, so iterate only after a null check; pairs
        /// keep their order and may repeat a key.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
}
