/*
 * Serializable list of liveSalesOrderList entries, adding no members of its own.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class LiveSalesOrders : List<liveSalesOrderList>
    {
        public LiveSalesOrders()
        {

        }
    }
}
