/*
 * Holds one inventory count row with item, warehouse and bin IDs, a serialized flag, on-hand
 * quantity, cost, counted quantity, counter and serial number.
 */
namespace SolmeNo
{
    public class ESN_InsertInventoryCount
    {
        private int ItemID { get; set; }
        private bool IsSerialized { get; set; }
        private double OnHandQty { get; set; }
        private double Cost { get; set; }
        private int WarehouseID { get; set; }
        private int BinID { get; set; }
        private decimal QuantityCounted { get; set; }
        private string InventoriedBy { get; set; }
        private string SerialNumber { get; set; }
    }
}
