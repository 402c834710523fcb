/*
 * Shapes the reply for past service calls: an outer list of results, each holding a status pair
 * and a list of historicalServiceCall records. It holds data only and has no lookup logic.
 */
using System;
using System.Collections.Generic;
using EquipmentLookup;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetServiceHistory : List<getServiceHistory> { }

    /// <summary>
    /// Past service calls for the equipment matching make, model or serial.
    /// </summary>
    [Serializable]
    public class getServiceHistory
    {
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        /// <summary>
        /// Starts as an empty list, so readers can iterate without a null check unless a setter has
        /// stored null.
        /// </summary>
        private List<historicalServiceCall> _serviceHistoryArray = new List<historicalServiceCall>();
        public List<historicalServiceCall> ServiceHistoryArray { get { return _serviceHistoryArray; } set { _serviceHistoryArray = value; } }
    }
}
