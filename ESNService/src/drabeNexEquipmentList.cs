using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Named list type for a collection of equipment-list responses.
    /// </summary>
    [Serializable]
    public class DRABENEXEquipmentList : List<drabeNexEquipmentList>
    {
    }

    /// <summary>
    /// Response wrapper for a customer equipment list, with the status of the data call.
    /// </summary>
    [Serializable]
    public class drabeNexEquipmentList
    {
        #region Private Variables
        /// <summary>
        /// Starts as null, so a failed call may carry no equipment list at all instead of an empty
        /// one.
        /// </summary>
        private drabeNexEquipmentArray _equipmentArray;

        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Starts as null, so clients must check for null before use.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        #region Properities
        //Equipment records of the list
        public drabeNexEquipmentArray EquipmentArray
        {
            get { return _equipmentArray; }
            set { _equipmentArray = value; }
        }
        //Holds any success/failure status of the call to the data service
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        //Holds the description of the Status value. Typically used with non successful status values.
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Purpose : To store additional soft params in a key, value pair list format.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return this._additionalParameters; }
            set { this._additionalParameters = value; }
        }
        #endregion
    }
}
