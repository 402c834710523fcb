namespace SolmeNo
{
    public class JALDETIX_CustomerBalanceReport
    {
        public string CustomerNumber { get; set; }
        public double AccountBalance { get; set; }
        public double FinanceCharge { get; set; }
    }
}
