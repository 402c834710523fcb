/*
 * Carries one physical inventory count: the quantity counted for an item in a warehouse bin, who
 * counted it, and a serial number.
 */
namespace SolmeNo {
    public class ESN_PhysicalInventoryCount {

        public int ItemID { get; set; }
        public int WarehouseID { get; set; }
        public int BinID { get; set; }
        public decimal QuantityCounted { get; set; }
        public string InventoriedBy { get; set; }
        public string SerialNumber { get; set; }
    }
}
