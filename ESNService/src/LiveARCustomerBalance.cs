/*
 * Serializable list type that collects LiveARCustomerBalanceResponse entries, one entry per
 * result.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class LiveARCustomerBalance : List<LiveARCustomerBalanceResponse>{}
}
