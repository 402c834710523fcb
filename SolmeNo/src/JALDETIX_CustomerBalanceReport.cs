namespace SolmeNo
{
    public class ESN_CustomerBalanceReport
    {
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Current plus past-due balance from the aging procedure; finance charges are kept
        /// separately in FinanceCharge.
        /// </summary>
        public double AccountBalance { get; set; }
        public double FinanceCharge { get; set; }
    }
}
