/*
 * Declares a serializable record of a description, a sales code and an active flag, plus a list
 * type for a sequence of them. The strings start empty and the flag starts false, and the
 * properties do no validation. It holds the same data as getSalesCode but is a separate type.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetSalesCodeList : List<getSalesCodeList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getSalesCodeList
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
        /// The value is returned exactly as assigned, including null if a caller sets null.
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
        /// <summary>
        /// Defaults to false, so records are inactive unless they are set otherwise.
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
