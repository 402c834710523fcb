/*
 * Declares a serializable service code record of four strings and an active flag, plus a list type
 * for several such records. It carries a service category and a department in addition to the
 * fields of getServiceCodeList, and it is a separate class rather than a subclass. Every string
 * starts empty and the flag starts false.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetServiceCode : List<getServiceCode>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getServiceCode
    {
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
        /// The category and the department are independent strings; setting the code does not fill
        /// or check either of them.
        /// </summary>
        string _servicecategory = string.Empty;
        public string _ServiceCategory
        {
            get
            {
                return _servicecategory;
            }
            set
            {
                _servicecategory = value;
            }
        }
        string _department = string.Empty;
        public string _Department
        {
            get
            {
                return _department;
            }
            set
            {
                _department = value;
            }
        }
        /// <summary>
        /// An unfilled record reads as inactive.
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
