/*
 * Shapes the reply for service calls updated since a date: an outer list of results, each with a
 * status pair and a TicketList of flat call records. Each record mixes text fields, a Dispatched
 * flag and non-nullable dates, and has no child collections, so it is lighter than the detail
 * reply. The file has no logic, so matching by make, model, serial or update date happens in
 * whatever fills these objects.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// An empty List subclass that gives the reply a named, serializable type.
    /// </summary>
    [Serializable]
    public class GetServiceCallUpdatesByMakeModelSerial : List<getServiceCallUpdatesByMakeModelSerial> { }

    /// <summary>
    /// Service calls updated since a date for the equipment matching make, model or serial.
    /// </summary>
    [Serializable]
    public class getServiceCallUpdatesByMakeModelSerial
    {
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        /// <summary>
        /// Starts empty, so an unfilled result and a result with no updated calls look the same
        /// unless Status tells them apart.
        /// </summary>
        private List<gsc_serviceCall> _ticketList = new List<gsc_serviceCall>();
        public List<gsc_serviceCall> TicketList { get { return _ticketList; } set { _ticketList = value; } }
    }

    /// <summary>
    /// One updated service call.
    /// </summary>
    [Serializable]
    public class gsc_serviceCall
    {
        private string _callNumber = string.Empty;
        public string CallNumber { get { return _callNumber; } set { _callNumber = value; } }
        private string _workOrderNumber = string.Empty;
        public string WorkOrderNumber { get { return _workOrderNumber; } set { _workOrderNumber = value; } }
        private string _callType = string.Empty;
        public string CallType { get { return _callType; } set { _callType = value; } }
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _priority = string.Empty;
        public string Priority { get { return _priority; } set { _priority = value; } }
        private string _cancelCode = string.Empty;
        public string CancelCode { get { return _cancelCode; } set { _cancelCode = value; } }
        private string _cancelDescription = string.Empty;
        public string CancelDescription { get { return _cancelDescription; } set { _cancelDescription = value; } }
        /// <summary>
        /// Dispatched is kept separately from DispatchDate. An undispatched call has false here,
        /// and DispatchDate stays at DateTime.MinValue if it is never set.
        /// </summary>
        private bool _dispatched;
        public bool Dispatched { get { return _dispatched; } set { _dispatched = value; } }
        private DateTime _dispatchDate;
        public DateTime DispatchDate { get { return _dispatchDate; } set { _dispatchDate = value; } }
        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }
        private string _onHoldCode = string.Empty;
        public string OnHoldCode { get { return _onHoldCode; } set { _onHoldCode = value; } }
        /// <summary>
        /// RescheduledCall, CallbackCall and MasterCall hold text, not call objects. Any lookup of
        /// a related call is up to the reader, and nothing here checks that such a call exists.
        /// </summary>
        private string _rescheduledCall = string.Empty;
        public string RescheduledCall { get { return _rescheduledCall; } set { _rescheduledCall = value; } }
        private DateTime _closeDate;
        public DateTime CloseDate { get { return _closeDate; } set { _closeDate = value; } }
        private string _callbackCall = string.Empty;
        public string CallbackCall { get { return _callbackCall; } set { _callbackCall = value; } }
        private string _serialNumber = string.Empty;
        public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }
        private string _masterCall = string.Empty;
        public string MasterCall { get { return _masterCall; } set { _masterCall = value; } }
        private DateTime _callDate;
        public DateTime CallDate { get { return _callDate; } set { _callDate = value; } }
        private DateTime _reqDate;
        public DateTime ReqDate { get { return _reqDate; } set { _reqDate = value; } }
        private DateTime _estStartDate;
        public DateTime EstStartDate { get { return _estStartDate; } set { _estStartDate = value; } }
        private string _technician = string.Empty;
        public string Technician { get { return _technician; } set { _technician = value; } }
        private string _equipmentNumber = string.Empty;
        public string EquipmentNumber { get { return _equipmentNumber; } set { _equipmentNumber = value; } }
        /// <summary>
        /// When unset, LastUpdate reads DateTime.MinValue, which sorts before every real update
        /// time.
        /// </summary>
        private DateTime _lastUpdate;
        public DateTime LastUpdate { get { return _lastUpdate; } set { _lastUpdate = value; } }
    }
}
