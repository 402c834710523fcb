/*
 * Models an item record: its description, make and model, its last call, a list of open calls, and
 * a status with its description. The last call and each open call carry a call number, date,
 * status, type and description. The last call also has street, city, state and ZIP address fields.
 * The two call types are separate classes with overlapping fields, so a field added to one does
 * not appear on the other.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class talviVexGetItem
    {
        private string _description = string.Empty;
        private string _model = string.Empty;
        private string _make = string.Empty;
        /// <summary>
        /// The last call and the open-call list start null, not empty, so readers must check both
        /// before use.
        /// </summary>
        private talviVexGetItemLastCall _lastCall;
        private TALVIVEXGetItemOpenCalls _openCallList;
        /// <summary>
        /// The strings start empty rather than null on a fresh instance.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Properties across these types only read and write their fields; none copies, trims or
        /// validates.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string Make
        {
            get { return _make; }
            set { _make = value; }
        }

        public talviVexGetItemLastCall LastCall
        {
            get { return _lastCall; }
            set { _lastCall = value; }
        }

        public TALVIVEXGetItemOpenCalls OpenCallList
        {
            get { return _openCallList; }
            set { _openCallList = value; }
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

    [Serializable]
    public class talviVexGetItemLastCall
    {
        private string _callNumber = string.Empty;
        /// <summary>
        /// The date starts at DateTime.MinValue, so an unset date reads as that value rather than
        /// as any real time.
        /// </summary>
        private DateTime _date = DateTime.MinValue;
        private string _status = string.Empty;
        private string _callType = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// The address parts are separate strings that each start empty; nothing here checks their
        /// format.
        /// </summary>
        private string _addressStreet = string.Empty;
        private string _addressCity = string.Empty;
        private string _addressState = string.Empty;
        private string _addressZip = string.Empty;
        /// <summary>
        /// Null until assigned, like every parameter list in this file.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string CallType
        {
            get { return _callType; }
            set { _callType = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string AddressStreet
        {
            get { return _addressStreet; }
            set { _addressStreet = value; }
        }

        public string AddressCity
        {
            get { return _addressCity; }
            set { _addressCity = value; }
        }

        public string AddressState
        {
            get { return _addressState; }
            set { _addressState = value; }
        }

        public string AddressZip
        {
            get { return _addressZip; }
            set { _addressZip = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// A List&lt;T&gt; subclass with a public parameterless constructor, giving the open-call
    /// collection its own named serializable type.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetItemOpenCalls : System.Collections.Generic.List<talviVexGetItemOpenCall>
    {
        public TALVIVEXGetItemOpenCalls() { }
    }

    [Serializable]
    public class talviVexGetItemOpenCall
    {
        private string _callNumber = string.Empty;
        /// <summary>
        /// The date starts at DateTime.MinValue, the same default as the last call's date.
        /// </summary>
        private DateTime _date = DateTime.MinValue;
        private string _status = string.Empty;
        private string _callType = string.Empty;
        private string _description = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string CallType
        {
            get { return _callType; }
            set { _callType = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
