/*
 * Declares a serializable record of four strings and a list type that collects such records. Two
 * of the public property names differ from the names of their backing fields, so code that reads
 * fields and code that reads properties see different names for the same values. Every field
 * starts empty.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class MetersDue : List<MeterDueCustomerList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class MeterDueCustomerList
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
        /// <summary>
        /// The property _Customer_Number is backed by the field _cusnum. A field-based serializer
        /// writes _cusnum, while anything that reads public properties sees _Customer_Number, so
        /// renaming one affects only the consumers that use it.
        /// </summary>
        string _cusnum = string.Empty;
        public string _Customer_Number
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
        /// <summary>
        /// Like the field above, this one is named differently from its property, _Customer_Name.
        /// </summary>
        string _cusname = string.Empty;
        public string _Customer_Name
        {
            get
            {
                return _cusname;
            }
            set
            {
                _cusname = value;
            }
        }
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
