/*
 * Serializable list of customerEquip items; all behavior comes from List<T>.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class CustomerEquip : List<customerEquip> { }
}
