/*
 * Serializable list of talviVexAddContractDetailNoteDetail items, with no members beyond List.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXAddContractDetailNoteDetail : List<talviVexAddContractDetailNoteDetail>
    {

    }
}
