/*
 * Declares a serializable sales code record and a list type that holds several of them. Its three
 * fields are the same as those of getSalesCodeList in a different order, but the two classes are
 * unrelated types, so one cannot be assigned to the other. The strings start empty and the flag
 * starts false.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetSalesCode : List<getSalesCode>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getSalesCode
    {
        /// <summary>
        /// The code is the first field here and the second in getSalesCodeList. Declaration order
        /// matters only to serializers that depend on field order.
        /// </summary>
        string _salescode = string.Empty;
        public string _SalesCode
        {
            get
            {
                return _salescode;
            }
            set
            {
                _salescode = value;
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
        /// False until set, so an unfilled record reads as inactive.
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
