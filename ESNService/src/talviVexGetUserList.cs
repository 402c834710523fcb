using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// This class wraps the user list replies as a list.
    /// </summary>
    [Serializable]
    public class GetUserList : List<getUserList>
    {

    }

    /// <summary>
    /// This is the reply for a user list lookup, serialized by its private field names.
    /// </summary>
    [Serializable]
    public class getUserList
    {
        #region Local Variables
        /// <summary>
        /// This field is null until it is assigned. Its field name differs from the UserInfoList
        /// property, and the field name is what travels on the wire.
        /// </summary>
        private USERINFOLIST _userInfoReply;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// This list stays null until it is set.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion


        /// <summary>
        /// Gets or sets the UserInfoList result array
        /// </summary> 
        public USERINFOLIST UserInfoList
        {
            get { return _userInfoReply; }
            set
            {
                _userInfoReply = value;
            }
        }

        /// <summary>
        /// Gets or sets the Status AKA ReturnCode
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription AKA ReturnMessage
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }

    }

    /// <summary>
    /// This class is a collection of user entries. It is serialized as a plain list.
    /// </summary>
    [Serializable]
    public class USERINFOLIST : List<userInfo>
    {

    }

    /// <summary>
    /// This class holds one user entry. Its strings start empty rather than null.
    /// </summary>
    [Serializable]
    public class userInfo
    {
        #region Local Variables
        private string _userName = string.Empty;
        private string _preferredName = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;        
        #endregion

        /// <summary>
        /// Gets or sets the UserName
        /// </summary> 
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the PreferredName
        /// </summary> 
        public string PreferredName
        {
            get { return _preferredName; }
            set
            {
                _preferredName = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }
    }
}
