/*
 * Declares a serializable item record of seven fields, much narrower than getItem, plus a list
 * type to hold several of them. _itemNumber starts empty and _active starts false, but the other
 * five strings start null. Readers must therefore check those strings for null before using them.
 * The properties pass values through unchanged.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetItemListEx : List<getItemListEx>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getItemListEx
    {
        /// <summary>
        /// This is the only string initialised to empty in this class. _description, _oemNumber,
        /// _make, _model and _preMfgNumber all read as null until they are assigned.
        /// </summary>
        private string _itemNumber = string.Empty;
        public string _ItemNumber
        {
            get
            {
                return _itemNumber;
            }
            set {
                _itemNumber = value;
            }
        }
        private bool _active = false;
        public bool _Active
        {
            get {
                return _active;
            }
            set {
                _active = value;
            }
        }
        /// <summary>
        /// No initializer, so this reads as null rather than empty until it is set.
        /// </summary>
        private string _description;
        public string _Description
        {
            get {
                return _description;
            }
            set {
                _description = value;
            }
        }
        private string _oemNumber;
        public string _OEMNumber
        {
            get {
                return _oemNumber;
            }
            set {
                _oemNumber = value;
            }
        }
        private string _make;
        public string _Make
        {
            get {
                return _make;
            }
            set {
                _make = value;
            }
        }
        private string _model;
        public string _Model
        {
            get {
                return _model;
            }
            set {
                _model = value;
            }
        }
        /// <summary>
        /// Like the other uninitialised strings here, this value is null on a fresh record.
        /// </summary>
        private string _preMfgNumber;
        public string _PreMfgNumber
        {
            get {
                return _preMfgNumber;
            }
            set {
                _preMfgNumber = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
