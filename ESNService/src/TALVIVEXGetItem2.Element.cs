/*
 * Carries an item lookup result with no behavior: status, description, make and model, address
 * parts, location remarks, primary note, and objects for the last call and the open calls. Strings
 * start empty and the two call objects start null, so only the strings are safe to read unfilled.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Item lookup result with its last call and open calls.
    /// </summary>
    [Serializable]
    public class talviVexGetItem2
    {
        /// <summary>
        /// Status and StatusDescription start as empty strings, but the setters also accept null.
        /// </summary>
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
        private string _model = string.Empty;
        public string Model { get { return _model; } set { _model = value; } }
        private string _make = string.Empty;
        public string Make { get { return _make; } set { _make = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        private string _country = string.Empty;
        public string Country { get { return _country; } set { _country = value; } }
        private string _locationRemarks = string.Empty;
        public string LocationRemarks { get { return _locationRemarks; } set { _locationRemarks = value; } }
        private string _primaryNote = string.Empty;
        public string PrimaryNote { get { return _primaryNote; } set { _primaryNote = value; } }
        /// <summary>
        /// Null until assigned, like OpenCallList below; readers must test both before use.
        /// </summary>
        private talviVexGetItemLastCall _lastCall;
        public talviVexGetItemLastCall LastCall { get { return _lastCall; } set { _lastCall = value; } }
        /// <summary>
        /// OpenCallList has a different type from the equipment records' OpenCalls, so the two are
        /// not interchangeable.
        /// </summary>
        private TALVIVEXGetItemOpenCalls _openCallList;
        public TALVIVEXGetItemOpenCalls OpenCallList { get { return _openCallList; } set { _openCallList = value; } }
    }
}
