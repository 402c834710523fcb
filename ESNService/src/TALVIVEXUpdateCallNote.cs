/*
 * Named serializable list type whose elements are call note update results.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXUpdateCallNote : System.Collections.Generic.List<talviVexUpdateCallNote>
    { }
}
