/*
 * Named serializable List<T> of updateItemVendorList entries, with an explicit parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class UpdateItemVendor :  System.Collections.Generic.List<updateItemVendorList>
    {
        public UpdateItemVendor() { }

    }
}
