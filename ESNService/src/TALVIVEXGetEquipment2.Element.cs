/*
 * Carries one equipment record with no behavior of its own: status, PM and meter settings, item
 * and location details, site contact, note, bill code, extra key/value parameters and two nested
 * call objects. Every string field starts as an empty string and each bool as false. The parameter
 * list and both call objects stay null until a caller assigns them. It holds the same fields as
 * talviVexGetEquipment plus BillCode and AdditionalParameters.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// One piece of equipment with its last call and open calls.
    /// </summary>
    [Serializable]
    public class talviVexGetEquipment2
    {
        /// <summary>
        /// Defaults to an empty string, but the setter stores null unchanged, so code reading
        /// Status must handle both "" and null.
        /// </summary>
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        /// <summary>
        /// The PM due date is kept as text; nothing here parses or checks it, so its format is
        /// whatever the filler writes.
        /// </summary>
        private string _pmDueDate = string.Empty;
        public string PMDueDate { get { return _pmDueDate; } set { _pmDueDate = value; } }
        private string _serialNumber = string.Empty;
        public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }
        /// <summary>
        /// This flag and PMUseDate below default to false, so a record built without them reads as
        /// not metered.
        /// </summary>
        private bool _isMetered;
        public bool IsMetered { get { return _isMetered; } set { _isMetered = value; } }
        private bool _pmUseDate;
        public bool PMUseDate { get { return _pmUseDate; } set { _pmUseDate = value; } }
        /// <summary>
        /// Meter names and the last reading are strings, so comparing or subtracting readings needs
        /// parsing outside this class.
        /// </summary>
        private string _serviceMeter = string.Empty;
        public string ServiceMeter { get { return _serviceMeter; } set { _serviceMeter = value; } }
        private string _lastReading = string.Empty;
        public string LastReading { get { return _lastReading; } set { _lastReading = value; } }
        private string _readingMeter = string.Empty;
        public string ReadingMeter { get { return _readingMeter; } set { _readingMeter = value; } }
        private string _itemDescription = string.Empty;
        public string ItemDescription { get { return _itemDescription; } set { _itemDescription = value; } }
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
        /// <summary>
        /// Office hours are free text; no time type or range check applies.
        /// </summary>
        private string _officeOpen = string.Empty;
        public string OfficeOpen { get { return _officeOpen; } set { _officeOpen = value; } }
        private string _officeClose = string.Empty;
        public string OfficeClose { get { return _officeClose; } set { _officeClose = value; } }
        private string _contact = string.Empty;
        public string Contact { get { return _contact; } set { _contact = value; } }
        private string _contactPhone = string.Empty;
        public string ContactPhone { get { return _contactPhone; } set { _contactPhone = value; } }
        private string _contactFax = string.Empty;
        public string ContactFax { get { return _contactFax; } set { _contactFax = value; } }
        private string _location = string.Empty;
        public string Location { get { return _location; } set { _location = value; } }
        private string _primaryNote = string.Empty;
        public string PrimaryNote { get { return _primaryNote; } set { _primaryNote = value; } }
        private string _billCode = string.Empty;
        public string BillCode { get { return _billCode; } set { _billCode = value; } }
        /// <summary>
        /// Left null rather than empty, so callers must check for null before iterating; a list of
        /// pairs keeps its order and allows repeated keys, which a dictionary would not.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        /// <summary>
        /// LastCall and OpenCalls start null, so a record without call data has neither object.
        /// </summary>
        private TALVIVEXGetEquipmentLastCall _lastCall;
        public TALVIVEXGetEquipmentLastCall LastCall { get { return _lastCall; } set { _lastCall = value; } }
        private TALVIVEXGetEquipmentOpenCallArray _openCalls;
        public TALVIVEXGetEquipmentOpenCallArray OpenCalls { get { return _openCalls; } set { _openCalls = value; } }
    }
}
