/*
 * Named serializable list type whose elements are call note detail holders.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXGetCallNoteDetails : System.Collections.Generic.List<talviVexGetCallNoteDetails>
    { }
}
