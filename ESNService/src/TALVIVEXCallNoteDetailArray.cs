/*
 * Named serializable List<T> of call note details, with an explicit public parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXCallNoteDetailArray : System.Collections.Generic.List<talviVexCallNoteDetail>
    {
        public TALVIVEXCallNoteDetailArray() { }
    }
}
