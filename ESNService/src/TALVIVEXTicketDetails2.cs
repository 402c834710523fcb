using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: TALVIVEXTicketDetails2
    /// Description: This serializable list class will contain the list of ticket details for web method returning open ticket information.
    /// </summary>
    [Serializable]
    public class TALVIVEXTicketDetails2 : List<talviVexTicketDetails2>
    {
    }
}
