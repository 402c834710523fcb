using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: TALVIVEXGetEquipment2
    /// Description: This serialized class will be passed back to the web service containing the equipment details.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetEquipment2 : List<talviVexGetEquipment2>
    {
    }
}
