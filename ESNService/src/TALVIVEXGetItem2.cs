using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: TALVIVEXGetItem2
    /// Description: This serialized class will be passed back to the web service containing the items details.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetItem2 : List<talviVexGetItem2>
    {
    }
}
