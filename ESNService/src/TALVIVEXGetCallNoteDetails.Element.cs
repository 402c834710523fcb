/*
 * Holds a list of call note details together with a status, a status description and extra
 * key-value parameters.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class talviVexGetCallNoteDetails
    {
        /// <summary>
        /// Unlike most list fields in these types, this one starts as an empty list, so callers can
        /// add to it or enumerate it at once. A setter can still replace it with null.
        /// </summary>
        private TALVIVEXCallNoteDetailArray _callNoteArray = new TALVIVEXCallNoteDetailArray();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public TALVIVEXCallNoteDetailArray CallNoteArray
        {
            get { return _callNoteArray; }
            set { _callNoteArray = value; }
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
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
