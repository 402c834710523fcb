/*
 * Looks up purchase orders in POOrders by order number, either returning the first match as an
 * ESN_PurchaseOrder or only checking whether any exists.
 */
using DG.DB;
using System.Linq;

namespace SolmeNo
{
    public class PurchasingUtils
    {
        public static ESN_PurchaseOrder GetPurchaseOrder(string sPurchaseOrderNumber)
        {
            DG.DB.SQLString sql = new SQLString("SELECT POID, PONumber FROM POOrders ");
            sql.Append("WHERE PONumber = [@PONumber] ");
            sql.addString("@PONumber", sPurchaseOrderNumber);

            DG.DB.Results rs;
            // Only the first matching row is read; when the call returns false, the results are
            // closed and null is returned.
            if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                ESN_PurchaseOrder purchaseOrder = new ESN_PurchaseOrder();
                purchaseOrder.POID = rs.FieldValueID("POID");
                purchaseOrder.PONumber = rs.FieldValueString("PONumber");

                DG.DB.Connection.CloseResults(rs);
                return purchaseOrder;
            }

            DG.DB.Connection.CloseResults(rs);
            return null;
        }

        public static bool PurchaseOrderExists(string orderNumber)
        {
            var sql = new DG.DB.SQLString("SELECT COUNT(*) FROM POOrders WHERE PONumber=[@PurchaseOrderNumber]");
            sql.addString("@PurchaseOrderNumber", orderNumber);
            DG.DB.Results rs;
            DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs);
            // COUNT(*) yields a single row, so column 0 holds how many orders carry the number,
            // and any count above zero means it exists.
            bool exists = (0 < rs.FieldValueInt(0));
            DG.DB.Connection.CloseResults(rs);
            return exists;
        }
    }
    public class ESN_PurchaseOrder
    {
        public int POID { get; set; }
        public string PONumber { get; set; }
    }
}
