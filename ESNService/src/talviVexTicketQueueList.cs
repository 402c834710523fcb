/*
 * Serializable queue-group data. Each talviVexTicketQueueList result carries a GroupArray of group
 * name/description rows, a status, a status description and extra key/value parameters. GroupArray
 * and both parameter lists start null, while strings start empty.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class TALVIVEXTicketQueueList : List<talviVexTicketQueueList> { }

    [Serializable()]
    public class talviVexTicketQueueList
    {
        #region Private Members
        /// <summary>
        /// Null until assigned; GroupArray returns this list itself, so rows added through it
        /// change the stored data.
        /// </summary>
        private TALVIVEXTicketQueueListArray _groupArray;
        private List<KeyValuePair<string, string>> _additionalParameters;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion Private Members

        #region Public Properties

        public TALVIVEXTicketQueueListArray GroupArray
        {
            get { return _groupArray; }
            set { _groupArray = value; }
        }

       
        /// <summary>
        /// This result type and its rows expose their parameters as _AdditionalParameters, with a
        /// leading underscore, and not as AdditionalParameters as on the ticket types; code filling
        /// both kinds must use each name as written.
        /// </summary>
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
       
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

        #endregion Public Properties

    }

    [Serializable()]
    public class TALVIVEXTicketQueueListArray : List<talviVexTicketQueueListArray> { }
    [Serializable()]
    public class talviVexTicketQueueListArray
    {
        #region Private Members
        /// <summary>
        /// Group name and description are independent strings that start empty. Nothing checks that
        /// names are unique, so a list can hold the same GroupName twice.
        /// </summary>
        private string _groupName = string.Empty;
        private string _groupDesc = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
       
        #endregion Private Members
        #region Public Properties
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }


        public string GroupDesc
        {
            get { return _groupDesc; }
            set { _groupDesc = value; }
        }


        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion Public Properties

    }
}
