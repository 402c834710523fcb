/*
 * Named serializable List<T> of usftUpdateServiceCallTech entries, with an explicit parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class USFTUpdateServiceCallTech : System.Collections.Generic.List<usftUpdateServiceCallTech>
    {
        public USFTUpdateServiceCallTech() { }
    }
}
