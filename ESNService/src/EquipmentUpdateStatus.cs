/*
 * Names a list of EquipmentUpdateStatusResponse entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
   public class EquipmentUpdateStatus : List<EquipmentUpdateStatusResponse>
    {
    }
}
