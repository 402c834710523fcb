/*
 * Gathers the contract fields a caller can filter on into one data contract; each member is a
 * public string field marked DataMember, so dates, flags and codes all travel as text, and any
 * member left unset stays null.
 */
using System.Runtime.Serialization;

namespace SyviZo.Filters
{
    [DataContract()]
    public class ContractFilters
    {
        /// <summary>
        /// The contract number and its Major and Minor parts are separate members, each set
        /// independently.
        /// </summary>
        [DataMember()] public string ContractNumber;
        [DataMember()] public string ContractMajor;
        [DataMember()] public string ContractMinor;
        [DataMember()] public string CustomerNumber;
        [DataMember()] public string BillToNumber;
        [DataMember()] public string PONumber;
        [DataMember()] public string ContactNumber;
        [DataMember()] public string ContractAdjCode;
        [DataMember()] public string ContractCode;
        [DataMember()] public string BillCode;
        [DataMember()] public string SLACode;
        [DataMember()] public string BaseDistributionCode;
        [DataMember()] public string BillGroup;
        /// <summary>
        /// Dates are plain strings; no date type or format is enforced here.
        /// </summary>
        [DataMember()] public string StartDate;
        [DataMember()] public string ExpDate;
        [DataMember()] public string TaxCode;
        [DataMember()] public string Taxable;
        /// <summary>
        /// The OvgBillTo members mirror Taxable, TaxCode, TaxExemptCode, Term and
        /// ReportDefinitionGroup, each holding a second value of its own.
        /// </summary>
        [DataMember()] public string OvgBillToTaxable;
        [DataMember()] public string OvgBillToTaxCode;
        [DataMember()] public string OvgBillToUseIndividualTaxCodes;
        [DataMember()] public string TaxExemptCode;
        [DataMember()] public string OvgBillToTaxExemptCode;
        [DataMember()] public string BaseBillingCycle;
        [DataMember()] public string BaseArrears;
        [DataMember()] public string SumIndividualBaseRates;
        [DataMember()] public string OverageBillingCycle;
        [DataMember()] public string GroupInvoices;
        /// <summary>
        /// Flags such as Terminated, Billed and Active are strings too, so the spellings they
        /// accept rest with whoever reads the filter.
        /// </summary>
        [DataMember()] public string Terminated;
        [DataMember()] public string Term;
        [DataMember()] public string OvgBillToTerm;
        [DataMember()] public string SalesRep;
        [DataMember()] public string Job;
        [DataMember()] public string Billed;
        [DataMember()] public string Bill;
        [DataMember()] public string TerminationCode;
        [DataMember()] public string ContractStatus;
        [DataMember()] public string ReportDefinitionGroup;
        [DataMember()] public string OvgBillToReportDefinitionGroup;
        [DataMember()] public string Branch;
        [DataMember()] public string BalanceSheetGroup;
        [DataMember()] public string LeaseBalanceSheetGroup;
        [DataMember()] public string CreateDate;
        [DataMember()] public string LastUpdate;
        [DataMember()] public string Active;
        [DataMember()] public string EquipmentNumber;
    }
}
