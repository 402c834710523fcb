/*
 * Named serializable List<T> of item records, with an explicit parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXGetItem : System.Collections.Generic.List<talviVexGetItem>
    {
        public TALVIVEXGetItem() { }
    }
}
