/*
 * Exposes service operations that record a vendor payment against open payables invoices, list
 * payables invoices and their charge lines, list security roles, and read, remove or add sales
 * reps on customers. Every operation picks the company from dataBaseInstance or, when that is
 * blank, from the DefaultDataBaseInstance app setting, then runs DBUtils.ValidateRights before
 * touching data. Each builds one lowercase result object and adds it to an uppercase wrapper that
 * is returned. Outcomes travel in Status and StatusDescription rather than as thrown exceptions,
 * because each catch copies the exception message into the result. Batch operations add one entry
 * per item, so one bad item does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using SolmeNo;
using SolmeNo.Resources;
using System.Configuration;
using DG.DB;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Runs a fixed chain of request-level checks (vendor, amount, METHOD and BANKACCOUNT
        /// parameters, check number), then checks each invoice, compares the total due with the
        /// amount, posts through ESN_VendorPayment.AddAPPayment and maps the posted details back. A
        /// failing request-level check returns at once with FAILURE. A failing invoice check only
        /// adds a message entry and lets the payment go on for the remaining total.
        /// </summary>
        public InsertVendorPayment InsertVendorPayment(string pgmid, string userid, string password, string dataBaseInstance, string vendorNumber, decimal amountToPay, string description, DateTime checkDate, string checkNumber, VendorInvoice[] VendorInvoiceNumbers, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Filled from amountToPay only after all validations pass; until then it keeps the
            // default value of currency.
            currency cAmountToPay = new currency();
            // A null, empty or whitespace-only dataBaseInstance falls back to the configured
            // default instance.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InsertVendorPayment retVals = new InsertVendorPayment();
            insertVendorPayment ret = new insertVendorPayment();
            // Starts as SUCCESS; every early return below overwrites it with FAILURE and a
            // specific error before adding it to retVals.
            ret.Status = ResStrings.SUCCESS;
            ret.StatusDescription = string.Empty;

            try
            {
                // Stays null when no BANKACCOUNT parameter is sent; several later checks use null
                // here to mean the caller did not choose a cashbook account.
                string cashbookAccount = null;
                string paymentMethod = null;
                // Holds the short code derived from the METHOD parameter; null means no METHOD was
                // sent or the one sent was not recognised.
                string accountingMethod = null;
                // Zero is both the value passed on when no bank account is given and the marker
                // for a failed account lookup.
                int cashbookAccountID = 0;
                // True by default, so a request with no METHOD parameter is treated like a check
                // and must carry a valid check number.
                bool checkCreditedOnIssue = true;

                // Any exception raised here or later in the try block is turned into a FAILURE
                // result carrying the exception message.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION }, "InsertVendorPayment", APP_ID_ESN, true);

                #region additional validations
                // Only null or empty is rejected here; a whitespace-only number goes on to the
                // lookup below and fails there if no vendor matches.
                if (string.IsNullOrEmpty(vendorNumber))
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.VENDOR_NUMBER_IS_REQUIRED;
                    retVals.Add(ret);
                    return retVals;
                }

                // The lookup's result is treated as a vendor ID; any value below 1 is taken to
                // mean no matching vendor.
                int vendorID = Utils.getIDFromNumber("APVendors", "VendorID", "VendorNumber", vendorNumber);
                if (vendorID < 1)
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.INVALID_VENDOR_NUMBER;
                    retVals.Add(ret);
                    return retVals;
                }

                // Only negative amounts are rejected; a zero amount passes this check and is
                // judged later against the total due.
                if (amountToPay < (decimal)0)
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.NEGATIVE_CASH_AMOUNT_CANNOT_BE_PROCESSED;
                    retVals.Add(ret);
                    return retVals;
                }

                // Keys are matched case-insensitively through ToUpper, and keys other than
                // BANKACCOUNT and METHOD are ignored. When a key repeats, each occurrence
                // overwrites the values set by the previous one, so the last BANKACCOUNT decides
                // the account.
                if (additionalParameters != null)
                {
                    if (additionalParameters.Count > 0)
                    {
                        for (int i = 0; i < additionalParameters.Count; i++)
                        {
                            switch (additionalParameters[i].Key.ToUpper())
                            {
                                case "BANKACCOUNT":
                                    cashbookAccount = additionalParameters[i].Value;
                                    // The ID is looked up at once but judged only later, at the
                                    // INVALID_CASHBOOK_ACCOUNT check, after the check-number
                                    // rules.
                                    cashbookAccountID = GLUtils.GetCashbookAccountIDFromNumber(cashbookAccount);
                                    break;

                                case "METHOD":
                                    paymentMethod = additionalParameters[i].Value;
                                    // Maps the method text to a short code: CASH to CA, CHECK to
                                    // CH, CREDIT CARD/ACH to CC, WIRE to EFT. CASH and CREDIT
                                    // CARD/ACH clear checkCreditedOnIssue so no check number is
                                    // demanded; CHECK and WIRE leave it set. Unmatched text leaves
                                    // accountingMethod unchanged, and a request whose only METHOD
                                    // is unmatched is rejected with INVALID_PAYMENT_METHOD further
                                    // down.
                                    switch (paymentMethod.ToUpper())
                                    {
                                        case "CASH":
                                            accountingMethod = "CA"; //this "CA" is based on Cashbook accounting methods
                                            checkCreditedOnIssue = false;
                                            break;

                                        case "CHECK":
                                            accountingMethod = "CH";
                                            break;

                                        case "CREDIT CARD/ACH":
                                            accountingMethod = "CC";
                                            checkCreditedOnIssue = false;
                                            break;

                                        case "WIRE":
                                            accountingMethod = "EFT";
                                            break;
                                    }
                                    break;
                            }
                        }
                    }
                }

                // For checks, wires and requests without METHOD, the check number must be present
                // and at most 30 characters. For every case except a wire it must also pass the
                // digit test, so "A1234" is rejected under CHECK but accepted under WIRE.
                if (checkCreditedOnIssue)
                {
                    if (string.IsNullOrWhiteSpace(checkNumber))
                    {
                        ret.Status = ResStrings.FAILURE;
                        ret.StatusDescription = ResErrors.CHECK_NUMBER_IS_REQUIRED;
                        retVals.Add(ret);
                        return retVals;
                    }

                    if (checkNumber.Length > 30)
                    {
                        ret.Status = ResStrings.FAILURE;
                        ret.StatusDescription = ResErrors.INVALID_CHECK_NUMBER;
                        retVals.Add(ret);
                        return retVals;
                    }

                    // A null accountingMethod (no METHOD parameter) is not "EFT", so the digit
                    // test still applies in that case.
                    if (accountingMethod != "EFT")
                    {
                        string validationErrors = string.Empty;
                        if (!DG.Utils.Numeric.CheckValidChars("0 1 2 3 4 5 6 7 8 9", checkNumber, ref validationErrors))
                        {
                            ret.Status = ResStrings.FAILURE;
                            ret.StatusDescription = ResErrors.CHECK_NUMBER_MUST_BE_NUMERIC;
                            retVals.Add(ret);
                            return retVals;
                        }
                    }
                }

                // The reverse rule for cash and card: a check number must not be supplied at all.
                // For example, METHOD "Cash" with checkNumber "1001" fails here with
                // CHECK_NUMBER_MUST_BE_BLANK.
                if (accountingMethod == "CA" || accountingMethod == "CC")
                {
                    if (!string.IsNullOrWhiteSpace(checkNumber))
                    {
                        ret.Status = ResStrings.FAILURE;
                        ret.StatusDescription = ResErrors.CHECK_NUMBER_MUST_BE_BLANK;
                        retVals.Add(ret);
                        return retVals;
                    }
                }

                // Only a supplied BANKACCOUNT is judged; when none is supplied, cashbookAccountID
                // stays 0 and is passed to AddAPPayment as it is.
                if (!string.IsNullOrEmpty(cashbookAccount))
                {
                    if (cashbookAccountID == 0)
                    {
                        ret.Status = ResStrings.FAILURE;
                        ret.StatusDescription = ResErrors.INVALID_CASHBOOK_ACCOUNT;
                        retVals.Add(ret);
                        return retVals;
                    }
                }
                // METHOD was sent but matched none of the four known values, so no code was
                // derived.
                if (!string.IsNullOrEmpty(paymentMethod) && string.IsNullOrEmpty(accountingMethod))
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.INVALID_PAYMENT_METHOD;
                    retVals.Add(ret);
                    return retVals;
                }

                // Every requested invoice number is collected, including ones that fail the checks
                // below, and the whole list is what CheckVouchersDue and the payment receive.
                List<string> invoices = new List<string>();
                foreach (VendorInvoice invoice in VendorInvoiceNumbers)
                {
                    #region collecting invoice numbers
                    invoices.Add(invoice.VendorInvoiceNumber);
                    #endregion

                    #region invoice validations
                    // The checks run in a fixed order and only the first match adds a message, so
                    // each invoice gets at most one error entry. An invoice that passes all of
                    // them adds nothing here; it appears later only if the posting applies cash to
                    // it.
                    APInvoiceList unpaidInvoice = APUtils.CheckVoucher(vendorNumber, invoice.VendorInvoiceNumber);
                    // A null VendorInvoiceNumber on the returned record is how an unknown invoice
                    // for this vendor is detected.
                    if (unpaidInvoice.VendorInvoiceNumber == null)
                    {
                        insertVendorPaymentsArray response = new insertVendorPaymentsArray();
                        response.VendorInvoiceNumber = invoice.VendorInvoiceNumber;
                        response.StatusMessage = ResErrors.INVALID_VENDOR_INVOICE_NUMBER;
                        ret.InsertVendorPaymentsArray.Add(response);
                    }
                    else if (unpaidInvoice.OnHoldCodeID != 0)
                    {
                        insertVendorPaymentsArray response = new insertVendorPaymentsArray();
                        response.VendorInvoiceNumber = invoice.VendorInvoiceNumber;
                        response.StatusMessage = ResErrors.VENDOR_INVOICE_NUMBER_ON_HOLD;
                        ret.InsertVendorPaymentsArray.Add(response);
                    }
                    else if (unpaidInvoice.Type == "DM")
                    {
                        insertVendorPaymentsArray response = new insertVendorPaymentsArray();
                        response.VendorInvoiceNumber = invoice.VendorInvoiceNumber;
                        response.StatusMessage = ResErrors.DEBIT_MEMO_NOT_SUPPORTED;
                        ret.InsertVendorPaymentsArray.Add(response);
                    }
                    else if (unpaidInvoice.Type == "CM")
                    {
                        insertVendorPaymentsArray response = new insertVendorPaymentsArray();
                        response.VendorInvoiceNumber = invoice.VendorInvoiceNumber;
                        response.StatusMessage = ResErrors.CREDIT_MEMO_NOT_SUPPORTED;
                        ret.InsertVendorPaymentsArray.Add(response);
                    }
                    else if (unpaidInvoice.AmountDue <= 0)
                    {
                        insertVendorPaymentsArray response = new insertVendorPaymentsArray();
                        response.VendorInvoiceNumber = invoice.VendorInvoiceNumber;
                        response.StatusMessage = ResErrors.VENDOR_INVOICE_NUMBER_ALREADY_PAID;
                        ret.InsertVendorPaymentsArray.Add(response);
                    }
                    #endregion
                }

                // The decimal amount is converted to currency through its string form; the
                // TryParse result is not checked.
                currency.TryParse(amountToPay.ToString(), out cAmountToPay);
                // The due total is computed from the vendor ID and the collected list, not from
                // the per-invoice records fetched above.
                currency invoicesDue = APUtils.CheckVouchersDue(vendorID, invoices);
                // Compared as doubles. For example, a due total of 150.00 with an amount of 200.00
                // is rejected as overpayment, while an amount of 100.00 goes on as a partial
                // payment. A zero total is excluded here so that it reaches the more specific
                // check below.
                if ((double)invoicesDue < (double)cAmountToPay && invoicesDue != 0)
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.OVERPAYMENT_NOT_ALLOWED;
                    retVals.Add(ret);
                    return retVals;
                }

                // With nothing due, any amount, including zero, is rejected as having no open
                // invoices.
                if (invoicesDue == 0)
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.NO_OPEN_INVOICES_TO_PAY;
                    retVals.Add(ret);
                    return retVals;
                }
                #endregion
                // The payment object carries the validated values; the invoice list may still
                // include numbers that received error entries above.
                ESN_VendorPayment vendorPayment = new ESN_VendorPayment();
                vendorPayment.Amount = cAmountToPay;
                vendorPayment.CheckDate = checkDate;
                vendorPayment.CheckNumber = checkNumber;
                vendorPayment.VendorInvoiceNumbers = invoices;
                vendorPayment.VendorID = vendorID;
                vendorPayment.Description = description;

                // Passes 0 as the account when no BANKACCOUNT was given and null as the method
                // when no METHOD was given.
                SolmeNo.InsertVendorPaymentResponse paymentResponse = vendorPayment.AddAPPayment(cashbookAccountID, accountingMethod);

                // Copies the requested account and method onto the returned Payment only when the
                // caller supplied them, so callers that omitted them see whatever AddAPPayment
                // set.
                if (!string.IsNullOrEmpty(cashbookAccount))
                {
                    paymentResponse.Payment.GLID = cashbookAccountID;
                }
                if (!string.IsNullOrEmpty(paymentMethod))
                {
                    paymentResponse.Payment.Method = accountingMethod;
                }

                // Each posted detail becomes one entry with the applied amount. These entries
                // follow any invoice error entries added during validation.
                for (int i = 0; i < paymentResponse.Payment.Details.Count; i++)
                {
                    insertVendorPaymentsArray InsertVendorPaymentArray = new insertVendorPaymentsArray();
                    DG.EA.BL.CoShDepositDetail detail = paymentResponse.Payment.Details[i];
                    InsertVendorPaymentArray.VendorInvoiceNumber = detail.InvoiceNumber;
                    // For example, a detail amount of -75.50 becomes 75.50.
                    currency amount = (currency)((double)detail.Amount * -1); //NOTE: this sets the amount as positive.
                    // NumberStyles.Currency accepts currency symbols, group separators and
                    // parentheses, so the text form of the currency value can be parsed back into
                    // a decimal.
                    InsertVendorPaymentArray.AppliedAmount = decimal.Parse(amount.ToString(), System.Globalization.NumberStyles.Currency);
                    InsertVendorPaymentArray.StatusMessage = ResStrings.CASH_WAS_APPLIED;
                    ret.InsertVendorPaymentsArray.Add(InsertVendorPaymentArray);
                }

                // The final status and message come from the posting response, so a posting that
                // reports failure returns FAILURE even though every validation passed.
                ret.StatusDescription = paymentResponse.ResponseMessage;
                ret.Status = (paymentResponse.IsSuccess) ? ResStrings.SUCCESS : ResStrings.FAILURE;
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // Entries already added to InsertVendorPaymentsArray are kept, so a caller may see
                // invoice messages next to a FAILURE status.
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            // Early returns add ret themselves, so on every path the wrapper ends up holding
            // exactly one result.
            retVals.Add(ret);
            return retVals;
        }

        /// <summary>
        /// Checks rights and the vendor number, asks APUtils for the vendor's invoices, and copies
        /// each one into an apInvoice entry. invoiceStatus and dateTime are passed through
        /// unchanged, so APUtils alone decides how they filter the list.
        /// </summary>
        public GetAPInvoiceList GetAPInvoiceList(String pgmid, String userid, string password, string dataBaseInstance, string vendorNumber, string invoiceStatus, DateTime dateTime, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetAPInvoiceList retVals = new GetAPInvoiceList();
            getAPInvoiceList ret = new getAPInvoiceList();

            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION }, "GetAPInvoiceList", APP_ID_ESN, true);

                // The number is trimmed first, so whitespace-only input is rejected here.
                if (string.IsNullOrEmpty(vendorNumber.Trim()))
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.VENDOR_NUMBER_IS_REQUIRED;
                    retVals.Add(ret);
                    return retVals;
                }

                List<APInvoiceList> vouchers = new List<APInvoiceList>();
                vouchers = APUtils.GetAPInvoiceList(vendorNumber, invoiceStatus, dateTime);
                foreach (APInvoiceList item in vouchers)
                {
                    apInvoice apinvoice = new apInvoice();
                    apinvoice.VendorNumber = item.VendorNumber;
                    apinvoice.VendorName = item.VendorName;
                    apinvoice.VendorInvoiceNumber = item.VendorInvoiceNumber;
                    apinvoice.TransactionType = item.TransactionType;
                    apinvoice.Description = item.Description;
                    apinvoice.InvoiceNumber = item.InvoiceNumber;
                    // The total and amount due are converted to decimal for the response.
                    apinvoice.InvoiceTotal = Convert.ToDecimal(item.InvoiceTotal);
                    apinvoice.AmountDue = Convert.ToDecimal(item.AmountDue);
                    apinvoice.DueDate = item.DueDate;
                    ret.APInvoiceListArray.Add(apinvoice);
                }

                // Success is set only after every invoice has been mapped. An exception during
                // mapping leaves the invoices mapped so far in the array under a FAILURE status.
                ret.Status = ResStrings.SUCCESS;
                ret.StatusDescription = string.Empty;
                retVals.Add(ret);
            }
            catch (Exception ex)
            {
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
                retVals.Add(ret);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return retVals;
        }

        /// <summary>
        /// Returns one invoice header plus a line for each charge row. The header fields are copied
        /// from each row in turn, so they end up holding the last row's values, and every row also
        /// adds one detail line. An empty result still returns SUCCESS with an empty header and no
        /// lines.
        /// </summary>
        public GetAPInvoiceDetails GetAPInvoiceDetails(String pgmid, String userid, string password, string dataBaseInstance, string vendorNumber, string vendorInvoiceNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetAPInvoiceDetails retVals = new GetAPInvoiceDetails();
            getAPInvoiceDetails ret = new getAPInvoiceDetails();

            try
            {
                AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION };
                DBUtils.ValidateRights(authInfo, "GetAPInvoiceDetails", APP_ID_ESN, true);

                // A second rights check, used only as a yes or no: callers who may run
                // GetGLJournalEntries also receive each line's GL account number.
                bool showGLAccountNumber = DBUtils.ValidateRightsNoError(authInfo, "GetGLJournalEntries", APP_ID_ESN, true);

                // Runs after both rights checks, so a caller without rights to this operation
                // fails before the input is examined.
                if (string.IsNullOrEmpty(vendorNumber.Trim()))
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.VENDOR_NUMBER_IS_REQUIRED;
                    retVals.Add(ret);
                    return retVals;
                }

                if (string.IsNullOrEmpty(vendorInvoiceNumber.Trim()))
                {
                    ret.Status = ResStrings.FAILURE;
                    ret.StatusDescription = ResErrors.VENDOR_INVOICE_NUMBER_IS_REQUIRED;
                    retVals.Add(ret);
                    return retVals;
                }

                List<APInvoiceDetails> vouchersDetails = new List<APInvoiceDetails>();
                vouchersDetails = APUtils.GetAPInvoiceDetails(vendorNumber, vendorInvoiceNumber);
                foreach (APInvoiceDetails item in vouchersDetails)
                {
                    // Overwritten on every pass; the header reflects whichever row comes last.
                    ret.TransactionType = item.TransactionType;
                    ret.Description = item.Description;
                    ret.InvoiceNumber = item.InvoiceNumber;
                    ret.InvoiceDate = item.InvoiceDate;
                    ret.InvoiceTotal = Convert.ToDecimal(item.InvoiceTotal);
                    ret.DueByDate = item.DueByDate;
                    ret.OnHold = item.OnHold;

                    apInvoiceDetail apinvoicedetail = new apInvoiceDetail();
                    apinvoicedetail.ChargeDescription = item.ChargeDescription;
                    apinvoicedetail.Amount = Convert.ToDecimal(item.Amount);
                    // The GL account number is sent as an extra key-value pair under the key "GL
                    // Account Number", and only for callers who passed the check above.
                    if (showGLAccountNumber)
                    {
                        apinvoicedetail._AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<string, string>>();
                        apinvoicedetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("GL Account Number", item.GLAccountNumber));
                    }

                    ret.APInvoiceDetailArray.Add(apinvoicedetail);
                }

                ret.Status = ResStrings.SUCCESS;
                ret.StatusDescription = string.Empty;
                retVals.Add(ret);
            }
            catch (Exception ex)
            {
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
                retVals.Add(ret);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return retVals;
        }

        /// <summary>
        /// Lists every group returned by Utils.GetCoGroups as a GroupID and Description pair. The
        /// status starts as SUCCESS and is changed only if an exception is caught.
        /// </summary>
        public GetSecurityRoles GetSecurityRoles(String pgmid, String userid, string password, string dataBaseInstance)
        {
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetSecurityRoles retVals = new GetSecurityRoles();
            getSecurityRoles ret = new getSecurityRoles();
            ret.Status = ResStrings.SUCCESS;
            ret.StatusDescription = string.Empty;

            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION }, "GetSecurityRoles", APP_ID_ESN, true);

                List<CoGroups> securityRoles = new List<CoGroups>();
                securityRoles = Utils.GetCoGroups();
                foreach (CoGroups item in securityRoles)
                {
                    securityRole securityrole = new securityRole();
                    securityrole.GroupID = item.GroupID;
                    securityrole.Description = item.Description;
                    ret.SecurityRoleArray.Add(securityrole);
                }
            }
            catch (Exception ex)
            {
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            retVals.Add(ret);
            return retVals;
        }

        /// <summary>
        /// For each requested customer, checks that the number is given and the customer exists,
        /// then returns that customer's sales reps. Each rep becomes its own entry holding a
        /// one-element SalesRepArray, so a customer with two reps produces two entries. A customer
        /// with no reps produces no entry at all.
        /// </summary>
        public GetSalesRepForCustomer GetSalesRepForCustomer(string pgmid, string userid, string password, string dataBaseInstance, CustomerSalesRep[] CustomerForSalesRepArray)
        {
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetSalesRepForCustomer retVals = new GetSalesRepForCustomer();
            getSalesRepForCustomer ret = new getSalesRepForCustomer();
            ret.Status = ResStrings.SUCCESS;
            ret.StatusDescription = string.Empty;

            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION }, "GetSalesRepForCustomer", APP_ID_ESN, true);

                foreach (CustomerSalesRep item in CustomerForSalesRepArray)
                {
                    // The proceed flag chains the checks so that only the first failure is
                    // reported for an item and the lookup runs only when all checks pass.
                    bool proceed = true;
                    if (proceed && string.IsNullOrEmpty(item.CustomerNumber))
                    {
                        getSalesRepForCustomerArray getSalesRepForCustomerArray = new getSalesRepForCustomerArray();

                        getSalesRepForCustomerArray.CustomerNumber = item.CustomerNumber;
                        getSalesRepForCustomerArray.StatusMessage = ResErrors.CUSTOMER_NUMBER_REQUIRED;

                        ret.GetSalesRepForCustomerArray.Add(getSalesRepForCustomerArray);
                        proceed = false;
                    }

                    if (proceed && !CustomerUtils.CustomerExists(item.CustomerNumber))
                    {
                        getSalesRepForCustomerArray getSalesRepForCustomerArray = new getSalesRepForCustomerArray();

                        getSalesRepForCustomerArray.CustomerNumber = item.CustomerNumber;
                        getSalesRepForCustomerArray.StatusMessage = ResErrors.CUSTOMER_NOT_FOUND;

                        ret.GetSalesRepForCustomerArray.Add(getSalesRepForCustomerArray);
                        proceed = false;
                    }

                    if (proceed)
                    {
                        List<SolmeNo.CustomerSalesRep> SalesRepList = new List<SolmeNo.CustomerSalesRep>();
                        SalesRepList = CustomerUtils.GetSalesRepForCustomer(item.CustomerNumber);
                        foreach (SolmeNo.CustomerSalesRep itemSalesRepList in SalesRepList)
                        {
                            getSalesRepForCustomerArray getSalesRepForCustomerArray = new getSalesRepForCustomerArray();
                            // Takes the customer number from the returned row rather than from the
                            // request.
                            getSalesRepForCustomerArray.CustomerNumber = itemSalesRepList.CustomerNumber;
                            salesRepArray salesRepArray = new salesRepArray();
                            salesRepArray.SalesRepNumber = itemSalesRepList.SalesRep;
                            salesRepArray.SalesRepEmailAddress = itemSalesRepList.EmailAddress;
                            salesRepArray.SalesRepName = itemSalesRepList.Name;
                            salesRepArray.SalesRepPosition = itemSalesRepList.SalesRepPosition;
                            getSalesRepForCustomerArray.SalesRepArray.Add(salesRepArray);
                            ret.GetSalesRepForCustomerArray.Add(getSalesRepForCustomerArray);
                        }
                    }
                }
                // Set regardless of per-item failures; the outcome for each customer is carried
                // only by its own entry.
                ret.Status = ResStrings.SUCCESS;
            }
            catch (Exception ex)
            {
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            retVals.Add(ret);
            return retVals;
        }

        /// <summary>
        /// Applies the same per-item customer checks as GetSalesRepForCustomer, then calls
        /// CustomerUtils.DeleteSalesRepFromCustomer for each valid customer. Each row that call
        /// returns is reported as one removal.
        /// </summary>
        public DeleteSalesRepFromCustomer DeleteSalesRepFromCustomer(string pgmid, string userid, string password, string dataBaseInstance, DeleteSalesRep[] DeleteSalesRepArray)
        {
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            DeleteSalesRepFromCustomer retVals = new DeleteSalesRepFromCustomer();
            deleteSalesRepFromCustomer ret = new deleteSalesRepFromCustomer();
            ret.Status = ResStrings.SUCCESS;
            ret.StatusDescription = string.Empty;

            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION }, "DeleteSalesRepFromCustomer", APP_ID_ESN, true);

                // totalAccounts counts request items, while updatedAccounts counts rows returned
                // by the delete call. For example, three items where one customer is missing and
                // the other two each return one row give "2 of 3 accounts updated."
                int totalAccounts = DeleteSalesRepArray.Count();
                int updatedAccounts = 0;
                foreach (DeleteSalesRep item in DeleteSalesRepArray)
                {
                    bool proceed = true;
                    if (proceed && string.IsNullOrEmpty(item.CustomerNumber))
                    {
                        deleteSalesRepFromCustomerArray deleteSalesRepFromCustomerArray = new deleteSalesRepFromCustomerArray();

                        deleteSalesRepFromCustomerArray.CustomerNumber = item.CustomerNumber;
                        deleteSalesRepFromCustomerArray.StatusMessage = ResErrors.CUSTOMER_NUMBER_REQUIRED;

                        ret.DeleteSalesRepFromCustomerArray.Add(deleteSalesRepFromCustomerArray);
                        proceed = false;
                    }

                    if (proceed && !CustomerUtils.CustomerExists(item.CustomerNumber))
                    {
                        deleteSalesRepFromCustomerArray deleteSalesRepFromCustomerArray = new deleteSalesRepFromCustomerArray();

                        deleteSalesRepFromCustomerArray.CustomerNumber = item.CustomerNumber;
                        deleteSalesRepFromCustomerArray.StatusMessage = ResErrors.CUSTOMER_NOT_FOUND;

                        ret.DeleteSalesRepFromCustomerArray.Add(deleteSalesRepFromCustomerArray);
                        proceed = false;
                    }

                    if (proceed)
                    {
                        List<SolmeNo.CustomerSalesRep> SalesRepList = new List<SolmeNo.CustomerSalesRep>();
                        SalesRepList = CustomerUtils.DeleteSalesRepFromCustomer(item.CustomerNumber);
                        foreach (SolmeNo.CustomerSalesRep itemSalesRepList in SalesRepList)
                        {
                            deleteSalesRepFromCustomerArray deleteSalesRepFromCustomerArray = new deleteSalesRepFromCustomerArray();
                            deleteSalesRepFromCustomerArray.CustomerNumber = itemSalesRepList.CustomerNumber;
                            deleteSalesRepFromCustomerArray.StatusMessage = ResStrings.SALES_REP_REMOVED_FROM_CUSTOMER;

                            ret.DeleteSalesRepFromCustomerArray.Add(deleteSalesRepFromCustomerArray);
                            // Incremented once per returned row, not once per customer.
                            updatedAccounts++;
                        }
                    }
                }

                // Stays SUCCESS even when every item failed; the summary text and the per-item
                // messages show the real outcome.
                ret.Status = ResStrings.SUCCESS;
                ret.StatusDescription = updatedAccounts.ToString() + " of " + totalAccounts.ToString() + " accounts updated.";
            }
            catch (Exception ex)
            {
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            retVals.Add(ret);
            return retVals;
        }

        /// <summary>
        /// Runs a chain of checks for each item: customer number present, sales rep number or email
        /// present, customer exists, a given rep number exists, a given email maps to exactly one
        /// rep, and the rep's position is valid. The first failing check adds an entry that echoes
        /// the input and skips the item. Items that pass are added through
        /// CustomerUtils.AddSalesRepToCustomer.
        /// </summary>
        public AddSalesRepToCustomer AddSalesRepToCustomer(string pgmid, string userid, string password, string dataBaseInstance, AddSalesRep[] AddSalesRepArray)
        {
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            AddSalesRepToCustomer retVals = new AddSalesRepToCustomer();
            addSalesRepToCustomer ret = new addSalesRepToCustomer();
            ret.Status = ResStrings.SUCCESS;
            ret.StatusDescription = string.Empty;

            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = companyID, Password = password, Version = VERSION }, "AddSalesRepToCustomer", APP_ID_ESN, true);

                int totalAccounts = AddSalesRepArray.Count();
                int updatedAccounts = 0;
                foreach (AddSalesRep item in AddSalesRepArray)
                {
                    bool proceed = true;
                    // Copied into locals because the email lookup below may replace
                    // salesRepNumber.
                    string salesRepNumber = item.SalesRepNumber;
                    string customerNumber = item.CustomerNumber;
                    string emailAddress = item.EmailAddress;

                    if (proceed && string.IsNullOrEmpty(customerNumber))
                    {
                        addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();

                        addSalesRepToCustomer.CustomerNumber = customerNumber;
                        addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                        addSalesRepToCustomer.EmailAddress = emailAddress;
                        addSalesRepToCustomer.StatusMessage = ResErrors.CUSTOMER_NUMBER_REQUIRED;

                        ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                        proceed = false;
                    }

                    // Either identifier is enough; the item is rejected only when both are blank.
                    if (proceed && string.IsNullOrEmpty(salesRepNumber) && string.IsNullOrEmpty(emailAddress))
                    {
                        addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();

                        addSalesRepToCustomer.CustomerNumber = customerNumber;
                        addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                        addSalesRepToCustomer.EmailAddress = emailAddress;
                        addSalesRepToCustomer.StatusMessage = ResErrors.SALES_REP_OR_EMAIL_ADDRESS_REQUIRED;

                        ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                        proceed = false;
                    }

                    if (proceed && !CustomerUtils.CustomerExists(customerNumber))
                    {
                        addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();

                        addSalesRepToCustomer.CustomerNumber = customerNumber;
                        addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                        addSalesRepToCustomer.EmailAddress = emailAddress;
                        addSalesRepToCustomer.StatusMessage = ResErrors.CUSTOMER_NOT_FOUND;

                        ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                        proceed = false;
                    }

                    // The rep number is checked only when given; an item carrying just an email
                    // skips this check and is resolved by email below.
                    if (proceed && !string.IsNullOrEmpty(salesRepNumber) && !CustomerUtils.ValdiateSalesRepExists(salesRepNumber))
                    {
                        addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();

                        addSalesRepToCustomer.CustomerNumber = customerNumber;
                        addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                        addSalesRepToCustomer.EmailAddress = emailAddress;
                        addSalesRepToCustomer.StatusMessage = ResErrors.SALES_REP_NOT_FOUND;

                        ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                        proceed = false;
                    }

                    // A given email must match exactly one rep: none gives SALES_REP_NOT_FOUND,
                    // more than one gives MULTIPLE_SALES_REPS_EXIST_FOR_EMAIL_ADDRESS.
                    if (proceed && !string.IsNullOrEmpty(emailAddress))
                    {
                        List<SolmeNo.CustomerSalesRep> SalesRepList = new List<SolmeNo.CustomerSalesRep>();
                        SalesRepList = CustomerUtils.ValdiateEmailForSalesRepExists(emailAddress);
                        if (SalesRepList.Count == 0)
                        {
                            addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();
                            addSalesRepToCustomer.CustomerNumber = customerNumber;
                            addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                            addSalesRepToCustomer.EmailAddress = emailAddress;
                            addSalesRepToCustomer.StatusMessage = ResErrors.SALES_REP_NOT_FOUND;
                            
                            ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                            proceed = false;
                        }
                        else if (SalesRepList.Count > 1)
                        {
                            addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();
                            addSalesRepToCustomer.CustomerNumber = customerNumber;
                            addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                            addSalesRepToCustomer.EmailAddress = emailAddress;
                            addSalesRepToCustomer.StatusMessage = ResErrors.MULTIPLE_SALES_REPS_EXIST_FOR_EMAIL_ADDRESS;
                            
                            ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                            proceed = false;
                        }
                        else
                        {
                            // The list holds exactly one rep at this point, and that rep's number
                            // replaces the one supplied. For example, rep number "R1" with an
                            // email belonging to "R2" proceeds with "R2".
                            foreach (SolmeNo.CustomerSalesRep salesRep in SalesRepList)
                            {
                                salesRepNumber = salesRep.SalesRep;
                            }
                        }
                    }

                    // Checked against the resolved number, so for email-only items this uses the
                    // number found by the email lookup.
                    if (proceed && !CustomerUtils.ValdiateSalesRepPosition(salesRepNumber))
                    {
                        addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();

                        addSalesRepToCustomer.CustomerNumber = customerNumber;
                        addSalesRepToCustomer.SalesRepNumber = salesRepNumber;
                        addSalesRepToCustomer.EmailAddress = emailAddress;
                        addSalesRepToCustomer.StatusMessage = ResErrors.SALES_REP_NOT_SELECTED_AS_POSITION;

                        ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                        proceed = false;
                    }

                    if (proceed)
                    {
                        List<SolmeNo.CustomerSalesRep> SalesRepList = new List<SolmeNo.CustomerSalesRep>();
                        // Each row returned by the add call is reported as one update and counted
                        // once, so the summary counts rows while totalAccounts counts request
                        // items.
                        SalesRepList = CustomerUtils.AddSalesRepToCustomer(customerNumber, salesRepNumber);
                        foreach (SolmeNo.CustomerSalesRep itemSalesRepList in SalesRepList)
                        {
                            addSalesRepToCustomerArray addSalesRepToCustomer = new addSalesRepToCustomerArray();
                            addSalesRepToCustomer.CustomerNumber = itemSalesRepList.CustomerNumber;
                            addSalesRepToCustomer.SalesRepNumber = itemSalesRepList.SalesRep;
                            addSalesRepToCustomer.EmailAddress = itemSalesRepList.EmailAddress;
                            addSalesRepToCustomer.StatusMessage = ResStrings.CUSTOMER_SALES_REP_UPDATED;

                            ret.AddSalesRepToCustomerArray.Add(addSalesRepToCustomer);
                            updatedAccounts++;
                        }
                    }
                }

                // SUCCESS regardless of per-item failures; the summary text and the entries carry
                // the result for each item.
                ret.Status = ResStrings.SUCCESS;
                ret.StatusDescription = updatedAccounts.ToString() + " of " + totalAccounts.ToString() + " accounts updated.";
            }
            catch (Exception ex)
            {
                ret.Status = ResStrings.FAILURE;
                ret.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            retVals.Add(ret);
            return retVals;
        }
    }
}
