using DG.DB;

namespace SolmeNo
{
    public class JALDETIX_AssetCustomer
    {
        public string CustomerNumber;
    }
}
