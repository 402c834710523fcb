/*
 * Packs a status, status text, record count and optional extra key/value pairs for return to a
 * caller; Serializable marks the private fields for runtime serialization.
 */
using System;
using System.Collections.Generic;

namespace QuaroVik.Models
{
    [Serializable()]
    public class StandardResponse
    {

        /// <summary>
        /// Both start empty, not null, until a caller sets them.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned; a list of pairs keeps order and allows repeated keys.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameters;
        private int _recordCount;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set { _additionalparameters = value; }
            get { return _additionalparameters; }
        }
        public int RecordCount
        {
            set { _recordCount = value; }
            get { return _recordCount; }
        }
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
        public string StatusDescription
        {
            set { _statusDescription = value; }
            get { return _statusDescription; }
        }
    }
}
