/*
 * Declares a serializable unit record of three strings and an active flag, plus a list type for
 * several of them. Every string starts empty and the flag starts false. The properties store
 * whatever they are given, including null.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetUnit : List<getUnit>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getUnit
    {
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
        /// The type is free text with no fixed set of allowed values, so any string is accepted.
        /// </summary>
        string _type = string.Empty;
        public string _Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// False by default, so an unfilled unit reads as inactive.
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
