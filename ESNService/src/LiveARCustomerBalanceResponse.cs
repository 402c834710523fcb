/*
 * Holds one customer balance result: a status pair, customer code, balance and total due, last
 * sale and last payment, due amounts aged into 30, 60, 90, 120 and over-120 day buckets, open
 * credits and available credit. Every value is stored as assigned, and no member derives one value
 * from another.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class LiveARCustomerBalanceResponse
    {
        /// <summary>
        /// Null until assigned, unlike the status and amount fields, which all have defaults.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string,string>> _additionalparameters;
        public List<System.Collections.Generic.KeyValuePair<string,string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }

        private string _status = string.Empty;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        private string _customer_code = string.Empty;
        public string CustomerCode
        {
            get { return _customer_code; }
            set { _customer_code = value; }
        }

        /// <summary>
        /// Balance and TotalDue are independent fields; neither is computed from the aging buckets
        /// below.
        /// </summary>
        private decimal _balance = decimal.Zero;
        public decimal Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        private decimal _total_due = decimal.Zero;
        public decimal TotalDue
        {
            get { return _total_due; }
            set { _total_due = value; }
        }

        /// <summary>
        /// These dates are not nullable, so DateTime.MinValue marks a missing last sale or last
        /// payment.
        /// </summary>
        private DateTime _last_sale_date = DateTime.MinValue;
        public DateTime LastSaleDate
        {
            get { return _last_sale_date; }
            set { _last_sale_date = value; }
        }

        private DateTime _last_payment_date = DateTime.MinValue;
        public DateTime LastPaymentDate
        {
            get { return _last_payment_date; }
            set { _last_payment_date = value; }
        }

        private decimal _last_payment_amount = decimal.Zero;
        public decimal LastPaymentAmount
        {
            get { return _last_payment_amount; }
            set { _last_payment_amount = value; }
        }

        /// <summary>
        /// The aging buckets are held separately and never summed here. With Due30Days at 100 and
        /// Due60Days at 50, TotalDue still holds whatever was assigned, not 150.
        /// </summary>
        private decimal _due_30_days = decimal.Zero;
        public decimal Due30Days
        {
            get { return _due_30_days; }
            set { _due_30_days = value; }
        }

        private decimal _due_60_days = decimal.Zero;
        public decimal Due60Days
        {
            get { return _due_60_days; }
            set { _due_60_days = value; }
        }

        private decimal _due_90_days = decimal.Zero;
        public decimal Due90Days
        {
            get { return _due_90_days; }
            set { _due_90_days = value; }
        }

        private decimal _due_120_days = decimal.Zero;
        public decimal Due120Days
        {
            get { return _due_120_days; }
            set { _due_120_days = value; }
        }

        private decimal _due_over_120_days = decimal.Zero;
        public decimal DueOver120Days
        {
            get { return _due_over_120_days; }
            set { _due_over_120_days = value; }
        }

        /// <summary>
        /// OpenCredits and CreditAvailable default to zero like the other amounts, so a zero value
        /// does not show whether it was supplied.
        /// </summary>
        private decimal _open_credits = decimal.Zero;
        public decimal OpenCredits
        {
            get { return _open_credits; }
            set { _open_credits = value; }
        }

        private decimal _credit_available = decimal.Zero;
        public decimal CreditAvailable
        {
            get { return _credit_available; }
            set { _credit_available = value; }
        }
    }

}
