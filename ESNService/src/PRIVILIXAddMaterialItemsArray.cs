/*
 * Names a list of privilixAddMaterialItemsArray entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class PRIVILIXAddMaterialItemsArray : List<privilixAddMaterialItemsArray>
    {
    }
}
