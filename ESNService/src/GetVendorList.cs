/*
 * Declares a serializable record of a vendor number and an active flag, plus a list type that
 * holds several of them. The number starts empty and the flag starts false.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetVendorList : List<getVendorList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getVendorList
    {
        /// <summary>
        /// Kept as a string, so leading zeros and letters are preserved as given.
        /// </summary>
        string _vendorNumber = string.Empty;
        public string _VendorNumber
        {
            get
            {
                return _vendorNumber;
            }
            set
            {
                _vendorNumber = value;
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
