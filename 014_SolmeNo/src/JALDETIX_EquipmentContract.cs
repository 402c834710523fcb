using DG.DB.Utils;

namespace SolmeNo
{
    public class JALDETIX_EquipmentContract
    {
        public string ContractNumber;
        public string ContractType;
        public string BillCode { get; set; }
    }
}
