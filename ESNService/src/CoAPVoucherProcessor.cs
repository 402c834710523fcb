/*
 * Turns incoming purchase-order and accounts-payable invoice DTOs into CoAPVoucher objects and
 * posts them. Both public mappers start from a shared header mapper that turns the invoice's
 * vendor, branch, account, tax, term and hold numbers into database IDs, falling back to vendor or
 * system defaults where a field is blank. The PO path loads the receipt lines, stamps receipt-wide
 * overrides onto them, appends expense lines and then spreads any capitalized expense into the
 * lines' Freight. The AP path routes each charge by its first populated target field into one or
 * more AP detail lines. PostCoAPVoucher is a separate final step that fills costs, gathers tax
 * codes, calculates tax and saves.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DG.EA.BL;
using SyviZo.DTOs;
using SyviZo.Models;
using SolmeNo;
using DG.DB;
using DG.DB.Utils;
using log4net;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Create DG.EA.BL.CoAPVoucher objects from SyviZo.DTOs.POInvoice and SyviZo.DTOs.APInvoice objects
    /// </summary>
    class CoAPVoucherProcessor
    {
        /// <summary>
        /// Builds a voucher for a PO invoice. Overrides are applied before expense lines are
        /// appended, so only receipt lines receive them, while the freight split runs last and so
        /// weighs appended expense lines too.
        /// </summary>
        public static CoAPVoucher MapPOInvoiceToCoAPVoucher(POInvoice invoice)
        {
            // The header carries the module string "P/O", which sets the voucher's Module.
            CoAPVoucher apVoucher = MapAPInvoiceHeaderToCoAPVoucher(invoice, "P/O");

            // Each receipt number is resolved to its receipt ID and the voucher loads that
            // receipt's lines into PODetails; receiptType and poNumber are fresh for each receipt
            // and are not read afterwards.
            foreach (var receiptNumber in invoice.ReceiptNumbers)
            {
                string receiptType = string.Empty;
                int poNumber = Basic.IDNull;
                int receiptId = Utils.getIDFromNumber(TableNames.POReceipts, ColumnNames.ReceiptID, ColumnNames.ReceiptNumber, receiptNumber);
                apVoucher.LoadDetailsByReceiptID(receiptId, invoice.InvoiceType, ref receiptType, ref poNumber);
            }

            // Set overrides for the item details, if any exist.
            apVoucher.PODetails = UpdatePODetailOverrides(invoice, apVoucher.PODetails);

            // Add Freight POVoucherDetail objects.
            foreach (POInvoiceExpenseItem expenseItem in invoice.ExpenseItems)
            {
                // Build POVoucher detail object
                CoPOVoucherDetail poVoucherDetail = BuildFreightPOVoucherDetail(apVoucher.BranchID, expenseItem);   
                // Expense lines are added after UpdatePODetailOverrides has run, so they keep the
                // tax and discount settings built from their own expense item.
                apVoucher.PODetails.Add(poVoucherDetail);
            }

            // Capitalized expense arrives as a string; it is split only when non-empty and not
            // exactly "0", and the split covers receipt and expense lines alike.
            if (!string.IsNullOrEmpty(invoice.DistributedCapitalizedExpense) && invoice.DistributedCapitalizedExpense != "0")
                apVoucher.PODetails = SplitExpenseCostOnPOVoucherDetails(apVoucher.PODetails, Convert.ToDouble(invoice.DistributedCapitalizedExpense));

            // The voucher is returned unsaved; PostCoAPVoucher has to be called to calculate tax
            // and persist it.
            return apVoucher;
        }

        /// <summary>
        /// Builds a voucher for a non-PO AP invoice, turning each charge into zero, one or several
        /// AP detail lines depending on which target field the charge fills.
        /// </summary>
        public static CoAPVoucher MapAPInvoiceToCoAPVoucher(APInvoice invoice)
        {
            CoAPVoucher apVoucher = MapAPInvoiceHeaderToCoAPVoucher(invoice, "A/P");

            // A missing PO number becomes an empty string rather than null.
            apVoucher.PONumber = invoice.PONumber ?? string.Empty;
			
			// Job and purchaser are resolved from their numbers at header level, separately from
			// any per-charge job on the detail lines.
			apVoucher.JobID = Utils.getIDFromNumber(TableNames.ICJobs, ColumnNames.JobID, ColumnNames.JobNumber, invoice.JobNumber);
            apVoucher.PurchaserID = Utils.getIDFromNumber(TableNames.SHAgents, ColumnNames.AgentID, ColumnNames.AgentNumber, invoice.Purchaser);

            // Charges are handled in input order, and the detail lines are appended in that same
            // order.
            foreach (APInvoiceCharge invoiceCharge in invoice.Charges)
            {
                ApplyInvoiceTo applyTo;

                // The checks run in a fixed priority: GL account, then distribution code, then
                // fixed asset, then sub-lease. A charge that fills both GLAccount and FixedAsset
                // takes the GL path, and BuildAPVoucherDetail then sets AssetID to Basic.IDNull
                // because the chosen target is not FixedAsset.
                if (!string.IsNullOrEmpty(invoiceCharge.GLAccount))
                    applyTo = ApplyInvoiceTo.GLAccount;
                else if (!string.IsNullOrEmpty(invoiceCharge.DistributionCode))
                    applyTo = ApplyInvoiceTo.DistCode;
                else if (!string.IsNullOrEmpty(invoiceCharge.FixedAsset))
                    applyTo = ApplyInvoiceTo.FixedAsset;
                else if (!string.IsNullOrEmpty(invoiceCharge.SubLeaseNumber))
                    applyTo = ApplyInvoiceTo.SubLease;
                else
                    applyTo = ApplyInvoiceTo.None;

                // Every path except None ends in BuildAPVoucherDetail with the header branch as
                // the fallback branch for lines that name none.
                switch (applyTo)
                {
                    case ApplyInvoiceTo.GLAccount:
                        // Build APVoucher detail object
                        CoAPVoucherDetail apVoucherDetail = BuildAPVoucherDetail(apVoucher.BranchID, applyTo, invoiceCharge);
                        apVoucher.APDetails.Add(apVoucherDetail);
                        break;
                    // A distribution code expands into one derived charge per code detail, each
                    // carrying its own account, department, branch and share of the amount.
                    case ApplyInvoiceTo.DistCode:
                        List<APInvoiceCharge> apDetails = BuildAPVoucherDetailsFromDistCode(invoiceCharge);
                        foreach (APInvoiceCharge apInvoiceCharge in apDetails)
                        {
                            // Build APVoucher detail object
                            CoAPVoucherDetail apDist = BuildAPVoucherDetail(apVoucher.BranchID, applyTo, apInvoiceCharge);
                            apVoucher.APDetails.Add(apDist);
                        }
                        break;
                    // The fixed-asset charge is rebuilt with the asset's GL account and branch
                    // before it becomes a detail line.
                    case ApplyInvoiceTo.FixedAsset:
                        APInvoiceCharge fixedAssetCharge = BuildAPVoucherDetailsFromFixedAssete(invoiceCharge);
                        // Build APVoucher detail object
                        CoAPVoucherDetail apFixedAsset = BuildAPVoucherDetail(apVoucher.BranchID, applyTo, fixedAssetCharge);
                        apVoucher.APDetails.Add(apFixedAsset);
                        break;
                    // The sub-lease charge is rebuilt with the contract detail's account and
                    // branch before it becomes a detail line.
                    case ApplyInvoiceTo.SubLease:
                        APInvoiceCharge subLeaseCharge = BuildAPVoucherDetailsFromSubLease(invoiceCharge);
                        // Build APVoucher detail object
                        CoAPVoucherDetail apSubLease = BuildAPVoucherDetail(apVoucher.BranchID, applyTo, subLeaseCharge);
                        apVoucher.APDetails.Add(apSubLease);
                        break;
                    // A charge that fills none of the four target fields adds no detail line.
                    case ApplyInvoiceTo.None:
                        break;
                }
            }

            return apVoucher;
        }

        /// <summary>
        /// Applies the invoice's receipt-level settings identically to every line already in the
        /// list and returns the same list it was given.
        /// </summary>
        private static CoPOVoucherDetails UpdatePODetailOverrides(POInvoice invoice, CoPOVoucherDetails poVoucherDetails)
        {
            int itemCount = poVoucherDetails.Count;

            // A blank tax flag falls back to the flag named "Item"; blank tax and exempt codes
            // become ID 0.
            string taxFlag = string.IsNullOrEmpty(invoice.ReceiptItemsTaxFlag) ? "Item" : invoice.ReceiptItemsTaxFlag;
            int taxCodeId = string.IsNullOrEmpty(invoice.ReceiptItemsTaxCode) ? 0 : Utils.getIDFromNumber(TableNames.SHTaxCodes, ColumnNames.TaxCodeID, ColumnNames.TaxCode, invoice.ReceiptItemsTaxCode);
            int taxExemptCodeId = string.IsNullOrEmpty(invoice.ReceiptItemsTaxExemptCode) ? 0 : Utils.getIDFromNumber(TableNames.SHTaxExemptCodes, ColumnNames.TaxExemptCodeID, ColumnNames.TaxExemptCode, invoice.ReceiptItemsTaxExemptCode);

            // Only the lines present at call time are changed, which at this point are the receipt
            // lines loaded from the receipts.
            for (int i = 0; i < itemCount; i++)
            {
                // The two terms-discount flags are compared case-insensitively, so "True" or
                // "TRUE" sets them, and a null value gives false.
                poVoucherDetails[i].ExcludeItemFromTermsDisc = invoice.ReceiptItemsExcludeFromTermsDiscount?.ToLower() == "true";
                poVoucherDetails[i].ExcludeFreightFromTermsDisc = invoice.ReceiptItemsExcludeFreightFromTermsDiscount?.ToLower() == "true" ? true : false;
                // UpdateVendorCost and Taxable need the exact lowercase string "true"; any other
                // spelling gives false.
                poVoucherDetails[i].UpdateVendorCost = invoice.ReceiptItemsUpdateVendorCost == "true";
                poVoucherDetails[i].Taxable = invoice.ReceiptItemsTaxable == "true";
                // Two lookups on the same tax-flag row: TaxFlag takes its BitValue column and
                // TaxFlagID takes its ID column.
                poVoucherDetails[i].TaxFlag = Utils.getIDFromNumber(TableNames.SHTaxFlags, ColumnNames.BitValue, ColumnNames.TaxFlag, taxFlag);
                poVoucherDetails[i].TaxFlagID = Utils.getIDFromNumber(TableNames.SHTaxFlags, ColumnNames.TaxFlagID, ColumnNames.TaxFlag, taxFlag);
                poVoucherDetails[i].TaxCodeID = taxCodeId;
                poVoucherDetails[i].TaxExemptCodeID = taxExemptCodeId;
            }

            return poVoucherDetails;
        }

        /// <summary>
        /// Builds the voucher header fields shared by both invoice kinds. Each blank override falls
        /// back to a vendor or system default, and the date, due-date and coverage strings are
        /// parsed with DateTime.Parse, so a non-empty value that is not a date throws.
        /// </summary>
        private static CoAPVoucher MapAPInvoiceHeaderToCoAPVoucher(APInvoiceHeader invoice, string module)
        {
            // Get the default values
            int datePeriod = CoConnection.Instance.GL.MakeDatePeriod(DG.EA.BL.CoDBUtilities.GL_GetPeriod( CoDBUtilities.GL_PERIOD_MODULE_ENUM.GL_PERIOD_MODULE_PAYABLES ), DateTime.Parse(invoice.Date));
            // The post period is derived from the date period just computed from the invoice date,
            // so the two calls have to run in this order.
            int period = CoConnection.Instance.GL.MakePostPeriod(DG.EA.BL.CoDBUtilities.GL_GetPeriod(CoDBUtilities.GL_PERIOD_MODULE_ENUM.GL_PERIOD_MODULE_PAYABLES), datePeriod);
            // The system default branch is used when the invoice names no branch.
            int defaultBranchId = CoDBUtilities.cocn.GL.Branches.DefaultBranchID;

            int invoiceHeaderBranchId = string.IsNullOrEmpty(invoice.BranchNumber) ? defaultBranchId : Utils.getIDFromNumber(TableNames.GLBranches, ColumnNames.BranchID, ColumnNames.BranchNumber, invoice.BranchNumber);
            // The AP branch is not taken from input; it is the DefaultAPBranchID of the header
            // branch chosen above.
            int apBranchId = CoDBUtilities.cocn.GL.Branches.GetBranch(invoiceHeaderBranchId).DefaultAPBranchID;

            // The fallback AP account is the integer stored under the "APGLID" value of the
            // REG_CM_DEFAULTS subkey.
            int defaultApGlId = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.REG_CM_DEFAULTS, "APGLID");
            int apGlId = string.IsNullOrEmpty(invoice.AccountPayableAccount) ? defaultApGlId : Utils.getIDFromNumber(TableNames.GLAccounts, ColumnNames.AccountID, ColumnNames.AccountNumber, invoice.AccountPayableAccount);

            int vendorId = Utils.getIDFromNumber(TableNames.APVendors, ColumnNames.VendorID, ColumnNames.VendorNumber, invoice.VendorNumber);
            // With no Taxable on the invoice, the vendor's Taxable column is converted by
            // Convert.ToBoolean, so any non-zero value means taxable; otherwise only the lowercase
            // string "true" does.
            bool taxable = string.IsNullOrEmpty(invoice.Taxable) ? Convert.ToBoolean(Utils.getIDFromNumber(TableNames.APVendors, ColumnNames.Taxable, ColumnNames.VendorNumber, invoice.VendorNumber)) : invoice.Taxable == "true";
            // Blank tax code, exempt code and term each fall back to the value stored on the
            // vendor row rather than to zero.
            int taxCodeId = string.IsNullOrEmpty(invoice.TaxCode) ? Utils.getIDFromNumber(TableNames.APVendors, ColumnNames.TaxCodeID, ColumnNames.VendorNumber, invoice.VendorNumber) : Utils.getIDFromNumber(TableNames.SHTaxCodes, ColumnNames.TaxCodeID, ColumnNames.TaxCode, invoice.TaxCode);
            int taxExemptCodeId = string.IsNullOrEmpty(invoice.TaxExemptCode) ? Utils.getIDFromNumber(TableNames.APVendors, ColumnNames.TaxExemptCodeID, ColumnNames.VendorNumber, invoice.VendorNumber) : Utils.getIDFromNumber(TableNames.SHTaxExemptCodes, ColumnNames.TaxExemptCodeID, ColumnNames.TaxExemptCode, invoice.TaxExemptCode);
            int termId = string.IsNullOrEmpty(invoice.Term) ? Utils.getIDFromNumber(TableNames.APVendors, ColumnNames.TermID, ColumnNames.VendorNumber, invoice.VendorNumber) : Utils.getIDFromNumber(TableNames.SHTerms, ColumnNames.TermId, ColumnNames.Term, invoice.Term);

            int onHoldCodeId = Utils.getIDFromNumber(TableNames.SHOnHoldCodes, ColumnNames.OnHoldCodeID, ColumnNames.OnHoldCode, invoice.OnHoldCode);

            // Discount rate and discount period come from the resolved term, which may be the
            // vendor's term.
            double defaultTermDiscountRate = double.Parse(Utils.getNumberFromID(TableNames.SHTerms, ColumnNames.TermID, ColumnNames.DiscountRate, termId));
            short discountPeriod = Convert.ToInt16(Utils.getNumberFromID(TableNames.SHTerms, ColumnNames.TermID, ColumnNames.DiscountPeriod, termId));

            // The default discount date is the invoice date plus the term's discount period in
            // days, so a 10-day period gives a date ten days after the invoice; a zero period
            // gives Basic.DateNull.
            DateTime defaultTermDiscountDate = discountPeriod != 0 ? DateTime.Parse(invoice.Date).AddDays(discountPeriod) : Basic.DateNull;

            // VoucherNumber is set to the literal "(Next)" here; PostCoAPVoucher returns whatever
            // VoucherNumber holds after Save. Explicit term discount date and rate on the invoice
            // replace the term-derived defaults, and the rate is tested with IsNullOrWhiteSpace
            // while the date uses IsNullOrEmpty.
            CoAPVoucher apVoucher = new CoAPVoucher()
            {
                VendorID = vendorId,
                VendorNumber = invoice.VendorNumber,
                VoucherNumber = "(Next)",
                InvoiceNumber = invoice.InvoiceNumber,
                TransDate = DateTime.Parse(invoice.Date),
                Description = invoice.Description ?? string.Empty,
                DueDate = DateTime.Parse(invoice.DueDate),
                Module = module,
                VoucherType = invoice.InvoiceType,
                TransactionTypeID = Basic.IDNull,
                DatePeriod = datePeriod,
                Period = period,
                TaxCodeID = taxCodeId,
                Taxable = taxable,
                TaxExemptCodeID = taxExemptCodeId,
                TermID = termId,
                NoteFlag = 0,
                NoteID = Basic.IDNull,
                ReceivablePayableID = Basic.IDNull,
                ReceivablePayable = null,
                ApplyToID = Basic.IDNull,
                GLID = apGlId,
                BranchID = invoiceHeaderBranchId,
                APBranchID = apBranchId,
                Remarks = invoice.Remarks,
                CoverageFromDate = string.IsNullOrEmpty(invoice.CoverageFromDate) ? Basic.DateNull : DateTime.Parse(invoice.CoverageFromDate),
                CoverageToDate = string.IsNullOrEmpty(invoice.CoverageToDate) ? Basic.DateNull : DateTime.Parse(invoice.CoverageToDate),
                TermDiscountDate = string.IsNullOrEmpty(invoice.TermDiscountDate) ? defaultTermDiscountDate : DateTime.Parse(invoice.TermDiscountDate),
                TermDiscountRate = string.IsNullOrWhiteSpace(invoice.TermDiscountRate) ? defaultTermDiscountRate : double.Parse(invoice.TermDiscountRate),
                OnHoldCodeID = onHoldCodeId,
            };
            // TransDate and DueDate are both parsed from strings, so a missing date or due date
            // throws before the voucher is returned.
            return apVoucher;
        }

        /// <summary>
        /// Builds a PO voucher line for one invoice expense item such as freight. Department and GL
        /// account default from the item's expense code, and the branch defaults from the voucher
        /// header.
        /// </summary>
        private static CoPOVoucherDetail BuildFreightPOVoucherDetail(int branchId, POInvoiceExpenseItem expenseItem)
        {
            // The expense code is found through the item's ExpenseCodeID column, and it supplies
            // the fallback department and GL account used below.
            ESN_ExpenseCode expenseCode = ItemUtils.GetExpenseCode(Utils.getIDFromNumber(TableNames.ICItems, ColumnNames.ExpenseCodeID, ColumnNames.Item, expenseItem.ItemNumber));
            
            int deptId = string.IsNullOrEmpty(expenseItem.Dept) ? expenseCode.ExpenseDept.id : Utils.getIDFromNumber(TableNames.GLDepts, ColumnNames.DeptID, ColumnNames.DeptNumber, expenseItem.Dept);
            int glId = string.IsNullOrEmpty(expenseItem.ExpenseAccount) ? expenseCode.ExpenseGL.id : Utils.getIDFromNumber(TableNames.GLAccounts, ColumnNames.AccountID, ColumnNames.AccountNumber, expenseItem.ExpenseAccount);
            int expenseBranchId = string.IsNullOrEmpty(expenseItem.Branch) ? branchId : Utils.getIDFromNumber(TableNames.GLBranches, ColumnNames.BranchID, ColumnNames.BranchNumber, expenseItem.Branch);
            // The balance sheet group is looked up by branch in GLBalanceSheetGroupDetails, so it
            // follows the branch chosen for this line.
            int balanceSheetGroupId = Convert.ToInt32(Utils.getNumberFromID("GLBalanceSheetGroupDetails", "BranchID", ColumnNames.BalanceSheetGroupID, expenseBranchId));
            // As with the receipt lines, a blank tax flag falls back to "Item".
            string taxFlag = string.IsNullOrEmpty(expenseItem.TaxFlag) ? "Item" : expenseItem.TaxFlag;

            // Purchase, receipt and adjustment sides share the same branch and balance sheet
            // group, with division 1 on each; Price, DisplayPrice and Amount all hold the item's
            // cost, while Quantity is converted separately.
            CoPOVoucherDetail freightPOVoucherDetail = new CoPOVoucherDetail()
            {
                BalanceSheetGroupID = 0,
                DeptID = 0,
                Description = expenseItem.Description,
                DisplayPrice = Convert.ToDouble(expenseItem.Cost),
                DivisionID = 0,
                GLID = glId,
                Item = expenseItem.ItemNumber,
                ItemID = Utils.getIDFromNumber("ICItems", "ItemID", ColumnNames.Item, expenseItem.ItemNumber),
                Price = Convert.ToDouble(expenseItem.Cost),
                PurchaseBalanceSheetGroupID = balanceSheetGroupId,
                PurchaseBranchID = expenseBranchId,
                PurchaseDeptID = deptId,
                PurchaseDivisionID = 1,
                PurchaseGLID = glId,
                Quantity = Convert.ToDouble(expenseItem.Quantity),
                ReceiptBalanceSheetGroupID = balanceSheetGroupId,
                ReceiptBranchID = expenseBranchId,
                ReceiptDivisionID = 1,
                AdjBalanceSheetGroupID = balanceSheetGroupId,
                AdjBranchID = expenseBranchId,
                AdjDivisionID = 1,
                TaxFlag = Utils.getIDFromNumber(TableNames.SHTaxFlags, ColumnNames.BitValue, ColumnNames.TaxFlag, taxFlag),
                Taxable = expenseItem.Taxable == "true",
                Amount = Convert.ToDouble(expenseItem.Cost),
                TaxFlagID = Utils.getIDFromNumber(TableNames.SHTaxFlags, ColumnNames.TaxFlagID, ColumnNames.TaxFlag, taxFlag),
                TaxCodeID = Utils.getIDFromNumber(TableNames.SHTaxCodes, ColumnNames.TaxCodeID, ColumnNames.TaxCode, expenseItem.TaxCode),
                TaxExemptCodeID = Utils.getIDFromNumber(TableNames.SHTaxExemptCodes, ColumnNames.TaxExemptCodeID, ColumnNames.TaxExemptCode, expenseItem.TaxExemptCode),
                ExcludeItemFromTermsDisc = expenseItem.ExcludeFromTermsDiscount?.ToLower() == "true"
            };

            // The line is returned for the caller to append to PODetails.
            return freightPOVoucherDetail;
        }

        /// <summary>
        /// Builds one AP voucher line from a charge, resolving each number on it to its ID.
        /// applyInvoiceTo decides only AssetID, SubLeaseNumber, ContractDetailLinkFlag and
        /// AssetNumber; the other fields come from the charge alone.
        /// </summary>
        private static CoAPVoucherDetail BuildAPVoucherDetail(int branchId, ApplyInvoiceTo applyInvoiceTo, APInvoiceCharge invoiceCharge)
        {
            // The charge's own branch wins over the header branch passed in, and the balance sheet
            // group and its number follow from whichever branch is used.
            int expenseBranchId = string.IsNullOrEmpty(invoiceCharge.Branch) ? branchId : Utils.getIDFromNumber(TableNames.GLBranches, ColumnNames.BranchID, ColumnNames.BranchNumber, invoiceCharge.Branch);
            int balanceSheetGroupId = Convert.ToInt32(Utils.getNumberFromID("GLBalanceSheetGroupDetails", "BranchID", ColumnNames.BalanceSheetGroupID, expenseBranchId));
            string balanceSheetGroupNumber = Convert.ToString(Utils.getNumberFromID("GLBalanceSheetGroups", ColumnNames.BalanceSheetGroupID, ColumnNames.BalanceSheetGroupNumber, balanceSheetGroupId));
            string taxFlag = string.IsNullOrEmpty(invoiceCharge.TaxFlag) ? "Item" : invoiceCharge.TaxFlag;
            int contractDetailId = Basic.IDNull;
            // The contract detail is looked up whenever SubLeaseNumber is filled, whatever the
            // target; charges built by the distribution-code and fixed-asset paths clear
            // SubLeaseNumber, so they keep Basic.IDNull.
            if (!string.IsNullOrEmpty(invoiceCharge.SubLeaseNumber))
            {
                contractDetailId = ContractUtils.GetContractDetailIDFromSubLease(invoiceCharge.LeaseNumber, invoiceCharge.SubLeaseNumber);
            }

            // Division is fixed at 1 with number "Main". For a sub-lease charge with lease "L1"
            // and sub-lease "S2", SubLeaseNumber becomes "L1 - S2" and ContractDetailLinkFlag 1;
            // other targets get an empty string and 0.
            CoAPVoucherDetail apVoucherDetail = new CoAPVoucherDetail()
            {
                Description = invoiceCharge.Description,
                GLID = Utils.getIDFromNumber(TableNames.GLAccounts, ColumnNames.AccountID, ColumnNames.AccountNumber, invoiceCharge.GLAccount),
                AcctNumber = invoiceCharge.GLAccount,
                DeptID = Utils.getIDFromNumber(TableNames.GLDepts, ColumnNames.DeptID, ColumnNames.DeptNumber, invoiceCharge.Dept),
                DeptNumber = invoiceCharge.Dept,
                Amount = Convert.ToDouble(invoiceCharge.Amount),
                DetailID = 0,
                BranchID = expenseBranchId,
                BranchNumber = invoiceCharge.Branch,
                DivisionID = 1,
                DivisionNumber = "Main",
                BalanceSheetGroupID = balanceSheetGroupId,
                BalanceSheetGroupNumber = balanceSheetGroupNumber,
                ExcludeFromTermsDisc = !string.IsNullOrEmpty(invoiceCharge.ExcludeFromTermsDiscount) && Convert.ToBoolean(invoiceCharge.ExcludeFromTermsDiscount),
                AssetID = applyInvoiceTo == ApplyInvoiceTo.FixedAsset ? Utils.getIDFromNumber("GLAssets", ColumnNames.AssetID, "AssetNumber", invoiceCharge.FixedAsset) : Basic.IDNull,
                ContractID = !string.IsNullOrEmpty(invoiceCharge.ContractNumber) ? Utils.getIDFromNumber("SCContracts", ColumnNames.ContractId, ColumnNames.ContractNumber, invoiceCharge.ContractNumber) : Basic.IDNull,
                EquipmentID = !string.IsNullOrEmpty(invoiceCharge.EquipmentNumber) ? Utils.getIDFromNumber("SCEquipments", ColumnNames.EquipmentID, ColumnNames.EquipmentNumber, invoiceCharge.EquipmentNumber) : Basic.IDNull,
                ItemID = !string.IsNullOrEmpty(invoiceCharge.ServiceableItem) ? Utils.getIDFromNumber("ICItems", ColumnNames.ItemID, ColumnNames.Item, invoiceCharge.ServiceableItem) : Basic.IDNull,
                ContractDetailID = contractDetailId,
                SubLeaseNumber = applyInvoiceTo == ApplyInvoiceTo.SubLease ? invoiceCharge.LeaseNumber + " - " + invoiceCharge.SubLeaseNumber : string.Empty,
                ContractDetailLinkFlag = applyInvoiceTo == ApplyInvoiceTo.SubLease ? 1 : 0,
                CustomerID = Utils.getIDFromNumber("ARCustomers", ColumnNames.CustomerID, ColumnNames.CustomerNumber, invoiceCharge.CustomerNumber),
                CustomerNumber = invoiceCharge.CustomerNumber,
                AssetNumber = applyInvoiceTo == ApplyInvoiceTo.FixedAsset ? invoiceCharge.FixedAsset : string.Empty,
                ContractNumber = invoiceCharge.ContractNumber,
                EquipmentNumber = invoiceCharge.EquipmentNumber,
                Item = invoiceCharge.ServiceableItem,
                CoverageFromDate = string.IsNullOrEmpty(invoiceCharge.CoverageFromDate) ? Basic.DateNull : DateTime.Parse(invoiceCharge.CoverageFromDate),
                CoverageToDate = string.IsNullOrEmpty(invoiceCharge.CoverageToDate) ? Basic.DateNull : DateTime.Parse(invoiceCharge.CoverageToDate),
                ApplyToInvoiceID = Utils.getIDFromNumber("ARInvoices", ColumnNames.InvoiceID, ColumnNames.InvoiceNumber, invoiceCharge.CustomerInvoice),
                ApplyToInvoiceNumber = invoiceCharge.CustomerInvoice,
                JobID = Utils.getIDFromNumber(TableNames.ICJobs, ColumnNames.JobID, ColumnNames.JobNumber, invoiceCharge.JobNumber),
                JobNumber = invoiceCharge.JobNumber,
                TaxCodeID = Utils.getIDFromNumber(TableNames.SHTaxCodes, ColumnNames.TaxCodeID, ColumnNames.TaxCode, invoiceCharge.TaxCode),
                Taxable = invoiceCharge.Taxable == "true",
                TaxFlag = Utils.getIDFromNumber(TableNames.SHTaxFlags, ColumnNames.BitValue, ColumnNames.TaxFlag, taxFlag),
                TaxFlagID = Utils.getIDFromNumber(TableNames.SHTaxFlags, ColumnNames.TaxFlagID, ColumnNames.TaxFlag, taxFlag),
                TaxExemptCodeID = Utils.getIDFromNumber(TableNames.SHTaxExemptCodes, ColumnNames.TaxExemptCodeID, ColumnNames.TaxExemptCode, invoiceCharge.TaxExemptCode)
            };

            // The detail is returned for the caller to append to APDetails.
            return apVoucherDetail;
        }

        /// <summary>
        /// Splits one charge across the detail rows of its distribution code, producing one derived
        /// charge per row with that row's account, department and branch, and a rounded share of
        /// the amount.
        /// </summary>
        private static List<APInvoiceCharge> BuildAPVoucherDetailsFromDistCode(APInvoiceCharge invoiceCharge)
        {
            List<APInvoiceCharge> apDetails = new List<APInvoiceCharge>();
            int distributeCodeId = Utils.getIDFromNumber(TableNames.GLDistributionCodes, ColumnNames.DistributionCodeID, ColumnNames.DistributionCode, invoiceCharge.DistributionCode);

            CoGLDistributionCode coDistCode = new CoGLDistributionCode();
            // The distribution code has to be loaded before Details is read; a code with no detail
            // rows gives an empty list, so the charge adds no line.
            coDistCode.Load(false, distributeCodeId);
            string equipmentBranchNumber = string.Empty;
            // When the charge names equipment, the equipment's branch replaces the branch on every
            // distribution row.
            if (!string.IsNullOrEmpty(invoiceCharge.EquipmentNumber))
            {
                int equipmentId = Utils.getIDFromNumber(TableNames.SCEquipments, ColumnNames.EquipmentID, ColumnNames.EquipmentNumber, invoiceCharge.EquipmentNumber);
                CoSCEquipment equipment = new CoSCEquipment();
                equipment.Load(equipmentId);
                equipmentBranchNumber = Utils.getNumberFromID(TableNames.GLBranches, ColumnNames.BranchID, ColumnNames.BranchNumber, equipment.BranchID);
            }

            // invoiceVoucherAmount tracks the amount not yet handed out and goes down after each
            // row.
            double invoiceVoucherAmount = Convert.ToDouble(invoiceCharge.Amount);
            int distCodeDetailsCount = coDistCode.Details.Count;
            for (int i = 0; i < distCodeDetailsCount; i++)
            {
                // Each row's share is its DistributionPercentage times the charge amount, rounded
                // to two decimals.
                double distAmount = (double)Math.Round(coDistCode.Details[i].DistributionPercentage * Convert.ToDouble(invoiceCharge.Amount), 2);
                string distBranch = string.IsNullOrEmpty(equipmentBranchNumber) ? coDistCode.Details[i].BranchNumber : equipmentBranchNumber;
                                                                                                                                             
                APInvoiceCharge distCodeInvoiceCharge = new APInvoiceCharge()
                {
                    Description = invoiceCharge.Description,
                    Amount = distAmount >= invoiceVoucherAmount || i == distCodeDetailsCount - 1 ? Convert.ToString(invoiceVoucherAmount) : Convert.ToString(distAmount),
                    GLAccount = coDistCode.Details[i].GLAccountNumber,
                    Dept = coDistCode.Details[i].DepartmentNumber,
                    Branch = distBranch,
                    DistributionCode = null,
                    FixedAsset = null,
                    LeaseNumber = null,
                    SubLeaseNumber = null,
                    CustomerNumber = invoiceCharge.CustomerNumber,
                    ContractNumber = invoiceCharge.ContractNumber,
                    CoverageFromDate = invoiceCharge.CoverageFromDate,
                    CoverageToDate = invoiceCharge.CoverageToDate,
                    DistributeToMultipleEquipmentOnContract = invoiceCharge.DistributeToMultipleEquipmentOnContract,
                    EquipmentNumber = invoiceCharge.EquipmentNumber,
                    ServiceableItem = invoiceCharge.ServiceableItem,
                    CustomerInvoice = invoiceCharge.CustomerInvoice,
                    JobNumber = invoiceCharge.JobNumber,
                    Taxable = invoiceCharge.Taxable,
                    TaxFlag = invoiceCharge.TaxFlag,
                    TaxCode = invoiceCharge.TaxCode,
                    TaxExemptCode = invoiceCharge.TaxExemptCode,
                    ExcludeFromTermsDiscount = invoiceCharge.ExcludeFromTermsDiscount
                };
                // The remaining amount is reduced by the computed share before the next row is
                // handled.
                invoiceVoucherAmount = invoiceVoucherAmount - distAmount;
                apDetails.Add(distCodeInvoiceCharge);
            }

            return apDetails;
        }

        /// <summary>
        /// Rebuilds a fixed-asset charge so it posts to the GL account of the asset's asset code
        /// and to the asset's branch, with no department.
        /// </summary>
        private static APInvoiceCharge BuildAPVoucherDetailsFromFixedAssete(APInvoiceCharge invoiceCharge)
        {
            int fixedAssetId = Utils.getIDFromNumber("GLAssets", "AssetID", "AssetNumber", invoiceCharge.FixedAsset);
            // Both queries join from GLAssets by the resolved asset ID, one to the account set as
            // the asset code's AssetGLID and one to the asset's branch number.
            string glAccount = Connection.GetSingleDBValueString("gl.AccountNumber", "GLAssets a INNER JOIN GLAssetCodes c ON c.AssetCodeID = a.AssetCodeID INNER JOIN GLAccounts gl ON c.AssetGLID = gl.AccountID", "a.AssetID = " + fixedAssetId.ToString());
            string branchNumber = Connection.GetSingleDBValueString("br.BranchNumber", "GLAssets a INNER JOIN GLBranches br ON a.BranchID = br.BranchID", "a.AssetID = " + fixedAssetId.ToString());

            // FixedAsset is kept so BuildAPVoucherDetail can fill AssetID and AssetNumber, and the
            // other target fields are cleared.
            APInvoiceCharge fixedAssetInvoiceCharge = new APInvoiceCharge()
            {
                Description = invoiceCharge.Description,
                Amount = invoiceCharge.Amount,
                GLAccount = glAccount,
                Dept = string.Empty,
                Branch = branchNumber,
                DistributionCode = null,
                FixedAsset = invoiceCharge.FixedAsset,
                LeaseNumber = null,
                SubLeaseNumber = null,
                CustomerNumber = invoiceCharge.CustomerNumber,
                ContractNumber = invoiceCharge.ContractNumber,
                CoverageFromDate = invoiceCharge.CoverageFromDate,
                CoverageToDate = invoiceCharge.CoverageToDate,
                DistributeToMultipleEquipmentOnContract = invoiceCharge.DistributeToMultipleEquipmentOnContract,
                EquipmentNumber = invoiceCharge.EquipmentNumber,
                ServiceableItem = invoiceCharge.ServiceableItem,
                CustomerInvoice = invoiceCharge.CustomerInvoice,
                JobNumber = invoiceCharge.JobNumber,
                Taxable = invoiceCharge.Taxable,
                TaxFlag = invoiceCharge.TaxFlag,
                TaxCode = invoiceCharge.TaxCode,
                TaxExemptCode = invoiceCharge.TaxExemptCode,
                ExcludeFromTermsDiscount = invoiceCharge.ExcludeFromTermsDiscount
            };

            // The rebuilt charge replaces the original for the line builder; the amount is copied
            // unchanged.
            return fixedAssetInvoiceCharge;
        }

        /// <summary>
        /// Rebuilds a sub-lease charge so it posts to the account and branch recorded on the
        /// contract detail found from the lease and sub-lease numbers.
        /// </summary>
        private static APInvoiceCharge BuildAPVoucherDetailsFromSubLease(APInvoiceCharge invoiceCharge)
        {
            int contractDetailId = ContractUtils.GetContractDetailIDFromSubLease(invoiceCharge.LeaseNumber, invoiceCharge.SubLeaseNumber);
            string glAccount = ContractUtils.GetSubLeaseAccountNumber(contractDetailId);
            string branchNumber = ContractUtils.GetSubLeaseBranchNumber(contractDetailId);

            // LeaseNumber and SubLeaseNumber are kept so BuildAPVoucherDetail can look up the
            // contract detail again and form the combined sub-lease label.
            APInvoiceCharge fixedAssetInvoiceCharge = new APInvoiceCharge()
            {
                Description = invoiceCharge.Description,
                Amount = invoiceCharge.Amount,
                GLAccount = glAccount,
                Dept = string.Empty,
                Branch = branchNumber,
                DistributionCode = null,
                FixedAsset = null,
                LeaseNumber = invoiceCharge.LeaseNumber,
                SubLeaseNumber = invoiceCharge.SubLeaseNumber,
                CustomerNumber = invoiceCharge.CustomerNumber,
                ContractNumber = invoiceCharge.ContractNumber,
                CoverageFromDate = invoiceCharge.CoverageFromDate,
                CoverageToDate = invoiceCharge.CoverageToDate,
                DistributeToMultipleEquipmentOnContract = invoiceCharge.DistributeToMultipleEquipmentOnContract,
                EquipmentNumber = invoiceCharge.EquipmentNumber,
                ServiceableItem = invoiceCharge.ServiceableItem,
                CustomerInvoice = invoiceCharge.CustomerInvoice,
                JobNumber = invoiceCharge.JobNumber,
                Taxable = invoiceCharge.Taxable,
                TaxFlag = invoiceCharge.TaxFlag,
                TaxCode = invoiceCharge.TaxCode,
                TaxExemptCode = invoiceCharge.TaxExemptCode,
                ExcludeFromTermsDiscount = invoiceCharge.ExcludeFromTermsDiscount
            };

            // The rebuilt charge is returned with no department and the original amount.
            return fixedAssetInvoiceCharge;
        }

        /// <summary>
        /// Spreads a capitalized expense over the PO lines in proportion to each line's price times
        /// quantity, adding each share to the line's Freight. The last line reached takes whatever
        /// is left, so the shares add up to the full expense.
        /// </summary>
        private static CoPOVoucherDetails SplitExpenseCostOnPOVoucherDetails(CoPOVoucherDetails poVoucherDetails, double distributedCapitalizedExpense)
        {
            // With an empty list neither loop runs and no line's Freight changes.
            int podetailsrows = poVoucherDetails.Count;
            decimal totalsum = 0;
            double expenseToDistribute = distributedCapitalizedExpense;

            for (int i = 0; i < podetailsrows; i++)
            {
                // Weights use Quantity cast to int, so fractional quantities are truncated toward
                // zero; 2.9 units count as 2.
                totalsum += (decimal)((double)poVoucherDetails[i].Price * (int)poVoucherDetails[i].Quantity);
            }

            for (int i = 0; i < podetailsrows; i++)
            {
                decimal rowsum = (decimal)((double)poVoucherDetails[i].Price * (int)poVoucherDetails[i].Quantity);
                // If every weight is zero the ratio is 0, so earlier lines get nothing and the
                // last line gets the whole expense.
                decimal costratio = (totalsum == 0) ? 0 : (rowsum / totalsum);
                // For an expense of 10 over weights 100 and 200, the first line's share is
                // round(10 × 1/3, 2) = 3.33, leaving 6.67 for the second line.
                double expenseSplit = (double)Math.Round((decimal)distributedCapitalizedExpense * costratio, 2);

                // A line whose share reaches the rest, or the last line, takes the whole rest and
                // the loop stops, so lines after it get no expense.
                if (expenseSplit >= expenseToDistribute || i == (podetailsrows - 1))
                {
                    // The remainder is added to any Freight already on the line rather than
                    // replacing it.
                    poVoucherDetails[i].Freight = poVoucherDetails[i].Freight + (currency)expenseToDistribute;
                    break;
                }
                else
                {
                    poVoucherDetails[i].Freight = poVoucherDetails[i].Freight + (currency)expenseSplit;
                    // The rounded share, not the exact one, is subtracted, so rounding differences
                    // move to the final line.
                    expenseToDistribute = expenseToDistribute - expenseSplit;
                }
            }

            // The same list is returned with its lines changed in place.
            return poVoucherDetails;
        }

        /// <summary>
        /// Posts a built voucher: costs first, then tax details for every tax code in use, then
        /// tax, then save. The returned string is VoucherNumber as it stands after Save.
        /// </summary>
        internal static string PostCoAPVoucher(CoAPVoucher voucher)
        {
            int apDetailCount = voucher.APDetails.Count;
            int poDetailCount = voucher.PODetails.Count;
            // Costs are filled before tax, so the tax calculation below sees the populated costs.
            voucher.PopulateCosts();

            // The header tax code goes in even when it is 0; detail codes are added only when
            // non-zero.
            List<int> taxCodes = new List<int> { voucher.TaxCodeID };
            for (int i = 0; i < apDetailCount; i++)
            {
                int taxCodeID = voucher.APDetails[i].TaxCodeID;
                if (taxCodeID != 0)
                    taxCodes.Add(taxCodeID);
            }

            for (int i = 0; i < poDetailCount; i++)
            {
                int taxCodeID = voucher.PODetails[i].TaxCodeID;
                if (taxCodeID != 0)
                    taxCodes.Add(taxCodeID);
            }

            voucher.TaxDetails = CoConnection.Instance.SH.GetTaxDetailsForMultipleTaxCodes(string.Join(",", taxCodes.Distinct()));
            // Tax is calculated only after TaxDetails has been set for the collected codes.
            voucher.Tax = TaxEngine.CalcTax(voucher);
            voucher.Save();

            return voucher.VoucherNumber;
        }

        /// <summary>
        /// Target of an AP charge. The if chain in MapAPInvoiceToCoAPVoucher sets the priority, not
        /// the order of these members.
        /// </summary>
        enum ApplyInvoiceTo
        {
            /// <summary>
            /// Used when a charge fills no target field; such a charge produces no detail line.
            /// </summary>
            None,
            GLAccount,
            DistCode,
            FixedAsset,
            SubLease
        }
    }
}
