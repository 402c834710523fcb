/*
 * Declares two serializable lists with no members of their own: one of talviVexGetEquipment items
 * and one of talviVexGetEquipmentLastCall items.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXGetEquipment : List<talviVexGetEquipment>
    {
        
    }

    [Serializable]
    public class TALVIVEXGetEquipmentLastCall : List<talviVexGetEquipmentLastCall>
    {

    }
}
