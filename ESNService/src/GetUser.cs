/*
 * Serializable list of getUserInfo items that adds no members beyond List.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetUser : List<getUserInfo>
    {

    }
}
