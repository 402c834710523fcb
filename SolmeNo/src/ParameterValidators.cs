/*
 * Checks request parameters one value at a time and reports the outcome as a
 * SyviZo.Models.ValidationResponse. Most methods apply the same two-step rule: a missing value
 * fails only when isRequired is true, and a present value is then checked against a database table
 * and column through Utils.RecordIsValid or a dedicated existence helper. Other methods check
 * format (boolean, date, decimal, integer) or business rules read from site parameters, receipts
 * and on-hold code availability. Each call builds its own response object and shares no state with
 * other calls, so callers can run the checks in any order.
 */
namespace SolmeNo
{
    using System;
    using System.Linq;
    using DG.DB;
    using SyviZo;
    using SolmeNo;
    using DG.DB.Utils;
    using SolmeNo.Resources;

    /// <summary>
    /// Stateless set of validators. Each method takes one raw string value plus flags and returns a
    /// new response that a failed check marks invalid with a description drawn from ResErrors.
    /// </summary>
    public static class ParameterValidators
    {
        /// <summary>
        /// This method validates the contact. If the contact is not provided and not required, a valid response is returned.
        /// </summary>
        /// <param name="contactNumber">The contact's number.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateContact(string contactNumber, string property, bool isRequired)
        {
            // The response is only ever changed toward invalid. If neither branch below fires, it
            // is returned exactly as constructed, so a valid outcome depends on the constructor's
            // own state.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            // The required test comes first, and the else-if means a missing required value never
            // reaches the database lookup. Traced: (null, "Contact", true) gives the required
            // message; (null, "Contact", false) returns the untouched response; any non-empty
            // value is looked up in CMContacts.ContactNumber whatever isRequired is. A
            // whitespace-only value such as " " counts as present here and goes to the lookup.
            if (isRequired && String.IsNullOrEmpty(contactNumber))
            {
                validResponse.IsValid = false;
                // The [[RECORDTYPE]] placeholder in the resource text is replaced by the caller's
                // property label. The appended space keeps this message apart from the next one if
                // several descriptions are joined end to end.
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if(!String.IsNullOrEmpty(contactNumber) && !Utils.RecordIsValid("CMContacts", "ContactNumber", contactNumber))
            {
                validResponse.IsValid = false;
                // Reached only for a non-empty number that RecordIsValid rejects. It uses the same
                // placeholder and trailing-space format as the required message.
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the contract adjustment code.
        /// </summary>
        /// <param name="adjCode">The contract adjustment code.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateContractAdjCode(string adjCode, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // This validator takes no property argument, so the label substituted into every
            // message is always the fixed text "ContractAdjCode".
            string invalidAdjCode = "ContractAdjCode";

            if (isRequired && String.IsNullOrEmpty(adjCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidAdjCode) + " ";
            }
            else if (!String.IsNullOrEmpty(adjCode) && !Utils.RecordIsValid("SCContractAdjustmentCodes", "ContractAdjCode", adjCode))
            {
                // Non-empty codes are checked against the ContractAdjCode column of
                // SCContractAdjustmentCodes.
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidAdjCode) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the contract code.
        /// </summary>
        /// <param name="contractCode">The contract code.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateContractCode(string contractCode, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "ContractCode" fills the placeholder. Lookups go to
            // SCContractCodes.ContractCode.
            string invalidSLACode = "ContractCode";

            if (isRequired && String.IsNullOrEmpty(contractCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }
            else if (!String.IsNullOrEmpty(contractCode) && !Utils.RecordIsValid("SCContractCodes", "ContractCode", contractCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }

            return validResponse;
        }
        
        /// <summary>
        /// This method validates the bill code.
        /// </summary>
        /// <param name="billCode">The bill code.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateBillCode(string billCode, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "BillCode" is used in both messages. Present values are looked up in
            // SCBillCodes.BillCode.
            string invalidSLACode = "BillCode";

            if (isRequired && String.IsNullOrEmpty(billCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }
            else if (!String.IsNullOrEmpty(billCode) && !Utils.RecordIsValid("SCBillCodes", "BillCode", billCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the base distribution code.
        /// </summary>
        /// <param name="baseDistributionCode">The base distribution code.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateBaseDistributionCode(string baseDistributionCode, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "BaseDistributionCode" is used. Present values must exist in
            // SCContractBaseDistCodes.BaseDistributionCode.
            string invalidSLACode = "BaseDistributionCode";

            if (isRequired && String.IsNullOrEmpty(baseDistributionCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }
            else if (!String.IsNullOrEmpty(baseDistributionCode) && !Utils.RecordIsValid("SCContractBaseDistCodes", "BaseDistributionCode", baseDistributionCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the bill group.
        /// </summary>
        /// <param name="billGroup">The bill group.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateBillGroup(string billGroup, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "BillGroup" is used. Present values must exist in
            // SCContractBillGroups.BillGroup.
            string invalidSLACode = "BillGroup";

            if (isRequired && String.IsNullOrEmpty(billGroup))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }
            else if (!String.IsNullOrEmpty(billGroup) && !Utils.RecordIsValid("SCContractBillGroups", "BillGroup", billGroup))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }            

            return validResponse;
        }
        
        /// <summary>
        /// This method validates the billing cycle.
        /// </summary>
        /// <param name="billingCycle">The billing cycle</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateBillingCycle(string billingCycle, string property, bool isRequired)
        {
            // This one uses the caller's property as the label, unlike the fixed-label validators
            // above. Present values are checked against SCBillingCycles.BillingCycle.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
           
            if (isRequired && String.IsNullOrEmpty(billingCycle))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(billingCycle) && !Utils.RecordIsValid("SCBillingCycles", "BillingCycle", billingCycle))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the termination code.
        /// </summary>
        /// <param name="terminationCode">The termination code</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateTerminationCode(string terminationCode, string property, bool isRequired)
        {
            // The caller supplies the label. Present codes must exist in
            // SCTerminationCodes.TerminationCode.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(terminationCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(terminationCode) && !Utils.RecordIsValid("SCTerminationCodes", "TerminationCode", terminationCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the report definition group.
        /// </summary>
        /// <param name="reportGroup">The report definition group</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateReportDefinitionGroup(string reportGroup, string property, bool isRequired)
        {
            // The caller supplies the label. Present groups must exist in the
            // ReportDefinitionGroup column of RPReportDefinitionGroups.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(reportGroup))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(reportGroup) && !Utils.RecordIsValid("RPReportDefinitionGroups", "ReportDefinitionGroup", reportGroup))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the contract status.
        /// </summary>
        /// <param name="contractStatus">The contract status.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateContractStatus(string contractStatus, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "ContractStatus" is used. Present values must exist in
            // SCContractStatuses.ContractStatus.
            string invalidContractStatus = "ContractStatus";

            if (isRequired && String.IsNullOrEmpty(contractStatus))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidContractStatus) + " ";
            }
            else if (!String.IsNullOrEmpty(contractStatus) && !Utils.RecordIsValid("SCContractStatuses", "ContractStatus", contractStatus))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidContractStatus) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the customer.
        /// </summary>
        /// <param name="customerNumber">The customer number.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateCustomer(string customerNumber, string property, bool isRequired)
        {
            // The required and optional handling matches the other validators. Existence, however,
            // is decided by CustomerUtils.CustomerExists rather than the generic table lookup.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(customerNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(customerNumber) && !CustomerUtils.CustomerExists(customerNumber))
            {
                // This message is set when CustomerExists returns false for a non-empty customer
                // number.
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the job.
        /// </summary>
        /// <param name="JobNumber">The job record number.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateJob(string JobNumber, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "Job" is used. Existence of a non-empty job number is decided by
            // CustomerUtils.JobExists.
            string invalidJob = "Job";

            if (isRequired && System.String.IsNullOrEmpty(JobNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidJob) + " ";
            }
            else if (!String.IsNullOrEmpty(JobNumber) && !CustomerUtils.JobExists(JobNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidJob) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the equipment.
        /// </summary>
        /// <param name="equipment">The equipment number.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateEquipment(string equipment, string property, bool isRequired)
        {
            // The caller supplies the label. Present values are matched against
            // SCEquipments.EquipmentNumber.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && System.String.IsNullOrEmpty(equipment))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(equipment) && !Utils.RecordIsValid("SCEquipments", "EquipmentNumber", equipment))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// Applies the required-then-lookup rule to branch numbers. Present values must exist in
        /// GLBranches.BranchNumber, and the caller's property is the message label.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateBranch(string branchNumber, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && System.String.IsNullOrEmpty(branchNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(branchNumber) && !Utils.RecordIsValid("GLBranches", "BranchNumber", branchNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// Applies the same rule to balance sheet groups. Present values are looked up in
        /// GLBalanceSheetGroups.BalanceSheetGroupNumber.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateBalanceSheetGroup(string balanceSheetGroupNumber, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && System.String.IsNullOrEmpty(balanceSheetGroupNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(balanceSheetGroupNumber) && !Utils.RecordIsValid("GLBalanceSheetGroups", "BalanceSheetGroupNumber", balanceSheetGroupNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// Validates a GL account number and optionally narrows the lookup with accountTypeFilter.
        /// The filter is passed straight to the four-argument RecordIsValid overload.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateGLAccounts(string accountNumber, string property, string accountTypeFilter, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && System.String.IsNullOrEmpty(accountNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(accountNumber))
            {
                // The two inner checks test opposite emptiness of accountTypeFilter, so for a
                // given call exactly one lookup runs: the plain lookup when no filter is given,
                // otherwise the filtered lookup.
                if (String.IsNullOrEmpty(accountTypeFilter) && !Utils.RecordIsValid("GLAccounts", "AccountNumber", accountNumber))
                {
                    validResponse.IsValid = false;
                    validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
                }
                // With a non-empty filter, an account that exists but fails the filter is reported
                // with the same INVALID_RECORD message as a missing account.
                if (!String.IsNullOrEmpty(accountTypeFilter) && !Utils.RecordIsValid("GLAccounts", "AccountNumber", accountNumber, accountTypeFilter))
                {
                    validResponse.IsValid = false;
                    validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
                }
            }

            return validResponse;
        }

        /// <summary>
        /// Applies the required-then-lookup rule to department numbers. Present values must exist
        /// in GLDepts.DeptNumber.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateDept(string deptNumber, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && System.String.IsNullOrEmpty(deptNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(deptNumber) && !Utils.RecordIsValid("GLDepts", "DeptNumber", deptNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the item.
        /// </summary>
        /// <param name="itemNumber">Item number</param>
        /// <param name="property">Property to validate</param>
        /// <param name="isRequired">True if it is required or not, false otherwise</param>
        /// <returns>Returns the valiation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateItem(string itemNumber, string property, bool isRequired)
        {
            // Item numbers are matched against the column named "Item" in ICItems, not a column
            // ending in Number.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(itemNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(itemNumber) && !Utils.RecordIsValid("ICItems", "Item", itemNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// Checks that a receipt exists and, when a vendor number is also given, that the receipt
        /// belongs to that vendor. There is no isRequired flag, so an empty receipt number never
        /// produces a required message.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidatePOReceipt(string receiptNumber, string vendorNumber)
        {
            var validResponse = new SyviZo.Models.ValidationResponse();
            // The label embeds the receipt number itself. A receipt number "R7", for example,
            // becomes "Receipt (R7)" in the INVALID_RECORD text.
            string RecordType = "Receipt (" + receiptNumber + ")";

            // The existence result is computed once and reused by both checks below.
            bool isReceiptValid = Utils.RecordIsValid("POReceipts", "ReceiptNumber", receiptNumber);
            // An empty receipt number skips this block even when the lookup returns false.
            if (!String.IsNullOrEmpty(receiptNumber) && !isReceiptValid)
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", RecordType) + " ";
            }

            // The vendor comparison runs only for a receipt that was found and a non-empty vendor
            // number. Since the block above requires the opposite lookup result, at most one of
            // the two blocks sets the description.
            if (isReceiptValid && !String.IsNullOrEmpty(vendorNumber))
            {   
                int vendorID = Utils.getIDFromNumber("APVendors", "VendorID", "VendorNumber", vendorNumber);
                // Internal VendorID values are compared, not vendor numbers. Both sides are
                // resolved with getIDFromNumber: the vendor through APVendors.VendorNumber and the
                // receipt through POReceipts.ReceiptNumber.
                int receiptVendorID = Utils.getIDFromNumber("POReceipts", "VendorID", "ReceiptNumber", receiptNumber);

                if (receiptVendorID != vendorID)
                {
                    validResponse.IsValid = false;
                    // RECEIPT_VENDOR_MISMATCH is assigned as is, with no placeholder replacement
                    // and no trailing space.
                    validResponse.Description = SolmeNo.Resources.ResErrors.RECEIPT_VENDOR_MISMATCH;
                }
            }

            return validResponse;
        }

        /// <summary>
        /// Flags a receipt that has nothing left to invoice. A receipt number that is not found in
        /// POReceipts leaves the response untouched.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateReceiptIsFullyInvoiced(string receiptNumber)
        {
            var validResponse = new SyviZo.Models.ValidationResponse();
            if (Utils.RecordIsValid("POReceipts", "ReceiptNumber", receiptNumber))
            {
                // Only an unvouchered amount exactly equal to zero fails. Any other amount
                // returned by APUtils.GetReceiptUnvoucheredAmount passes.
                if (APUtils.GetReceiptUnvoucheredAmount(receiptNumber) == 0)
                {
                    validResponse.IsValid = false;
                    // This resource uses a different placeholder, [[ReceiptNumber]], which is
                    // filled with the receipt number rather than a property label.
                    validResponse.Description = SolmeNo.Resources.ResErrors.RECEIPT_FULLY_INVOICED.Replace("[[ReceiptNumber]]", receiptNumber) + " ";
                }
            }

            return validResponse;
        }

        /// <summary>
        /// The required handling is unchanged. A present order number passes only if
        /// SalesUtils.ActiveSalesOrderExists returns true for it.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateSalesOrder(string orderNumber, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(orderNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if(!String.IsNullOrEmpty(orderNumber) && !SalesUtils.ActiveSalesOrderExists(orderNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        public static SyviZo.Models.ValidationResponse ValidateVendor(string vendorNumber, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "Vendor" is used. Present values must exist in
            // APVendors.VendorNumber.
            string invalidVendor = "Vendor";

            if (isRequired && String.IsNullOrEmpty(vendorNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidVendor) + " ";
            }
            else if (!String.IsNullOrEmpty(vendorNumber) &&
                        !Utils.RecordIsValid("APVendors", "VendorNumber", vendorNumber))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidVendor) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the SLA Codes
        /// </summary>
        /// <param name="slaCode">The SLA Code.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateSLACode(string slaCode, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The fixed label "SLACode" is used. Present values must exist in SCSLACodes.SLACode.
            string invalidSLACode = "SLACode";

            if (isRequired && String.IsNullOrEmpty(slaCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }
            else if (!String.IsNullOrEmpty(slaCode) && !Utils.RecordIsValid("SCSLACodes", "SLACode", slaCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", invalidSLACode) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates a boolean parameter.
        /// </summary>
        /// <param name="flag">The flag to be parsed.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateBooleanParameter(string flag, string property, bool isRequired = false)
        {
            // isRequired defaults to false, so a two-argument call accepts null or empty flags.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(flag))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(flag) && flag.ToLower() != "true" && flag.ToLower() != "false")
            {
                // Reached for a non-empty flag that is neither "true" nor "false" after ToLower,
                // so "TRUE" and "False" pass while "yes", "1" and " true" fail. This resource uses
                // the single-bracket placeholder [property] and gets no trailing space.
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_BOOLEAN_FLAG.Replace("[property]", property);
                validResponse.IsValid = false;
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates a datetime parameter.
        /// </summary>
        /// <param name="date">The date to be parsed.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateDateTimeParameter(string date, string property, bool isRequired = false)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // This variable only receives TryParse output. The parsed value is discarded because
            // the method reports validity alone.
            DateTime dateTime;

            if (isRequired && String.IsNullOrEmpty(date))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(date) && !DateTime.TryParse(date, out dateTime))
            {
                // The property label is appended in parentheses rather than substituted. A
                // property "StartDate", for example, gives INVALID_DATE followed by " (StartDate)
                // ".
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_DATE + " (" + property + ") ";
                validResponse.IsValid = false;
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates a decimal parameter.
        /// </summary>
        /// <param name="value">The number to be parsed.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateDecimalParameter(string value, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // Decimal.TryParse without a format provider follows the current culture. Whether
            // "1,000.5" parses therefore depends on that culture's group and decimal separators.
            decimal result;

            if (isRequired && String.IsNullOrEmpty(value))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(value) && !Decimal.TryParse(value, out result))
            {
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_DATE + " (" + property + ") ";
                validResponse.IsValid = false;
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates a int parameter.
        /// </summary>
        /// <param name="value">The number to be parsed.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateIntParameter(string value, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // Parsing is done into a 64-bit long. "3000000000" passes even though it exceeds int's
            // range, while "12.5" fails, as does "9223372036854775808" because it is one above
            // long.MaxValue and overflows.
            long result;

            if (isRequired && String.IsNullOrEmpty(value))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(value) && !Int64.TryParse(value, out result))
            {
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_DATE + " (" + property + ") ";
                validResponse.IsValid = false;
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates a string parameter.
        /// </summary>
        /// <param name="value">The value to be checked.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateStringParameter(string value, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // Unlike most validators here, this uses IsNullOrWhiteSpace, so "   " counts as
            // missing. No content or length check follows, so an optional or non-blank value
            // always passes.
            if (isRequired && String.IsNullOrWhiteSpace(value))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            return validResponse;
        }

        /// <summary>
        /// Applies the required-then-lookup rule to tax codes. Present values must exist in
        /// SHTaxCodes.TaxCode.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateTaxCode(string taxCode, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(taxCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(taxCode) && !Utils.RecordIsValid("SHTaxCodes", "TaxCode", taxCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// Rejects a non-VAT tax code when the site's consumption tax setting calls for VAT. An
        /// empty code always passes.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateIfTaxCodeIsVAT(string taxCode)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // The && chain short-circuits, so the ConsumptionTaxType site parameter is read only
            // for a non-empty code that Utils.IsTaxCodeVAT rejects. The setting's text is then
            // tested as a substring of "2,3", so a setting of 2 or 3 triggers the failure.
            if (!String.IsNullOrEmpty(taxCode) && !Utils.IsTaxCodeVAT(taxCode) && "2,3".Contains(Core.GetRegValueEZ(Core.SITE_PARAMS_SUBKEY, "ConsumptionTaxType").ToString()))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.TAX_CODE_OVERRIDE_MUST_BE_VAT + " ";
            }
            return validResponse;
        }

        /// <summary>
        /// Applies the required-then-lookup rule to tax exempt codes. Present values must exist in
        /// SHTaxExemptCodes.TaxExemptCode.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateTaxExemptCode(string taxExemptCode, string property, bool isRequired)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(taxExemptCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(taxExemptCode) && !Utils.RecordIsValid("SHTaxExemptCodes", "TaxExemptCode", taxExemptCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// Checks a tax exempt code against two site parameters and the taxable flag. It does not
        /// check whether the code exists; ValidateTaxExemptCode covers that.
        /// </summary>
        public static SyviZo.Models.ValidationResponse ValidateTaxExemptCodeUsage(string taxExemptCode, bool taxable)
        {
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();
            // Both settings are read on every call, so a change to the site parameters affects the
            // next validation without any caching here.
            bool enableTaxExemptions = Core.GetRegValueEZBool(Core.SITE_PARAMS_SUBKEY, "EnableTaxExemptions");
            bool requireTaxExemptCodeWhenNotTaxable = Core.GetRegValueEZBool(Core.SITE_PARAMS_SUBKEY, "RequireTaxExemptCodeWhenNotTaxable");            

            // Supplying any exempt code is an error while exemptions are disabled, regardless of
            // taxable.
            if (!String.IsNullOrEmpty(taxExemptCode) && !enableTaxExemptions)
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.TAX_EXEMPTIONS_NOT_ENABLED + " ";
            }

            // The two checks need opposite emptiness of the code, so at most one sets the
            // description. Example: an empty code with both settings on and taxable false fails;
            // the same call with taxable true, or with either setting off, passes.
            if (String.IsNullOrEmpty(taxExemptCode) && 
                enableTaxExemptions && 
                requireTaxExemptCodeWhenNotTaxable && 
                !taxable)
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.TAX_EXEMPT_CODE_REQUIRED + " ";    
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the term.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateTerm(string term, string property, bool isRequired)
        {
            // Applies the required-then-lookup rule to terms. Present values must exist in
            // SHTerms.Term.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(term))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(term) && !Utils.RecordIsValid("SHTerms", "Term", term))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the sales rep.
        /// </summary>
        /// <param name="salesRep">The sales rep.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateSalesRep(string salesRep, string property, bool isRequired)
        {
            // Existence is decided by Utils.SalesRepExists rather than a table lookup named here.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(salesRep))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(salesRep) && !Utils.SalesRepExists(salesRep))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the onHold code.
        /// </summary>
        /// <param name="onHoldCode">The onHold code.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateOnHoldCode(string onHoldCode, string property, bool isRequired, Consts.OnHoldCodeAvailability availability)
        {
            // Checks an on-hold code in two stages: it must exist, and it must be available for
            // the given availability kind.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            // Whitespace-only codes are treated as missing here, matching ValidateStringParameter
            // rather than the IsNullOrEmpty validators.
            if (isRequired && String.IsNullOrWhiteSpace(onHoldCode))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrWhiteSpace(onHoldCode))
            {
                // The existence check runs first, and the availability query is reached only for a
                // code that exists, so each failure reports one cause.
                if(!Utils.RecordIsValid("SHOnHoldCodes", "OnHoldCode", onHoldCode))
                {
                    validResponse.IsValid = false;
                    validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
                }
                else if (Utils.GetOnHoldCode(onHoldCode, (int) availability) == null)
                {                    
                    // The enum value is cast to its integer for GetOnHoldCode. A null result means
                    // the code is not available for that kind.
                    validResponse.IsValid = false;
                    // [[AVAIL_TYPE]] is filled with the enum member's name from ToString, not its
                    // numeric value.
                    validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_ONHOLD_CODE_AVAILABILTY.Replace("[[AVAIL_TYPE]]", availability.ToString()) + " ";
                }
            }

            return validResponse;
        }

        /// <summary>
        /// This method validates the tax flag.
        /// </summary>
        /// <param name="taxFlag">The tax flag.</param>
        /// <returns>Returns a validation response.</returns>
        public static SyviZo.Models.ValidationResponse ValidateTaxFlag(string taxFlag, string property, bool isRequired)
        {
            // Applies the required-then-lookup rule to tax flags. Present values must exist in
            // SHTaxFlags.TaxFlag.
            SyviZo.Models.ValidationResponse validResponse = new SyviZo.Models.ValidationResponse();

            if (isRequired && String.IsNullOrEmpty(taxFlag))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", property) + " ";
            }
            else if (!String.IsNullOrEmpty(taxFlag) && !Utils.RecordIsValid("SHTaxFlags", "TaxFlag", taxFlag))
            {
                validResponse.IsValid = false;
                validResponse.Description = SolmeNo.Resources.ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", property) + " ";
            }

            return validResponse;
        }
    }
}
