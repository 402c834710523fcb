/*
 * Declares a serializable record of a tracking configuration name, a description and an active
 * flag, with a list type to hold many of them. The strings start empty and the flag starts false,
 * and each property just reads or writes its field with no validation.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetEquipmentTrackingConfigList : List<getEquipmentTrackingConfigList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getEquipmentTrackingConfigList
    {
        /// <summary>
        /// Nothing enforces unique names, so a list may hold two entries with the same
        /// _trackingConfigName.
        /// </summary>
        string _trackingConfigName = string.Empty;
        public string _TrackingConfigName
        {
            get
            {
                return _trackingConfigName;
            }
            set
            {
                _trackingConfigName = value;
            }
        }
        string _description = string.Empty;
        public string _Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// Defaults to false, so an entry counts as inactive unless a caller sets it.
        /// </summary>
        bool _active = false;
        public bool _Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
