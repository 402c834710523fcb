/*
 * Named serializable list type whose elements are add-ticket records.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXAddTicket3 : System.Collections.Generic.List<talviVexAddTicket3> { }
}
