/*
 * Holds a contract's number, type and bill code for equipment.
 */
using DG.DB.Utils;

namespace SolmeNo
{
    public class ESN_EquipmentContract
    {
        public string ContractNumber;
        public string ContractType;
        public string BillCode { get; set; }
    }
}
