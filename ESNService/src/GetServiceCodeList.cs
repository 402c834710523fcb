/*
 * Declares a serializable record of a description, a service code and an active flag, plus a list
 * type that holds them. The strings start empty and the flag starts false, and each property
 * passes its value straight through.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetServiceCodeList : List<getServiceCodeList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getServiceCodeList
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
        /// Holds the same code value as getServiceCode._ServiceCode, but in a separate type;
        /// converting between the two means copying field by field.
        /// </summary>
        string _servicecode = string.Empty;
        public string _ServiceCode
        {
            get
            {
                return _servicecode;
            }
            set
            {
                _servicecode = value;
            }
        }
        /// <summary>
        /// Inactive unless set, since bool defaults to false.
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
