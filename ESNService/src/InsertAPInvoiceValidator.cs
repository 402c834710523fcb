/*
 * Checks an AP invoice submitted for insertion, together with each of its charges, and collects a
 * ValidationResponse for every rule instead of stopping at the first failure. The public entry
 * point runs shared ParameterValidators checks and local cross-field rules on the invoice header.
 * It then calls ValidateInvoiceCharge for each charge, which adds the charge's field checks and
 * its GL branch and department requirements. Each local helper starts from a new
 * ValidationResponse and sets IsValid false, with a resource message, only when its rule is
 * broken. No state is kept between calls; every method is static.
 */
using SyviZo.DTOs;
using SyviZo.Models;
using SolmeNo;
using SolmeNo.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.DB.Utils;

namespace PriviLix.GARBERO.ESNService
{
    public class InsertAPInvoiceValidator
    {
        /// <summary>
        /// Returns header responses first, then each charge's responses in charge order, with
        /// passing results mixed in among failures, so callers must inspect IsValid. Taxable is
        /// compared with "true" exactly, so "True" is not treated as taxable in the exempt-code
        /// usage check.
        /// </summary>
        public static List<ValidationResponse> ValidateInsertAPInvoiceParameters(APInvoice invoice)
        {
            // Every entry runs, whatever earlier entries found; for example, the invoice-number
            // existence check receives InvoiceType and VendorNumber even when those fail their own
            // checks. Coverage usage gets null contract data and false here, unlike the
            // charge-level call.
            var validationResponses = new List<ValidationResponse>
            {
                ParameterValidators.ValidateJob(invoice.JobNumber, false),
                ParameterValidators.ValidateBranch(invoice.BranchNumber, "Branch", false),
                ParameterValidators.ValidateTerm(invoice.Term, "Term", false),
                ParameterValidators.ValidateTaxCode(invoice.TaxCode, "TaxCode", false),
                ParameterValidators.ValidateIfTaxCodeIsVAT(invoice.TaxCode),
                ParameterValidators.ValidateTaxExemptCode(invoice.TaxExemptCode, "TaxExemptCode", false),
                ParameterValidators.ValidateTaxExemptCodeUsage(invoice.TaxCode, invoice.TaxExemptCode, invoice.Taxable == "true"),
                ParameterValidators.ValidateVendor(invoice.VendorNumber, true),
                ParameterValidators.ValidateOnHoldCode(invoice.OnHoldCode, "OnHoldCode", false, Consts.OnHoldCodeAvailability.APInvoice),
                ParameterValidators.ValidateGLAccount(invoice.AccountPayableAccount, "APAccount", "AccountTypeID = 5 AND AcctProtectionTypeID = 2", false),
                ParameterValidators.ValidateBooleanParameter(invoice.Taxable, "Taxable", false),
                ParameterValidators.ValidateDateTimeParameter(invoice.Date, "Date", true),
                ParameterValidators.ValidateDateTimeParameter(invoice.DueDate, "DueDate", true),
                ParameterValidators.ValidateDateTimeParameter(invoice.TermDiscountDate, "TermDiscountDate", false),
                ParameterValidators.ValidateDateTimeParameter(invoice.CoverageFromDate, "CoverageFromDate", false),
                ParameterValidators.ValidateDateTimeParameter(invoice.CoverageToDate, "CoverageToDate", false),
                ParameterValidators.ValidateDecimalParameter(invoice.TermDiscountRate, "TermDiscountRate", false),
                ParameterValidators.ValidateStringParameter(invoice.InvoiceNumber, "InvoiceNumber", true),
                ParameterValidators.ValidateInvoiceAlreadyExistsForVendor(invoice.InvoiceNumber, invoice.InvoiceType, invoice.VendorNumber),
                ParameterValidators.ValidatePurchaser(invoice.Purchaser, "Purchaser", false),
                ParameterValidators.ValidateCoverageDateUsage(null, null, null, invoice.CoverageFromDate, invoice.CoverageToDate, false),
                ParameterValidators.ValidateCoverageDateRange(invoice.CoverageFromDate, invoice.CoverageToDate),
                ValidateInvoiceType(invoice.InvoiceType),
                ValidateTaxOverrideUsage(invoice),
                ValidateTermOverrideUsage(invoice),
                ValidateDueDateUsage(invoice)
            };

            // An empty Charges list adds nothing, so a header-only invoice is judged by the header
            // rules alone.
            foreach(APInvoiceCharge invoiceCharge in invoice.Charges)
            {
                validationResponses.AddRange(ValidateInvoiceCharge(invoiceCharge));
            }
            
            return validationResponses;
        }

        private static List<ValidationResponse> ValidateInvoiceCharge(APInvoiceCharge invoiceCharge)
        {
            // Contract dates are fetched before the list is built because
            // ValidateCoverageDateUsage checks the charge's coverage period against them. Both
            // lookups run whatever ContractNumber holds.
            DateTime contractStartDate = ContractUtils.GetContractStartDate(invoiceCharge.ContractNumber);
            DateTime contractEndDate = ContractUtils.GetContractExpDate(invoiceCharge.ContractNumber);

            var invoiceChargeValidationResponses = new List<ValidationResponse>
            {
                ParameterValidators.ValidateGLAccount(invoiceCharge.GLAccount, "GLAccount (Current Liabilities, Noncurrent Liabilities, or Expense)", "AccountTypeID IN (6, 7, 11)", false),
                ParameterValidators.ValidateDept(invoiceCharge.Dept, "Dept", false),
                ParameterValidators.ValidateBranch(invoiceCharge.Branch, "Branch", false),
                ParameterValidators.ValidateBooleanParameter(invoiceCharge.ExcludeFromTermsDiscount, "ExcludeFromTermsDiscount", false),
                ParameterValidators.ValidateBooleanParameter(invoiceCharge.Taxable, "Taxable", false),
                ParameterValidators.ValidateBooleanParameter(invoiceCharge.DistributeToMultipleEquipmentOnContract, "DistributeToMultipleEquipmentOnContract", false),
                ParameterValidators.ValidateTaxFlag(invoiceCharge.TaxFlag, "TaxFlag", false),
                ParameterValidators.ValidateTaxCode(invoiceCharge.TaxCode, "TaxCode", false),
                ParameterValidators.ValidateIfTaxCodeIsVAT(invoiceCharge.TaxCode),
                ParameterValidators.ValidateTaxExemptCode(invoiceCharge.TaxExemptCode, "TaxExemptCode", false),
                ParameterValidators.ValidateTaxExemptCodeUsage(invoiceCharge.TaxCode, invoiceCharge.TaxExemptCode, invoiceCharge.Taxable == "true"),
                ParameterValidators.ValidateDecimalParameter(invoiceCharge.Amount, "Amount", true),
                ParameterValidators.ValidateFixedAsset(invoiceCharge.FixedAsset, "Fixed Asset", false),
                ParameterValidators.ValidateGLDistributionCode(invoiceCharge.DistributionCode, "GL Distribution Code", false),
                ParameterValidators.ValidateCustomer(invoiceCharge.CustomerNumber, "Customer", false),
                ParameterValidators.ValidateEquipment(invoiceCharge.EquipmentNumber, "Equipment", false),
                ParameterValidators.ValidateJob(invoiceCharge.JobNumber, false),
                ParameterValidators.ValidateContract(invoiceCharge.ContractNumber, false),
                ParameterValidators.ValidateServiceableItem(invoiceCharge.ServiceableItem, "ServiceableItem", false),
                ParameterValidators.ValidateARInvoice(invoiceCharge.CustomerInvoice, "CustomerInvoice", false),
                ParameterValidators.ValidateContractCustomer(invoiceCharge.ContractNumber, invoiceCharge.CustomerNumber),
                ParameterValidators.ValidateEquipmentCustomer(invoiceCharge.EquipmentNumber, invoiceCharge.CustomerNumber),
                ParameterValidators.ValidateARInvoiceCustomer(invoiceCharge.CustomerInvoice, invoiceCharge.CustomerNumber),
                ParameterValidators.ValidateJobCustomer(invoiceCharge.JobNumber, invoiceCharge.CustomerNumber),
                ParameterValidators.ValidateSubLease(invoiceCharge.LeaseNumber, invoiceCharge.SubLeaseNumber, false),
                ParameterValidators.ValidateStringParameter(invoiceCharge.Description, "Description", true),
                ParameterValidators.ValidateCoverageDateUsage(invoiceCharge.ContractNumber, contractStartDate, contractEndDate, invoiceCharge.CoverageFromDate, invoiceCharge.CoverageToDate, true),
                ParameterValidators.ValidateCoverageDateRange(invoiceCharge.CoverageFromDate, invoiceCharge.CoverageToDate),
                ValidateDistToMultipleEquipUsage(invoiceCharge),
                ValidateApplyToUsage(invoiceCharge),
                ValidateEquipmentServiceableItemUsage(invoiceCharge)
            };
            // Added after the list because this check yields zero, one or two responses rather
            // than exactly one.
            invoiceChargeValidationResponses.AddRange(ValidateGLAccountUsage(invoiceCharge.GLAccount, invoiceCharge.Branch, invoiceCharge.Dept));

            return invoiceChargeValidationResponses;
        }

        /// <summary>
        /// Enforces the branch and department settings only for charges posted to a GL account. For
        /// example, GL account set, branch empty, UseBranches true and dept filled gives one
        /// BranchNumber failure. Missing branch and missing dept with both settings on gives two.
        /// An empty GL account always returns an empty list.
        /// </summary>
        private static List<ValidationResponse> ValidateGLAccountUsage(string glAccount, string branchNumber, string deptNumber)
        {
            var validationResponse = new List<ValidationResponse>();

            if (!string.IsNullOrEmpty(glAccount))
            {
                // Settings are read only inside this branch, so charges applied to a distribution
                // code, asset or lease never need a branch or department from here.
                bool useBranches = Core.GetRegValueEZBool(Core.REG_SUBKEY_ENUM.General, "UseBranches");
                bool requireDepartments = Core.GetRegValueEZBool(Core.REG_SUBKEY_ENUM.General, "RequireDepartments");

                // The single & on two bools gives the same result as &&; both operands are
                // evaluated, and neither has side effects.
                if (string.IsNullOrEmpty(branchNumber) & useBranches)
                {
                    validationResponse.Add(new ValidationResponse { IsValid = false, Description = ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", "BranchNumber") + " " });
                }

                if (string.IsNullOrEmpty(deptNumber) & requireDepartments)
                {
                    validationResponse.Add(new ValidationResponse { IsValid = false, Description = ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", "DeptNumber") + " " });
                }
            }

            return validationResponse;
        }

        /// <summary>
        /// Requires exactly one apply-to target per charge and returns a single response carrying
        /// at most one of the two messages.
        /// </summary>
        private static ValidationResponse ValidateApplyToUsage(APInvoiceCharge invoiceCharge)
        {
            var validationResponse = new ValidationResponse();

            if (string.IsNullOrEmpty(invoiceCharge.GLAccount)
                && string.IsNullOrEmpty(invoiceCharge.DistributionCode)
                && string.IsNullOrEmpty(invoiceCharge.FixedAsset)
                && string.IsNullOrEmpty(invoiceCharge.LeaseNumber)
                && string.IsNullOrEmpty(invoiceCharge.SubLeaseNumber)
                )
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.AT_LEAST_ONE_APPLY_TO_REQUIRED + " ";
            }

            // LeaseNumber is left out of the count, so a lease given with its sublease counts
            // once. Example: GLAccount and FixedAsset set gives 1 + 0 + 1 + 0 = 2, which fails
            // below.
            int appliedToCount = (!string.IsNullOrEmpty(invoiceCharge.GLAccount) ? 1 : 0)
                + (!string.IsNullOrEmpty(invoiceCharge.DistributionCode) ? 1 : 0)
                + (!string.IsNullOrEmpty(invoiceCharge.FixedAsset) ? 1 : 0)
                + (!string.IsNullOrEmpty(invoiceCharge.SubLeaseNumber) ? 1 : 0);

            // The two failures cannot both occur: the first needs every field empty, and that
            // makes this count zero.
            if (appliedToCount > 1)
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.ONLY_ONE_APPLY_TO_ALLOWED + " ";
            }

            return validationResponse;
        }

        private static ValidationResponse ValidateInvoiceType(string invoiceType)
        {
            var validationResponse = new ValidationResponse();
            string recordType = "InvoiceType";
            string acceptableValues = "I, CM";

            // The comparison is exact and case-sensitive, so "i", " I", an empty string and null
            // all fail. The listed values replace the placeholder in the message.
            if (invoiceType != "I" && invoiceType != "CM")
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.INVALID_RECORD_MUST_BE.Replace("[[RECORDTYPE]]", recordType).Replace("[[ACCEPTABLEVALUES]]", acceptableValues) + " ";
            }

            return validationResponse;
        }

        private static ValidationResponse ValidateTaxOverrideUsage(APInvoice invoice)
        {
            // When every invoice-level tax field and every charge TaxFlag, TaxCode and
            // TaxExemptCode is empty, hasTax depends on whether any charge sets Taxable; otherwise
            // it is true. Presence counts, not value: a lone charge Taxable of "false" still gives
            // true. Only fully untaxed input gives false.
            bool hasTax = (
                string.IsNullOrEmpty(invoice.Taxable)
                && string.IsNullOrEmpty(invoice.TaxCode)
                && string.IsNullOrEmpty(invoice.TaxExemptCode)
                && !invoice.Charges.Any(x => !string.IsNullOrEmpty(x.TaxFlag))
                && !invoice.Charges.Any(x => !string.IsNullOrEmpty(x.TaxCode))
                && !invoice.Charges.Any(x => !string.IsNullOrEmpty(x.TaxExemptCode)))
                ? invoice.Charges.Any(x => !string.IsNullOrEmpty(x.Taxable)) 
                : true;

            return ParameterValidators.ValidateTaxOverrideUsage(hasTax);
        }

        private static ValidationResponse ValidateTermOverrideUsage(APInvoice invoice)
        {
            var validationResponse = new ValidationResponse();

            // Whitespace-only values count as empty here. A named Term combined with either manual
            // discount field fails; without a Term, the discount fields may be given freely.
            if(!string.IsNullOrWhiteSpace(invoice.Term))
            {
                if(!string.IsNullOrWhiteSpace(invoice.TermDiscountDate) || !string.IsNullOrWhiteSpace(invoice.TermDiscountRate))
                {
                    validationResponse.IsValid = false;
                    validationResponse.Description = ResErrors.INVALID_TERM_OVERRIDE_USAGE + " ";
                }
            }

            return validationResponse;
        }

        private static ValidationResponse ValidateDistToMultipleEquipUsage(APInvoiceCharge invoiceCharge)
        {
            var validationResponse = new ValidationResponse();

            // ToLower makes the flag check case-insensitive, so "TRUE" also needs a contract
            // number.
            if (!string.IsNullOrWhiteSpace(invoiceCharge.DistributeToMultipleEquipmentOnContract) && invoiceCharge.DistributeToMultipleEquipmentOnContract.ToLower() == "true" && string.IsNullOrWhiteSpace(invoiceCharge.ContractNumber))
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.DIST_TO_EQUIPMENT_USE_MUST_INCLUDE_CONTRACT_NUMBER + " ";
            }

            // If both rules fail, this assignment replaces the first Description, so only the
            // equipment message is returned.
            if (!string.IsNullOrWhiteSpace(invoiceCharge.DistributeToMultipleEquipmentOnContract) && invoiceCharge.DistributeToMultipleEquipmentOnContract.ToLower() == "true" && (!string.IsNullOrWhiteSpace(invoiceCharge.EquipmentNumber) || !string.IsNullOrWhiteSpace(invoiceCharge.ServiceableItem)))
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.DIST_TO_EQUIPMENT_USE_MUST_NOT_INCLUDE_EQUIPMENT_NUMBER + " ";
            }

            return validationResponse;
        }

        private static ValidationResponse ValidateEquipmentServiceableItemUsage(APInvoiceCharge invoiceCharge)
        {
            var validationResponse = new ValidationResponse();

            // Passes when either field, or neither, is given; only both together fail.
            if (!string.IsNullOrWhiteSpace(invoiceCharge.EquipmentNumber) && !string.IsNullOrWhiteSpace(invoiceCharge.ServiceableItem))
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.EQUIPMENT_NUMBER_AND_SERVICEABLE_ITEM_CANNOT_BOTH_BE_USED + " ";
            }

            return validationResponse;
        }

        private static ValidationResponse ValidateDueDateUsage(APInvoice invoice)
        {
            var validationResponse = new ValidationResponse();
            DateTime dueDate;
            DateTime invoiceDate;

            // Runs only when both strings parse with DateTime.TryParse under the current culture;
            // unparseable dates are left to the ValidateDateTimeParameter entries. Equal dates
            // pass, and a due date one day earlier fails. The comparison includes any time part.
            if(DateTime.TryParse(invoice.DueDate, out dueDate) && DateTime.TryParse(invoice.Date, out invoiceDate) && dueDate < invoiceDate)
            {
                validationResponse.IsValid = false;
                validationResponse.Description = ResErrors.DUE_DATE_LESS_THEN_INVOICE_DATE + " ";
            }

            return validationResponse;
        }
    }
}
