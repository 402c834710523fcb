/*
 * Holds the outcome of an equipment update: the equipment number with a status and its
 * description, each starting as "".
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class EquipmentUpdateStatusResponse
    {
        private string _equipmentNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        public string EquipmentNumber { get { return _equipmentNumber; } set { _equipmentNumber = value; } }
        /// <summary>
        /// The status properties keep their leading underscore, so name-based mapping sees _Status
        /// and _StatusDescription.
        /// </summary>
        public string _Status { get { return _status; } set { _status = value; } }
        public string _StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }
}
