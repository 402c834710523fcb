/*
 * Defines a serializable record of twenty string values, plus a list type that carries a sequence
 * of them. The record repeats the fifteen fields of customerEquip and adds five more, but it does
 * not derive from that class. A field added to one type is therefore not present in the other, and
 * a value must be copied field by field to move between them. Each property passes straight
 * through to its private field, and every field starts as an empty string. The list class declares
 * no members of its own, so it behaves exactly as a List of the record type, but under its own
 * serializable name.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The collection and element names differ only in the case of the first letter, so references
    /// to either must use exact casing. Because the list adds nothing to List, ordering, duplicates
    /// and empty lists all follow the standard List behaviour.
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class CustomerEquipWithinDates : List<customerEquipWithinDates>
    // ReSharper restore InconsistentNaming
    {
    }

    /// <summary>
    /// Every string here defaults to empty, so a record added to the list without being filled
    /// reads as all empty strings rather than nulls.
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class customerEquipWithinDates
    {
        string _confirmation = string.Empty;
        public string _Confirmation
        {
            get
            {
                return _confirmation;
            }
            set
            {
                _confirmation = value;
            }
        }
        string _cusnum = string.Empty;
        public string _Cusnum
        {
            get
            {
                return _cusnum;
            }
            set
            {
                _cusnum = value;
            }
        }
        string _name = string.Empty;
        public string _Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        string _address1 = string.Empty;
        public string _Address1
        {
            get
            {
                return _address1;
            }
            set
            {
                _address1 = value;
            }
        }
        string _city = string.Empty;
        public string _City
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
            }
        }
        string _state = string.Empty;
        public string _State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        string _zip = string.Empty;
        public string _Zip
        {
            get
            {
                return _zip;
            }
            set
            {
                _zip = value;
            }
        }
        string _phone = string.Empty;
        public string _Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;
            }
        }
        string _keyop = string.Empty;
        public string _Keyop
        {
            get
            {
                return _keyop;
            }
            set
            {
                _keyop = value;
            }
        }
        string _model = string.Empty;
        public string _Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }
        string _serial = string.Empty;
        public string _Serial
        {
            get
            {
                return _serial;
            }
            set
            {
                _serial = value;
            }
        }
        string _equipid = string.Empty;
        public string _Equipid
        {
            get
            {
                return _equipid;
            }
            set
            {
                _equipid = value;
            }
        }
        string _install_date = string.Empty;
        public string _Install_Date
        {
            get
            {
                return _install_date;
            }
            set
            {
                _install_date = value;
            }
        }
        string _site = string.Empty;
        public string _Site
        {
            get
            {
                return _site;
            }
            set
            {
                _site = value;
            }
        }
        /// <summary>
        /// _program_type through _last_svc_date are the five values this record holds beyond
        /// customerEquip. Like the other fields, they are plain text with no parsing.
        /// </summary>
        string _program_type = string.Empty;
        public string _Program_Type
        {
            get
            {
                return _program_type;
            }
            set
            {
                _program_type = value;
            }
        }
        string _manuf = string.Empty;
        public string _Manuf
        {
            get
            {
                return _manuf;
            }
            set
            {
                _manuf = value;
            }
        }
        string _manuf_name = string.Empty;
        public string _Manuf_Name
        {
            get
            {
                return _manuf_name;
            }
            set
            {
                _manuf_name = value;
            }
        }
        /// <summary>
        /// The last service read is stored as a string, so no numeric range or format is enforced;
        /// an empty string is what an unset value looks like.
        /// </summary>
        string _last_svc_read = string.Empty;
        public string _Last_Svc_Read
        {
            get
            {
                return _last_svc_read;
            }
            set
            {
                _last_svc_read = value;
            }
        }
        /// <summary>
        /// The last service date is text, not a DateTime. Comparing two such values as strings
        /// orders them by characters, not by time, unless every value shares one fixed layout.
        /// </summary>
        string _last_svc_date = string.Empty;
        public string _Last_Svc_Date
        {
            get
            {
                return _last_svc_date;
            }
            set
            {
                _last_svc_date = value;
            }
        }
        /// <summary>
        /// _Error starts empty and is never set inside this class; any meaning of a non-empty value
        /// comes from whoever assigns it.
        /// </summary>
        string _error = string.Empty;
        public string _Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
