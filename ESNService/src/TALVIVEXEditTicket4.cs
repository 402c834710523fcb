using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to the list type; it names the collection of talviVexEditTicket4 entries for
    /// serialization.
    /// </summary>
    [Serializable]
   public class TALVIVEXEditTicket4 : List<talviVexEditTicket4>  
    {
    }
}
