/*
 * Names a list of addMaterialsToServiceCall entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class AddMaterialsToServiceCall : List<addMaterialsToServiceCall>
    {   
    }
}
