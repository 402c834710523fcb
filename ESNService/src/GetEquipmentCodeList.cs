/*
 * Declares a serializable record made of a description, an equipment code and an active flag, plus
 * a list type that holds such records in order. Both strings start empty and the flag starts
 * false, so a record that has not been filled reads as inactive with blank text.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetEquipmentCodeList : List<getEquipmentCodeList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getEquipmentCodeList
    {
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
        /// This field is marked private explicitly and _description is not. Both are private either
        /// way, because class members default to private.
        /// </summary>
        private string _equipmentCode = string.Empty;
        public string _EquipmentCode
        {
            get
            {
                return _equipmentCode;
            }
            set
            {
                _equipmentCode = value;
            }
        }
        /// <summary>
        /// The explicit false matches the default for bool, so an unset record and one set to
        /// inactive cannot be told apart.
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
