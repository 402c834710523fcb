/*
 * Holds one failed inventory count: item, warehouse, bin, counted quantity, who counted, the
 * serial numbers involved and an explanation. All properties are private.
 */
namespace SolmeNo
{
    public class ESN_FailedSerialNumber
    {
        private string SerialNumber { get; set; }
    }

    public class ESN_FailedInventoryCount
    {
        private string ItemNumber { get; set; }
        private string Warehouse { get; set; }
        private string Bin { get; set; }
        private decimal QuantityCounted { get; set; }
        private string InventoriedBy { get; set; }
        private ESN_FailedSerialNumber[] SerialNumbers { get; set; }
        private string Explanation { get; set; }
    }
}
