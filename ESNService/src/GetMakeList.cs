/*
 * Declares a serializable record of a description, a make value and an active flag, plus a list
 * type for many records. The strings start empty and the flag starts false. Each property is a
 * plain pass-through with no validation.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetMakeList : List<getMakeList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getMakeList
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
        /// Values are stored exactly as given, so makes that differ only in letter case are kept as
        /// different values.
        /// </summary>
        string _make = string.Empty;
        public string _Make
        {
            get
            {
                return _make;
            }
            set
            {
                _make = value;
            }
        }
        /// <summary>
        /// False by default, so an unfilled record reads as inactive.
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
