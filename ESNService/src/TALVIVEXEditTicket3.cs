/*
 * Named serializable list type whose elements are edit-ticket records.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXEditTicket3 : System.Collections.Generic.List<talviVexEditTicket3> { }
}
