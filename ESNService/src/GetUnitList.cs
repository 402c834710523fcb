/*
 * Declares a serializable record of a description, a unit and an active flag, plus a list type for
 * a sequence of them. The strings start empty and the flag starts false, and nothing is validated
 * on set.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetUnitList : List<getUnitList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getUnitList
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
        /// Stored exactly as given, so two units that differ only in case remain distinct.
        /// </summary>
        string _unit = string.Empty;
        public string _Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }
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
