/*
 * Holds contract lookup results and checks contract search filters. Contracts is a serializable
 * list of ContractsResponse objects, each with a status, a record count, extra key/value pairs and
 * ESN_Contract records. GetContractsParameterValidator turns a ContractFilters object into a list
 * of ValidationResponse items, one per checked filter, by handing each filter value to a matching
 * ParameterValidators routine. The response types are plain storage; validation happens only when
 * ValidateGetContractsParameters is called.
 */
using System;
using System.Collections.Generic;
using SyviZo.Filters;
using SyviZo.Models;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class Contracts : List<ContractsResponse>
    {
        public Contracts()
        {

        }
    }   

    /// <summary>
    /// Same shape as the other lookup responses. RecordCount and Contracts are set separately, and
    /// Contracts starts null.
    /// </summary>
    [Serializable]
    public class ContractsResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }

        private int _recordCount = 0;
        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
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

        private List<SyviZo.Models.ESN_Contract> _contracts;
        public List<SyviZo.Models.ESN_Contract> Contracts
        {
            get { return _contracts; }
            set { _contracts = value; }
        }

        
    }

    public class GetContractsParameterValidator
    {
        private List<ValidationResponse> _validation;

        /// <summary>
        /// Reads every filter straight off filters with no null guard, so a null argument throws
        /// NullReferenceException before any validator runs. It builds a new list on each call and
        /// reads no instance state, so it needs no object of its own.
        /// </summary>
        public static List<ValidationResponse> ValidateGetContractsParameters(ContractFilters filters)
        {
            // Entries follow initializer order, one per call, so the list always has 41 elements
            // whether or not a filter is set, unless a validator throws. Paired fields such as
            // BaseBillingCycle and OverageBillingCycle reuse one validator with distinct label
            // strings. Every call passes false as its last argument. A new filter needs its own
            // line here, and where that line sits decides its place in the list.
            return new List<ValidationResponse>()
            {
                ParameterValidators.ValidateCustomer(filters.CustomerNumber, "Customer", false), 
                ParameterValidators.ValidateCustomer(filters.BillToNumber, "BillTo", false), 
                ParameterValidators.ValidateEquipment(filters.EquipmentNumber, "Equipment", false), 
                ParameterValidators.ValidateContact(filters.ContactNumber, "Contact", false), 
                ParameterValidators.ValidateContractAdjCode(filters.ContractAdjCode, false), 
                ParameterValidators.ValidateContractCode(filters.ContractCode, false), 
                ParameterValidators.ValidateBillCode(filters.BillCode, false), 
                ParameterValidators.ValidateBaseDistributionCode(filters.BaseDistributionCode, false), 
                ParameterValidators.ValidateBillGroup(filters.BillGroup, false), 
                ParameterValidators.ValidateBillingCycle(filters.BaseBillingCycle, "BaseBillingCycle", false), 
                ParameterValidators.ValidateBillingCycle(filters.OverageBillingCycle, "OverageBillingCycle", false), 
                ParameterValidators.ValidateSLACode(filters.SLACode, false), 
                ParameterValidators.ValidateSalesRep(filters.SalesRep, "SalesRep", false), 
                ParameterValidators.ValidateJob(filters.Job, false), 
                ParameterValidators.ValidateTerminationCode(filters.TerminationCode, "TerminationCode", false), 
                ParameterValidators.ValidateReportDefinitionGroup(filters.ReportDefinitionGroup, "ReportDefinitionGroup", false), 
                ParameterValidators.ValidateReportDefinitionGroup(filters.OvgBillToReportDefinitionGroup, "OvgBillToReportDefinitionGroup", false),
                ParameterValidators.ValidateBooleanParameter(filters.Active, "Active", false), 
                ParameterValidators.ValidateBooleanParameter(filters.Taxable, "Taxable", false), 
                ParameterValidators.ValidateBooleanParameter(filters.OvgBillToTaxable, "OvgBillToTaxable", false), 
                ParameterValidators.ValidateBooleanParameter(filters.Bill, "Bill", false), 
                ParameterValidators.ValidateBooleanParameter(filters.Billed, "Billed", false), 
                ParameterValidators.ValidateBooleanParameter(filters.GroupInvoices, "GroupInvoices", false), 
                ParameterValidators.ValidateBooleanParameter(filters.BaseArrears, "BaseArrears", false), 
                ParameterValidators.ValidateBooleanParameter(filters.OvgBillToUseIndividualTaxCodes, "OvgBillToUseIndividualTaxCodes", false), 
                ParameterValidators.ValidateBooleanParameter(filters.SumIndividualBaseRates, "SumIndividualBaseRates", false),
                ParameterValidators.ValidateDateTimeParameter(filters.StartDate, "StartDate", false), 
                ParameterValidators.ValidateDateTimeParameter(filters.ExpDate, "ExpDate", false), 
                ParameterValidators.ValidateDateTimeParameter(filters.CreateDate, "CreateDate", false), 
                ParameterValidators.ValidateDateTimeParameter(filters.LastUpdate, "LastUpdate", false), 
                ParameterValidators.ValidateDateTimeParameter(filters.Terminated, "Terminated", false), 
                ParameterValidators.ValidateTaxCode(filters.TaxCode, "TaxCode", false), 
                ParameterValidators.ValidateTaxCode(filters.OvgBillToTaxCode, "OvgBillToTaxCode", false), 
                ParameterValidators.ValidateBranch(filters.Branch, "Branch", false), 
                ParameterValidators.ValidateBalanceSheetGroup(filters.BalanceSheetGroup, "BalanceSheetGroup", false), 
                ParameterValidators.ValidateBalanceSheetGroup(filters.LeaseBalanceSheetGroup, "LeaseBalanceSheetGroup", false), 
                ParameterValidators.ValidateTaxExemptCode(filters.TaxExemptCode, "TaxExemptCode", false), 
                ParameterValidators.ValidateTaxExemptCode(filters.OvgBillToTaxExemptCode, "OvgBillToTaxExemptCode", false), 
                ParameterValidators.ValidateTerm(filters.Term, "Term", false), 
                ParameterValidators.ValidateTerm(filters.OvgBillToTerm, "OvgBillToTerm", false),
                ParameterValidators.ValidateContractStatus(filters.ContractStatus, false)
            };
        }
    }   
}
