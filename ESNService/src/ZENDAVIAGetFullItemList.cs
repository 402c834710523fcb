/*
 * Result shape for a full item-list request: each entry reports a status, its description, a file
 * name and key-value extras.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region ZENDAVIAGetFullItemList
    [Serializable]
    public class ZENDAVIAGetFullItemList : List<zendaViaGetFullItemList>
    {
    }
    [Serializable]
    public class zendaViaGetFullItemList
    {
        /// <summary>
        /// Here the public properties carry the underscore-prefixed names, so a serializer that
        /// works from properties writes _Status, _StatusDescription, _Filename and
        /// _AdditionalParameter.
        /// </summary>
        private string status = string.Empty;
        private string statusDescription = string.Empty;
        /// <summary>
        /// Starts empty, so an entry with no file reads as empty text rather than null.
        /// </summary>
        private string filename = string.Empty;
        /// <summary>
        /// The only extras list in these types created empty up front, so pairs can be added at
        /// once without a null check.
        /// </summary>
        private List<KeyValuePair<string, string>> additionalParameter = new List<KeyValuePair<string, string>>();

        public string _Status
        {
            get { return status; }
            set { status = value; }
        }
        public string _StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }
        public string _Filename
        {
            get { return filename; }
            set { filename = value; }
        }
        public List<KeyValuePair<string, string>> _AdditionalParameter
        {
            get { return additionalParameter; }
            set { additionalParameter = value; }
        }
    }
    #endregion
}
