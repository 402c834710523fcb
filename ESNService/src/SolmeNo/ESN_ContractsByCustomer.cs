/*
 * One flat row of contract data: customer and bill-to addresses, dates, status, and one meter
 * group's allowance, rate and overage cycle. Unlike the ESNService types it has no Serializable
 * attribute and uses auto-properties without initializers. Unset strings are therefore null, dates
 * are DateTime.MinValue, and Allowance and MeterRate are zero.
 */
using System;

namespace SolmeNo
{
    /// <summary>
    /// One row of ESN_GetContractsByCustomer: a contract with one of its meter groups.
    /// </summary>
    public class ESN_ContractsByCustomer
    {
        public string ContractNumber
        {get; set;}

        public string CustomerNumber
        {get; set;}

        public string CustomerAddress
        {get; set;}

        public string CustomerCity
        {get; set;}

        public string CustomerState
        {get; set;}

        public string CustomerZip
        {get; set;}

        public string BillToCustomerNumber
        {get; set;}

        public string BillToAddress
        {get; set;}

        public string BillToCity
        {get; set;}

        public string BillToState
        {get; set;}

        public string BillToZip
        {get; set;}

        public string ContractType
        {get; set;}

        public string ContractTypeDescription
        {get; set;}

        public string BaseBillingCycleID
        {get; set;}

        public string PONumber
        {get; set;}

        public DateTime StartDate
        {get; set;}

        public DateTime ExpirationDate
        {get; set;}

        public bool IsActive
        {get; set;}

        public string ContractStatus
        {get; set;}

        /// <summary>
        /// A contract with several meter groups gives several rows that share a ContractNumber.
        /// Grouping by contract therefore means collapsing rows on that field.
        /// </summary>
        public string ContractMeterGroup
        {get; set;}

        /// <summary>
        /// Both Allowance and MeterRate read 0 when unset, which cannot be told apart from a real
        /// zero allowance or rate.
        /// </summary>
        public int Allowance
        {get; set;}

        public decimal MeterRate
        {get; set;}

        public string OverageBillingCycle
        {get; set;}
    }
}
