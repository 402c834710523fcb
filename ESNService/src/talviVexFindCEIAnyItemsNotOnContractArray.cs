/*
 * A serializable List of talviVexFindCEIAnyItemsNotOnContract with no added members.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXFindCEIAnyItemsNotOnContractArray : List<talviVexFindCEIAnyItemsNotOnContract>
    {
    }
}
