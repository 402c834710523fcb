/*
 * Validates an incoming payment against accounts-receivable invoices, customers and cashbook
 * accounts, and reads invoice headers and their detail lines of several kinds from the database
 * into response objects. ValidatePayment takes a lock, clears two static lists, runs a fixed
 * sequence of private checks that append failure entries to the shared status list, and returns a
 * copy of that list. The first check loads the payment's invoices, and the amount, due and bill-to
 * checks that follow read them. The retrieval methods build either a stored-procedure Command or
 * an inline SQLString, run it through Connection, map each row onto a new object, and close the
 * results. The *Response methods join a header read to a detail read keyed by the header's
 * InvoiceId.
 */
using DG.DB;
using DG.EA.BL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SolmeNo.Resources;
using System.Globalization;

namespace SolmeNo
{
    /// <summary>
    /// The class has no instance state. The three static fields below are shared by every call to
    /// ValidatePayment. The retrieval methods keep their data in locals and return new objects.
    /// </summary>
    public static class ARUtils
    {
        /// <summary>
        /// Holds the failure entries for the payment currently being validated. The validators only
        /// append to it and never remove anything, so one payment can produce several failures,
        /// including more than one from the same check: one per unknown invoice number, and up to
        /// three from the fee check. Its contents are meaningful only between the Clear at the
        /// start of ValidatePayment and the copy taken at its end.
        /// </summary>
        private static readonly List<PaymentStatus> PaymentStatusList = new List<PaymentStatus>();
        /// <summary>
        /// Holds the invoices that ValidateInvoiceNumbers loads from the payment's invoice numbers.
        /// ValidatePaymentAmount, ValidateDueAmounts and ValidateInvoiceBillTos read it, so it must
        /// be filled before they run. When the payment has no invoice numbers it stays empty: the
        /// due sum is then 0, and the due-amount and bill-to checks add nothing.
        /// </summary>
        private static readonly List<CoARInvoice> Invoices = new List<CoARInvoice>();
        /// <summary>
        /// Guards both static lists. Without it, two threads validating at once would clear and
        /// append to the same lists, and each would return a mix of the other's failures.
        /// </summary>
        private static readonly object ValidateLock = new object();

        /// <summary>
        /// Validates a payment and sets the status of the returned Payment object.
        /// </summary>
        /// <param name="payment">The Payment object</param>
        /// <returns>List of PaymentStatus</returns>
        public static List<PaymentStatus> ValidatePayment(Payment payment)
        {
            // The whole validation, from clearing to copying, runs inside one lock, so the shared
            // lists belong to a single call at a time and callers on other threads wait here.
            lock (ValidateLock)
            {
            // These lists are static and shared by every call. Both are emptied here first, and the
            // caller receives a copy of the status list.
            PaymentStatusList.Clear();
            // Invoices is reset too; otherwise invoices loaded for an earlier payment would count
            // toward this payment's due total and bill-to comparison.
            Invoices.Clear();


            // This call must stay first, because the amount, due and bill-to checks below read the
            // list it fills and would see it empty if they ran earlier. Failures are appended in
            // the order of these calls. For a payment with one unknown invoice number and a blank
            // amount, the returned list holds the invoice-not-found entry before the
            // amount-required entry.
            ValidateInvoiceNumbers(payment.InvoiceNumbers); // also loads all related invoices into the Invoices collection (for checks in this class).
            // The payment type is passed because a missing check number counts as a failure only
            // when the type is CH.
            ValidateCheckNumber(payment.CheckNumber, payment.PaymentType);
            // The same date routine runs twice with a different error text, so the caller can tell
            // which date was rejected. Each bad date adds its own entry.
            ValidateDate(payment.CheckDate, ResErrors.CHECK_DATE_MUST_BE_IN_CCYYMMDD_FORMAT);
            ValidateDate(payment.PaymentDate, ResErrors.PAYMENT_DATE_MUST_BE_IN_CCYYMMDD_FORMAT);
            // Compares the entered amount with the sum of Due over the invoices loaded above.
            ValidatePaymentAmount(payment.PaymentAmount);
            // The fee is checked against the type here, while the type itself is validated
            // separately at ValidatePaymentType. An unknown type that carries a fee therefore
            // reports both the fee-only-for-EFT failure and the invalid-type failure.
            ValidateEFTFee(payment.EFTFee, payment.PaymentType);
            // The invoice list is passed so the customer check can be skipped when invoices are
            // given. In that case the bill-to comparison at the end ties the invoices to one
            // customer instead.
            ValidateCustomerNumber(payment.CustomerNumber, payment.InvoiceNumbers);
            // Runs after the checks that already branched on the type. Those branches treat an
            // unknown type the same as any type that does not match their exact code.
            ValidatePaymentType(payment.PaymentType);
            // Does nothing unless the type is exactly EFT.
            ValidateEFTCashbookGL(payment.EFTCashbookGL, payment.PaymentType);
            // These last two checks read only the Invoices list, not the payment object.
            ValidateDueAmounts();
            ValidateInvoiceBillTos();

            // A new list is returned so the next call's Clear does not empty the caller's result.
            // An empty list means no check recorded a failure; no check here adds a success entry.
            return new List<PaymentStatus>(PaymentStatusList);
            }
        }

        /// <summary>
        /// Validates amounts to be paid
        /// </summary>
        private static void ValidateDueAmounts()
        {
            // Any loaded invoice with Due of zero or less adds one failure, however many such
            // invoices there are. Example: invoices due 120, 0 and 35 give a single
            // INVOICES_HAVE_DUE_AMOUNT_ZERO entry. An empty Invoices list adds nothing.
            if (Invoices.Any(x => x.Due <= 0))
            {
                PaymentStatusList.Add(new PaymentStatus { _Status = ResStrings.FAILURE, _StatusDescription = ResErrors.INVOICES_HAVE_DUE_AMOUNT_ZERO });
            }
        }

        /// <summary>
        /// Validate that all invoices have the same bill-to
        /// </summary>
        private static void ValidateInvoiceBillTos()
        {
            // Counts the distinct BillToID values; more than one means the invoices belong to
            // different bill-tos. Example: BillToID values 5, 5 and 7 reduce to {5, 7}, a count of
            // 2, so one failure is added. A single invoice, or none, passes.
            if (Invoices.Select(x => x.BillToID).Distinct().Count() > 1)
            {
                PaymentStatusList.Add(new PaymentStatus { _Status = ResStrings.FAILURE, _StatusDescription = ResErrors.ALL_INVOICES_MUST_HAVE_SAME_CUSTOMER });
            }
        }

        /// <summary>
        /// Validates that all invoice numbers are valid
        /// </summary>
        /// <param name="invoiceNumbers">List of invoice numbers</param>
        private static void ValidateInvoiceNumbers(List<string> invoiceNumbers)
        {
            // Each entry is looked up on its own, so a number listed twice is loaded twice and its
            // Due counts twice in the payment-amount sum. Example: one invoice due 50 listed twice
            // gives a due total of 100.
            foreach (string invoiceNumber in invoiceNumbers)
            {
                // The code treats an id of 0 as meaning the invoice number does not exist.
                int invoiceId = CoARInvoice.GetIdForNumber(invoiceNumber);
                // The not-found failure needs both a non-empty number and an id of 0. A null or
                // empty number takes the else branch and is loaded with whatever id the lookup
                // returned, the same as every number that was found.
                if(!String.IsNullOrEmpty(invoiceNumber) && invoiceId == 0)
                {
                    // The invoice number is passed as the format argument to the resource text.
                    // The invoice is not added to Invoices, so it plays no part in the later due
                    // and bill-to checks.
                    PaymentStatusList.Add(new PaymentStatus
                    {
                        _Status = ResStrings.FAILURE,
                        _StatusDescription = String.Format(ResErrors.INVOICE_NOT_FOUND, invoiceNumber)
                    });
                }
                else
                {
                    // A new object is created for each number. Load fills it from the id found
                    // above, and it is then added to the shared Invoices list for the checks that
                    // run after this one.
                    var invoice = new CoARInvoice();
                    invoice.Load(invoiceId);
                    Invoices.Add(invoice);
                }
            }
        }

        /// <summary>
        /// Validates the use of EFTCashbookGL based on the payment type
        /// </summary>
        /// <param name="EFTCashbookGL">Cash Account Number</param>
        /// <param name="paymentType">EFT, CH (Cash, Check) Or CA (Cash)</param>
        private static void ValidateEFTCashbookGL(string EFTCashbookGL, string paymentType)
        {
            // The string comparison is ordinal and case-sensitive. Only the exact text EFT reaches
            // the checks below; any other value, including lowercase eft, returns without adding
            // an entry.
            if (paymentType != "EFT") { return; }

            // A missing account adds one failure and returns before the lookup, so at most one of
            // the two cashbook messages is added per payment.
            if (String.IsNullOrEmpty(EFTCashbookGL))
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.MISSING_EFT_CASHBOOK_ACCOUNT
                });
                return;
            }

            // An id of 0 is treated as an account number that does not exist.
            var cashAccountId = CoGLAccount.GetIDForNumber(EFTCashbookGL);
            
            if (cashAccountId == 0)
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.INVALID_EFT_CASHBOOK_ACCOUNT
                });
            }
        }

        /// <summary>
        /// Validates Payment type CH (Cash, Check), CA (Cash) or EFT
        /// </summary>
        /// <param name="paymentType"></param>
        private static void ValidatePaymentType(string paymentType)
        {
            // The accepted codes. Matching below is exact, so spacing and case must match.
            var paymentTypes = new List<string>
                {
                    "CH",
                    "CA",
                    "EFT"
                };

            // All returns true only when no code equals the input, that is, when the type matches
            // none of the three. Equals here is ordinal and case-sensitive: CH passes, while ch or
            // a padded CH fails. Null, empty and whitespace values are rejected by the first test
            // before the list is consulted.
            if (String.IsNullOrWhiteSpace(paymentType) || paymentTypes.All(x => x.Equals(paymentType) == false))
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.INVALID_PAYMENT_TYPE
                });
            }
        }

        /// <summary>
        /// Validates dates are in format CCYYMMDD
        /// </summary>
        /// <param name="date">The date to validate</param>
        /// <param name="error">The error message to return</param>
        private static void ValidateDate(string date, string error)
        {
            // A blank or whitespace date is accepted without a failure; only a supplied value is
            // checked.
            if (!String.IsNullOrWhiteSpace(date))
            {
                try
                {
                    // The parse requires exactly a four-digit year, dash, month, dash and day,
                    // using the invariant culture. The parsed value is discarded; only a thrown
                    // FormatException matters. Input without the dashes, with extra characters, or
                    // with an impossible month or day throws and records the caller's error.
                    DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // The message comes from the caller, which lets this one routine report
                    // check-date and payment-date errors separately.
                    PaymentStatusList.Add(new PaymentStatus
                                              {
                                                  _Status = ResStrings.FAILURE,
                                                  _StatusDescription = error
                                              });
                }
            }
        }

        /// <summary>
        /// Validate the customer number for a payment
        /// </summary>
        /// <param name="customerNumber">The customer number</param>
        /// <param name="invoiceNumbers">The related invoice numbers</param>
        private static void ValidateCustomerNumber(string customerNumber, List<string> invoiceNumbers)
        {
            if (invoiceNumbers.Count != 0) { return; } // if invoices are provided the validation will be done on if those are from the same customer and if the payment amount is equal to the amount due on the invoices
            
            // With no invoices, the customer number is the only link between the payment and a
            // customer, so it is required here.
            if (String.IsNullOrWhiteSpace(customerNumber))
            {
                PaymentStatusList.Add(new PaymentStatus
                                          {
                                              _Status = ResStrings.FAILURE,
                                              _StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED
                                          });
                return;
            }

            // A lookup result of 0 is treated as an unknown customer. A customer that is found
            // adds nothing.
            var customerId = CoARCustomer.GetIdForNumber(customerNumber);

            if (customerId == 0)
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.INVALID_CUSTOMER
                });
            }
        }

        /// <summary>
        /// Validates the payment amount
        /// </summary>
        /// <param name="paymentAmount">The payment amount to validate</param>
        private static void ValidatePaymentAmount(string paymentAmount)
        {
            // Computed before any early return, as the sum of Due over every invoice that
            // ValidateInvoiceNumbers loaded. With no invoices the sum is 0, so the too-low
            // comparison below cannot fail. Example: invoices due 100 and 50 give 150.
            currency dueAmount = currency.ConvertTo(Invoices.Sum(x => x.Due));
            
            // A blank amount is a failure even when there are no invoices. The method returns
            // here, so no parse is attempted.
            if (String.IsNullOrWhiteSpace(paymentAmount))
            {
                PaymentStatusList.Add(new PaymentStatus
                                          {
                                              _Status = ResStrings.FAILURE,
                                              _StatusDescription = ResErrors.PAYMENT_AMOUNT_IS_REQUIRED
                                          });
                return;
            }

            double paymentAmounDouble;
            // Double.TryParse without a culture argument uses the current culture's number format,
            // so whether a separator such as a comma is accepted depends on the host culture. An
            // amount that does not parse adds one failure and returns.
            if(! Double.TryParse(paymentAmount, out paymentAmounDouble))
            {
                PaymentStatusList.Add(new PaymentStatus
                                          {
                                              _Status = ResStrings.FAILURE,
                                              _StatusDescription = ResErrors.INVALID_PAYMENT_AMOUNT
                                          });
                return;
            }

            // Only process payments with Amount >= 0.00
            if(paymentAmounDouble < 0)
            {
                // A negative amount stops the checks here, so it is never compared with the due
                // sum.
                PaymentStatusList.Add(new PaymentStatus
                                          {
                                              _Status = ResStrings.FAILURE,
                                              _StatusDescription = ResErrors.NEGATIVE_CASH_AMOUNT_CANNOT_BE_PROCESSED
                                          });
                return;
            }

            // If a due amount is provided, the payment amount can't be less than the sum of the individual amounts due.
            currency payment;
            // The too-low comparison runs only when the amount also parses through the currency
            // type and is above zero. An amount of 0 passes the negative test above and skips this
            // block, so a zero payment is accepted whatever is due.
            if (currency.TryParse(paymentAmount, out payment) && Convert.ToDouble(currency.ConvertTo(paymentAmount)) > 0)
            {
                // Only an underpayment fails; paying more than the total due is allowed. Example:
                // with 150 due, an amount of 120 adds PAYMENT_AMOUNT_TOO_LOW, while 150 or 200 add
                // nothing.
                if (dueAmount > currency.ConvertTo(paymentAmount))
                {
                    PaymentStatusList.Add(new PaymentStatus
                                              {
                                                  _Status = ResStrings.FAILURE,
                                                  _StatusDescription = ResErrors.PAYMENT_AMOUNT_TOO_LOW
                                              });
                }
            }
        }

        /// <summary>
        /// Validates EFTFee
        /// </summary>
        /// <param name="fee">The fee to validate</param>
        /// <param name="paymentType">EFT, CH (Cash, Check) or CA (Cash)</param>
        private static void ValidateEFTFee(string fee, string paymentType)
        {
            // A blank fee is accepted for every payment type, so non-EFT payments pass this check
            // as long as they leave the fee empty.
            if (String.IsNullOrWhiteSpace(fee)) { return; }
            
            // This failure does not return, so the parse and sign checks below still run. A
            // non-EFT fee of -5 yields two entries: fee-only-for-EFT and negative-fee.
            if(paymentType != "EFT")
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.FEE_ONLY_FOR_EFT
                });
            }

            double feeDouble;
            // When the parse fails, TryParse sets feeDouble to 0, so the negative check below adds
            // nothing; the invalid-fee entry is the only one these last two steps produce.
            if(! Double.TryParse(fee, out feeDouble))
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.INVALID_FEE_AMOUNT
                });
            }

            // Zero is allowed; only a value below zero, such as -0.01, fails.
            if (feeDouble < 0)
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.NEGATIVE_FEE_AMOUNT_CANNOT_BE_PROCESSED
                });
            }
        }

        /// <summary>
        /// Validates checknumber    
        /// </summary>
        /// <param name="checkNumber">The checknumber</param>
        /// <param name="paymentType">EFT, CH (Cash, Check) or CA (Cash)</param>
        private static void ValidateCheckNumber(string checkNumber, string paymentType)
        {
            // Only type CH requires a check number. For CA and EFT it may be blank, and a check
            // number supplied with those types is not rejected.
            if(string.IsNullOrWhiteSpace(checkNumber) && paymentType == "CH")
            {
                PaymentStatusList.Add(new PaymentStatus
                {
                    _Status = ResStrings.FAILURE,
                    _StatusDescription = ResErrors.CHECK_NUMBER_IS_REQUIRED
                });
            }
        }


        #region Sales Invoice
        /// <summary>
        /// Reads one invoice header through the GetARInvoiceHeaders procedure. The caller supplies
        /// only the invoice number and two message names. The customer number and transaction type
        /// list are sent as empty strings, and the date bounds run from DateTime.MinValue to
        /// DateTime.MaxValue, so this caller sets no narrower range.
        /// </summary>
        public static ESN_ARInvoice_Sales GetSalesInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            // If the command fails, this empty instance is returned as is, so callers get an
            // object rather than null. Its InvoiceId then keeps whatever the parameterless
            // constructor leaves, and GetSalesInvoiceResponse passes that value on to the detail
            // query.
            ESN_ARInvoice_Sales invoice = new ESN_ARInvoice_Sales();

            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetARInvoiceHeaders");
            cmd.AddString("@vs_CustomerNumber", string.Empty);
            cmd.AddString("@vs_InvoiceNumber", invoiceNumber);
            cmd.AddString("@vs_InvoiceMessageName1", invoiceMessageName1);
            cmd.AddString("@vs_InvoiceMessageName2", invoiceMessageName2);
            cmd.AddString("@vs_TransactionTypeIDList", string.Empty);
            cmd.AddDateTime("@vd_FromDate", DateTime.MinValue);
            cmd.AddDateTime("@vd_ToDate", DateTime.MaxValue);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                // Only the row at MoveFirst is mapped; if the procedure returns more rows, the
                // rest are ignored.
                results.MoveFirst();
                // A new object replaces the empty default. Money fields are read through
                // NZFieldValueCurrency and converted to decimal with Convert.ToDecimal; text and
                // date fields use the matching NZ readers.
                invoice = new ESN_ARInvoice_Sales
                {
                    InvoiceId = results.NZFieldValueID("InvoiceId"),
                    InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),       
                    Description = results.NZFieldValueString("Description"),           
                    InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                    InvoiceMessage1 = results.NZFieldValueString("InvoiceMessage1"),   
                    InvoiceMessage2 = results.NZFieldValueString("InvoiceMessage2"),   
                    InvoiceMessageBranch = results.NZFieldValueString("InvoiceMessageBranch"),
                    BillToNumber = results.NZFieldValueString("BillToNumber"),         
                    BillToName = results.NZFieldValueString("BillToName"),             
                    BillToAttn = results.NZFieldValueString("BillToAttn"),             
                    BillToAddress = results.NZFieldValueString("BillToAddress"),       
                    BillToCity = results.NZFieldValueString("BillToCity"),             
                    BillToState = results.NZFieldValueString("BillToState"),           
                    BillToZip = results.NZFieldValueString("BillToZip"),               
                    BillToCountry = results.NZFieldValueString("BillToCountry"),       
                    ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                    ShipToName = results.NZFieldValueString("ShipToName"),
                    ShipToAttn = results.NZFieldValueString("ShipToAttn"),
                    ShipToAddress = results.NZFieldValueString("ShipToAddress"),
                    ShipToCity = results.NZFieldValueString("ShipToCity"),
                    ShipToState = results.NZFieldValueString("ShipToState"),
                    ShipToZip = results.NZFieldValueString("ShipToZip"),
                    ShipToCountry = results.NZFieldValueString("ShipToCountry"),
                    Terms = results.NZFieldValueString("Terms"),                       
                    DueDate = results.NZFieldValueDateTime("DueDate"),                 
                    SubTotal = Convert.ToDecimal(results.NZFieldValueCurrency("SubTotal")),    
                    Discount = Convert.ToDecimal(results.NZFieldValueCurrency("Discount")),    
                    Freight = Convert.ToDecimal(results.NZFieldValueCurrency("Freight")),  
                    Tax = Convert.ToDecimal(results.NZFieldValueCurrency("Tax")),          
                    Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),          
                    Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),              
                    SalesRep = results.NZFieldValueString("SalesRep"),                 
                    PONumber = results.NZFieldValueString("PONumber"),
                    Remarks = results.NZFieldValueString("Remarks")
                };

            }
            // Called after the if, so it runs whether or not the command succeeded. results is an
            // out parameter, so the call has assigned it on either path.
            Connection.CloseResults(results);
            return invoice;
        }

        /// <summary>
        /// Overload that takes a customer number and an invoice number. It reads from the
        /// GetLiveSalesInvoiceByID procedure and maps into ESN_SalesInvoice. This mapping sets
        /// order number, order date and status, but no message, attention, country, terms or
        /// freight fields.
        /// </summary>
        public static ESN_SalesInvoice GetSalesInvoice(string customerNumber, string invoiceNumber)
        {
            // Same fallback as the other overload: this empty instance is returned if the command
            // fails.
            ESN_SalesInvoice salesInvoice = new ESN_SalesInvoice();
            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetLiveSalesInvoiceByID");
            cmd.AddString("@vs_CustomerNumber", customerNumber);
            cmd.AddString("@vs_InvoiceNumber", invoiceNumber);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                // As in the other overload, only the first row is mapped. InvoiceId is the one
                // field read with FieldValueID rather than an NZ-prefixed reader.
                results.MoveFirst();
                salesInvoice = new ESN_SalesInvoice
                {
                    InvoiceId = results.FieldValueID("InvoiceId"),
                    InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),
                    CustomerNumber = results.NZFieldValueString("CustomerNumber"),
                    BillToNumber = results.NZFieldValueString("BillToNumber"),
                    BillToName = results.NZFieldValueString("BillToName"),
                    BillToAddress = results.NZFieldValueString("BillToAddress"),
                    BillToCity = results.NZFieldValueString("BillToCity"),
                    BillToState = results.NZFieldValueString("BillToState"),
                    BillToZip = results.NZFieldValueString("BillToZip"),
                    ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                    ShipToName = results.NZFieldValueString("ShipToName"),
                    ShipToAddress = results.NZFieldValueString("ShipToAddress"),
                    ShipToCity = results.NZFieldValueString("ShipToCity"),
                    ShipToState = results.NZFieldValueString("ShipToState"),
                    ShipToZip = results.NZFieldValueString("ShipToZip"),
                    OrderNumber = results.NZFieldValueString("OrderNumber"),
                    InvoiceStatusDescription = results.NZFieldValueString("InvoiceStatusDescription"),
                    OrderDate = results.NZFieldValueDateTime("OrderDate"),
                    InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                    DueDate = results.NZFieldValueDateTime("DueDate"),
                    Discount = Convert.ToDecimal(results.NZFieldValueCurrency("Discount")),
                    SubTotal = Convert.ToDecimal(results.NZFieldValueCurrency("SubTotal")),
                    Tax = Convert.ToDecimal(results.NZFieldValueCurrency("Tax")),
                    Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),
                    Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),
                    PONumber = results.NZFieldValueString("PONumber"),
                    Remarks = results.NZFieldValueString("Remarks")
                };
            }
            // Closed on both the success and the failure paths.
            Connection.CloseResults(results);
            return salesInvoice;
        }

        /// <summary>
        /// Loads line items for the invoice id from the GetSOInvoiceDetails procedure. An id of 0
        /// or less returns an empty list without touching the database, for example when the id was
        /// left at 0.
        /// </summary>
        public static List<ESN_ARInvoice_Sales_Detail> GetSalesInvoiceDetails(int invoiceID)
        {
            List<ESN_ARInvoice_Sales_Detail> salesInvoiceDetail = new List<ESN_ARInvoice_Sales_Detail>();

            if (invoiceID > 0)
            {
                var cmd = new Command();
                cmd.SetProcedure("_jaldetix.JALDETIX_GetSOInvoiceDetails");
                cmd.AddInt("@vi_InvoiceID", invoiceID);

                Results results;
                if (Connection.ExecuteCommandWithRs(cmd, out results))
                {
                    // Rows are read until HasMoreRecords is false. The MoveNext at the end of each
                    // pass is what advances the loop; without it, the same row would be mapped
                    // forever.
                    while (results.HasMoreRecords())
                    {
                        // The Item column feeds ItemNumber. Quantities are read as doubles, and
                        // money columns are read as currency and converted to decimal.
                        ESN_ARInvoice_Sales_Detail detail = new ESN_ARInvoice_Sales_Detail
                        {
                            ShipToContact = results.NZFieldValueString("ShipToContact"),
                            ItemNumber = results.NZFieldValueString("Item"),
                            ItemDescription = results.NZFieldValueString("ItemDescription"),
                            SerialNumber = results.NZFieldValueString("SerialNumber"),
                            EquipmentNumber = results.NZFieldValueString("EquipmentNumber"),
                            ShipQty = results.NZFieldValueDouble("ShipQty"),
                            OrderQty = results.NZFieldValueDouble("OrderQty"),
                            BackOrderQty = results.NZFieldValueDouble("BackOrderQty"),
                            UnitOfMeasure = results.NZFieldValueString("UnitOfMeasure"),
                            Price = Convert.ToDecimal(results.NZFieldValueCurrency("Price")),
                            Discount = Convert.ToDecimal(results.NZFieldValueCurrency("Discount")),
                            Amount = Convert.ToDecimal(results.NZFieldValueCurrency("Amount")),
                            ItemDetailRemarks = results.NZFieldValueString("ItemDetailRemarks"),
                            ContractNumber = results.NZFieldValueString("ContractNumber"),
                            Make = results.NZFieldValueString("Make"),
                            Model = results.NZFieldValueString("Model"),
                            Location = results.NZFieldValueString("Location"),
                            SONumber = results.NZFieldValueString("SONumber"),
                            ShipMethod = results.NZFieldValueString("ShipMethod")
                        };
                        salesInvoiceDetail.Add(detail);
                        results.MoveNext();
                    }
                }
                // Closed inside the id check, because no results exist when the id is not
                // positive.
                Connection.CloseResults(results);
            }
            return salesInvoiceDetail;
        }

        /// <summary>
        /// Loads lines for the live sales invoice from the GetLiveSalesInvoiceDetailByID procedure,
        /// using the same positive-id guard and row loop as GetSalesInvoiceDetails. The column
        /// names differ: ShipQuantity feeds ShipQty and Quantity feeds OrderQty.
        /// </summary>
        public static List<ESN_SalesInvoiceDetail> GetSalesInvoiceLines(int invoiceID)
        {
            List<ESN_SalesInvoiceDetail> salesInvoiceLine = new List<ESN_SalesInvoiceDetail>();
            
            if (invoiceID > 0)
            {
                var cmd = new Command();
                cmd.SetProcedure("_jaldetix.JALDETIX_GetLiveSalesInvoiceDetailByID");
                cmd.AddInt("@vi_InvoiceID", invoiceID);

                Results results;
                if (Connection.ExecuteCommandWithRs(cmd, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_SalesInvoiceDetail detail = new ESN_SalesInvoiceDetail
                        {
                            ItemNumber = results.NZFieldValueString("Item"),
                            SKU = results.NZFieldValueString("SKU"),
                            ShipQty = results.NZFieldValueDouble("ShipQuantity"),
                            OrderQty = results.NZFieldValueDouble("Quantity"),
                            Description = results.NZFieldValueString("Description"),
                            UnitOfMeasure = results.NZFieldValueString("UnitOfMeasure"),
                            Price = Convert.ToDecimal(results.NZFieldValueCurrency("Price")),
                            Amount = Convert.ToDecimal(results.NZFieldValueCurrency("Amount"))
                        };
                        salesInvoiceLine.Add(detail);
                        results.MoveNext();
                    }

                }
                Connection.CloseResults(results);
            }
            return salesInvoiceLine;
        }

        /// <summary>
        /// Returns one page of invoices together with a total count. This method does no paging of
        /// its own: the filters, curPage and pageSize go to the GetLiveSalesInvoices procedure
        /// unchanged, and the count is read back from an output parameter.
        /// </summary>
        public static ESN_SalesInvoicesResult GetLiveSalesInvoices(string customerNumber,string invoiceNumber, string poNumber, DateTime startDate, DateTime endDate, int curPage, int pageSize)
        {
            ESN_SalesInvoicesResult invoicesResult = new ESN_SalesInvoicesResult();
            ESN_SalesInvoicesList invoicesList = new ESN_SalesInvoicesList();

            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetLiveSalesInvoices");
            cmd.AddString("@CustomerNumber", customerNumber);
            cmd.AddString("@InvoiceNumber", invoiceNumber);
            cmd.AddString("@PONumber", poNumber);
            // The start and end dates are added with AddDate, whereas the header procedure
            // receives its dates through AddDateTime.
            cmd.AddDate("@StartDate", startDate);
            cmd.AddDate("@EndDate", endDate);
            cmd.AddInt("@CurPage", curPage);
            cmd.AddInt("@PageSize", pageSize);
            // Registered as an output parameter with an initial value of 0. Its value is read
            // after the rows have been mapped.
            cmd.AddInt("@TotalCount", 0, Command.ParameterDirection.Output);
           
            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                while (results.HasMoreRecords())
                {
                    // Each row becomes one ESN_SalesInvoices entry, in result order. The
                    // DiscountTotal column feeds Discount.
                    ESN_SalesInvoices invoices = new ESN_SalesInvoices
                        {
                            InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),
                            CustomerNumber = results.NZFieldValueString("CustomerNumber"),
                            InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                            BillToNumber = results.NZFieldValueString("BillToNumber"),
                            BillToName = results.NZFieldValueString("BillToName"),
                            BillToAddress = results.NZFieldValueString("BillToAddress"),
                            BillToCity = results.NZFieldValueString("BillToCity"),
                            BillToState = results.NZFieldValueString("BillToState"),
                            BillToZip = results.NZFieldValueString("BillToZip"),
                            ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                            ShipToName = results.NZFieldValueString("ShipToName"),
                            ShipToAddress = results.NZFieldValueString("ShipToAddress"),
                            ShipToCity = results.NZFieldValueString("ShipToCity"),
                            ShipToState = results.NZFieldValueString("ShipToState"),
                            ShipToZip = results.NZFieldValueString("ShipToZip"),
                            OrderNumber = results.NZFieldValueString("OrderNumber"),
                            InvoiceStatusDescription = results.NZFieldValueString("InvoiceStatusDescription"),
                            DueDate = results.NZFieldValueDateTime("DueDate"),
                            SubTotal = Convert.ToDecimal(results.NZFieldValueCurrency("SubTotal")),
                            Discount = Convert.ToDecimal(results.NZFieldValueCurrency("DiscountTotal")),
                            Tax = Convert.ToDecimal(results.NZFieldValueCurrency("Tax")),
                            Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),
                            Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),
                            PONumber = results.NZFieldValueString("PONumber")
                        };
                    invoicesList.Add(invoices);
                    results.MoveNext();
                }

                // The list and the count are set only when the command succeeds. On failure, the
                // newly constructed result is returned without them, and CloseResults is called
                // only on this success path.
                invoicesResult.Invoices = invoicesList;
                // TotalInvoices comes from the output parameter held on cmd, not from counting the
                // entries in the list.
                invoicesResult.TotalInvoices = cmd.NZParameterInt("@TotalCount");
                Connection.CloseResults(results);
            }
            return invoicesResult;
        }


        /// <summary>
        /// Retrieves a sales invoice from the JALDETIX Integration Layer.
        /// </summary>
        /// <param name="invoiceNumber">The InvoiceNo for which to retrieve the Sales Invoice.</param>
        /// <returns>JALDETIX_ARInvoice_Sales instance containing the sales information.</returns>
        public static ESN_ARInvoice_Sales GetSalesInvoiceResponse(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {

            // The header read must come first, because its InvoiceId keys the detail query. If the
            // header read fails, the fallback object's id goes to GetSalesInvoiceDetails, which
            // returns an empty list when that id is not positive.
            ESN_ARInvoice_Sales invoice = GetSalesInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            List<ESN_ARInvoice_Sales_Detail> salesInvoiceDetail = GetSalesInvoiceDetails(invoice.InvoiceId);
            // GetSalesInvoiceDetails always returns a constructed list, so SalesDetails is set to
            // a list even when there are no lines.
            invoice.SalesDetails = salesInvoiceDetail;
            return invoice;
        }

        #endregion

        #region Misc Charge Invoice
        /// <summary>
        /// Retrieves a misc charge invoice from the JALDETIX Integration Layer.
        /// </summary>
        /// <param name="invoiceNumber">The InvoiceNo for which to retrieve the Misc Charge Invoice.</param>
        /// <returns>JALDETIX_ARInvoice_Misc instance containing the misc charge information.</returns>
        public static ESN_ARInvoice_Misc GetMiscChargeInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            // Same fallback as the other header readers: an empty instance is returned if the
            // command fails.
            ESN_ARInvoice_Misc invoice = new ESN_ARInvoice_Misc();

            var cmd = new Command();
            // Uses the same procedure and arguments as GetSalesInvoice. Only the target type,
            // ESN_ARInvoice_Misc, differs; the fields mapped below are the same set.
            cmd.SetProcedure("_jaldetix.JALDETIX_GetARInvoiceHeaders");
            cmd.AddString("@vs_CustomerNumber", string.Empty);
            cmd.AddString("@vs_InvoiceNumber", invoiceNumber);
            cmd.AddString("@vs_InvoiceMessageName1", invoiceMessageName1);
            cmd.AddString("@vs_InvoiceMessageName2", invoiceMessageName2);
            cmd.AddString("@vs_TransactionTypeIDList", string.Empty);
            cmd.AddDateTime("@vd_FromDate", DateTime.MinValue);
            cmd.AddDateTime("@vd_ToDate", DateTime.MaxValue);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                // Only the first returned row is used.
                results.MoveFirst();
                invoice = new ESN_ARInvoice_Misc
                {
                    InvoiceId = results.NZFieldValueID("InvoiceId"),
                    InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),
                    Description = results.NZFieldValueString("Description"),
                    InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                    InvoiceMessage1 = results.NZFieldValueString("InvoiceMessage1"),
                    InvoiceMessage2 = results.NZFieldValueString("InvoiceMessage2"),
                    InvoiceMessageBranch = results.NZFieldValueString("InvoiceMessageBranch"),
                    BillToNumber = results.NZFieldValueString("BillToNumber"),
                    BillToName = results.NZFieldValueString("BillToName"),
                    BillToAttn = results.NZFieldValueString("BillToAttn"),
                    BillToAddress = results.NZFieldValueString("BillToAddress"),
                    BillToCity = results.NZFieldValueString("BillToCity"),
                    BillToState = results.NZFieldValueString("BillToState"),
                    BillToZip = results.NZFieldValueString("BillToZip"),
                    BillToCountry = results.NZFieldValueString("BillToCountry"),
                    ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                    ShipToName = results.NZFieldValueString("ShipToName"),
                    ShipToAttn = results.NZFieldValueString("ShipToAttn"),
                    ShipToAddress = results.NZFieldValueString("ShipToAddress"),
                    ShipToCity = results.NZFieldValueString("ShipToCity"),
                    ShipToState = results.NZFieldValueString("ShipToState"),
                    ShipToZip = results.NZFieldValueString("ShipToZip"),
                    ShipToCountry = results.NZFieldValueString("ShipToCountry"),
                    Terms = results.NZFieldValueString("Terms"),
                    DueDate = results.NZFieldValueDateTime("DueDate"),
                    SubTotal = Convert.ToDecimal(results.NZFieldValueCurrency("SubTotal")),
                    Discount = Convert.ToDecimal(results.NZFieldValueCurrency("Discount")),
                    Freight = Convert.ToDecimal(results.NZFieldValueCurrency("Freight")),
                    Tax = Convert.ToDecimal(results.NZFieldValueCurrency("Tax")),
                    Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),
                    Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),
                    SalesRep = results.NZFieldValueString("SalesRep"),
                    PONumber = results.NZFieldValueString("PONumber"),
                    Remarks = results.NZFieldValueString("Remarks")
                };

            }
            Connection.CloseResults(results);
            return invoice;
        }

        /// <summary>
        /// Reads misc charge lines with inline SQL rather than a procedure. An id of 0 or less
        /// returns an empty list without running a query.
        /// </summary>
        public static List<ESN_ARInvoice_Misc_Detail> GetMiscChargeInvoiceDetails(int invoiceID)
        {
            List<ESN_ARInvoice_Misc_Detail> details = new List<ESN_ARInvoice_Misc_Detail>();

            if (invoiceID > 0)
            {
                var sql = new SQLString();
                // The id is an int formatted into the text, so only its digits reach the SQL, and
                // the positive guard above means there is no minus sign.
                sql.Append(string.Format("SELECT InvoiceID, Description, Amount FROM ARInvoiceDetails WHERE InvoiceID = ({0})", invoiceID));

                Results results;
                // The inline-SQL counterpart of ExecuteCommandWithRs, with the same out Results
                // and boolean outcome.
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_ARInvoice_Misc_Detail detail = new ESN_ARInvoice_Misc_Detail
                        {
                            InvoiceId = results.NZFieldValueID("InvoiceId"),
                            Description = results.NZFieldValueString("Description"),
                            Amount = Convert.ToDecimal(results.NZFieldValueCurrency("Amount"))
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }

            return details;
        }

        /// <summary>
        /// Retrieves a misc charge invoice from the JALDETIX Integration Layer.
        /// </summary>
        /// <param name="invoiceNumber">The InvoiceNo for which to retrieve the Misc Charge Invoice.</param>
        /// <returns>JALDETIX_ARInvoice_Misc instance containing the misc charge information.</returns>
        public static ESN_ARInvoice_Misc GetMiscChargeInvoiceResponse(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {

            // Same two-step pattern as GetSalesInvoiceResponse: the header is read first, then
            // details keyed by its InvoiceId are assigned to Details.
            ESN_ARInvoice_Misc invoice = GetMiscChargeInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            List<ESN_ARInvoice_Misc_Detail> details = GetMiscChargeInvoiceDetails(invoice.InvoiceId);
            invoice.Details = details;
            return invoice;
        }
        #endregion

        #region Service Invoice
        /// <summary>
        /// Service header, built from the GetARInvoiceHeaders procedure the same way as the sales
        /// and misc headers.
        /// </summary>
        public static ESN_ARInvoice_Service GetServiceInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            ESN_ARInvoice_Service invoice = new ESN_ARInvoice_Service();

            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetARInvoiceHeaders");
            cmd.AddString("@vs_CustomerNumber", string.Empty);
            cmd.AddString("@vs_InvoiceNumber", invoiceNumber);
            cmd.AddString("@vs_InvoiceMessageName1", invoiceMessageName1);
            cmd.AddString("@vs_InvoiceMessageName2", invoiceMessageName2);
            cmd.AddString("@vs_TransactionTypeIDList", string.Empty);
            cmd.AddDateTime("@vd_FromDate", DateTime.MinValue);
            cmd.AddDateTime("@vd_ToDate", DateTime.MaxValue);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                // Only the first row is mapped.
                results.MoveFirst();
                invoice = new ESN_ARInvoice_Service
                {
                    InvoiceId = results.NZFieldValueID("InvoiceId"),
                    InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),
                    Description = results.NZFieldValueString("Description"),
                    InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                    InvoiceMessage1 = results.NZFieldValueString("InvoiceMessage1"),
                    InvoiceMessage2 = results.NZFieldValueString("InvoiceMessage2"),
                    InvoiceMessageBranch = results.NZFieldValueString("InvoiceMessageBranch"),
                    BillToNumber = results.NZFieldValueString("BillToNumber"),
                    BillToName = results.NZFieldValueString("BillToName"),
                    BillToAttn = results.NZFieldValueString("BillToAttn"),
                    BillToAddress = results.NZFieldValueString("BillToAddress"),
                    BillToCity = results.NZFieldValueString("BillToCity"),
                    BillToState = results.NZFieldValueString("BillToState"),
                    BillToZip = results.NZFieldValueString("BillToZip"),
                    BillToCountry = results.NZFieldValueString("BillToCountry"),
                    ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                    ShipToName = results.NZFieldValueString("ShipToName"),
                    ShipToAttn = results.NZFieldValueString("ShipToAttn"),
                    ShipToAddress = results.NZFieldValueString("ShipToAddress"),
                    ShipToCity = results.NZFieldValueString("ShipToCity"),
                    ShipToState = results.NZFieldValueString("ShipToState"),
                    ShipToZip = results.NZFieldValueString("ShipToZip"),
                    ShipToCountry = results.NZFieldValueString("ShipToCountry"),
                    Terms = results.NZFieldValueString("Terms"),
                    DueDate = results.NZFieldValueDateTime("DueDate"),
                    SubTotal = Convert.ToDecimal(results.NZFieldValueCurrency("SubTotal")),
                    Discount = Convert.ToDecimal(results.NZFieldValueCurrency("Discount")),
                    Freight = Convert.ToDecimal(results.NZFieldValueCurrency("Freight")),
                    Tax = Convert.ToDecimal(results.NZFieldValueCurrency("Tax")),
                    Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),
                    Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),
                    SalesRep = results.NZFieldValueString("SalesRep"),
                    PONumber = results.NZFieldValueString("PONumber"),
                    Remarks = results.NZFieldValueString("Remarks")
                };

            }
            Connection.CloseResults(results);

            return invoice;
        }

        /// <summary>
        /// Besides returning the detail list, this method writes WorkOrderNumber and WorkOrderDate
        /// onto the invoice passed in, so the caller must pass the header it will return. At most
        /// one detail is produced: the row at MoveFirst is mapped and MoveNext is called once, with
        /// no loop.
        /// </summary>
        public static List<ESN_ARInvoice_Service_Detail> GetServiceInvoiceDetails(int invoiceId, ESN_ARInvoice_Service invoice)
        {
            List<ESN_ARInvoice_Service_Detail> details = new List<ESN_ARInvoice_Service_Detail>();
            // An id of 0 or less returns the empty list before any query and leaves the invoice's
            // work order fields untouched.
            if (invoiceId <= 0) { return details; }

            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetServiceInvoiceDetails");
            // The id is added with AddID, whereas the sales detail readers use AddInt.
            cmd.AddID("@vi_InvoiceID", invoiceId);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {

                results.MoveFirst();
                // Charges are read as currency and converted to decimal; ServiceDate is read as a
                // date.
                ESN_ARInvoice_Service_Detail detail = new ESN_ARInvoice_Service_Detail
                {
                    CallNumber = results.NZFieldValueString("CallNumber"),
                    EquipmentNumber = results.NZFieldValueString("EquipmentNumber"),
                    SerialNumber = results.NZFieldValueString("SerialNumber"),
                    Make = results.NZFieldValueString("Make"),
                    Model = results.NZFieldValueString("Model"),
                    CallDescription = results.NZFieldValueString("CallDescription"),
                    LaborCharges = Convert.ToDecimal(results.NZFieldValueCurrency("LaborCharges")),
                    TravelCharges = Convert.ToDecimal(results.NZFieldValueCurrency("TravelCharges")),
                    MaterialCharges = Convert.ToDecimal(results.NZFieldValueCurrency("MaterialCharges")),
                    OtherCharges = Convert.ToDecimal(results.NZFieldValueCurrency("OtherCharges")),
                    TotalCharges = Convert.ToDecimal(results.NZFieldValueCurrency("TotalCharges")),
                    ServiceDate = results.NZFieldValueDateTime("ServiceDate"),
                    ContractNumber = results.NZFieldValueString("ContractNumber"),
                    Remarks = results.NZFieldValueString("Remarks"),
                    LocationCustomerName = results.NZFieldValueString("LocationCustomerName"),
                    LocationAddress = results.NZFieldValueString("LocationAddress"),
                    LocationCity = results.NZFieldValueString("LocationCity"),
                    LocationState = results.NZFieldValueString("LocationState"),
                    LocationZip = results.NZFieldValueString("LocationZip"),
                    LocationCountry = results.NZFieldValueString("LocationCountry"),
                    PONumber = results.NZFieldValueString("PONumber"),
                    ContactName = results.NZFieldValueString("ContactName"),
                    ContactPhone = results.NZFieldValueString("ContactPhone"),
                    ContactFax = results.NZFieldValueString("ContactFax"),
                    Caller = results.NZFieldValueString("Caller")
                };
                // The work order values come from the same row as the detail, but they are written
                // onto the header object, not onto the detail.
                invoice.WorkOrderNumber = results.NZFieldValueString("WorkOrderNumber");
                invoice.WorkOrderDate = results.NZFieldValueDateTime("WorkOrderDate");

                details.Add(detail);
                // The result of this MoveNext is not used, and no further rows are read.
                results.MoveNext();
            }
            // Closed on both paths once a query has been attempted.
            Connection.CloseResults(results);
            return details;
        }

        /// <summary>
        /// Retrieves a service invoice from the JALDETIX Integration Layer.
        /// </summary>
        /// <param name="invoiceNumber">The InvoiceNo for which to retrieve the Service Invoice.</param>
        /// <returns>JALDETIX_ARInvoice_Service instance containing the Service Information.</returns>
        public static ESN_ARInvoice_Service GetServiceInvoiceResponse(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {

            // Both the header and its id are passed, so GetServiceInvoiceDetails can fill the work
            // order fields on the same object that is returned here.
            ESN_ARInvoice_Service invoice = GetServiceInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            List<ESN_ARInvoice_Service_Detail> details = GetServiceInvoiceDetails(invoice.InvoiceId, invoice);
            invoice.Details = details;
            return invoice;
        }

        #endregion

        #region Invoices

        /// <summary>
        /// Returns a list of customer invoices.
        /// </summary>
        /// <param name="customerNumber">Number of the customer to return the invoices for.</param>
        /// <param name="fromDate">Invoices created after this date.</param>
        /// <param name="toDate">Invoices created before this date.</param>
        /// <param name="transactionTypeIdList">list of transaction types to return.</param>
        /// <param name="includeCreditsAndVoids">Whether or not to return credit and void invoices.</param>
        /// <returns>List of invoices for a customer.</returns>
        public static List<ESN_InvoiceListByCustomer> GetInvoicesForCustomer(string customerNumber, DateTime fromDate, DateTime toDate, string transactionTypeIdList, bool includeCreditsAndVoids = false)
        {
            // Uses the same header procedure as the single-invoice readers but fills it
            // differently. The customer number and the date range come from the caller, the
            // invoice number and message names are empty, and an extra @vb_IncludeCreditsAndVoids
            // flag is sent, defaulting to false. Every returned row becomes one entry, in result
            // order.
            List<ESN_InvoiceListByCustomer> invoiceList = new List<ESN_InvoiceListByCustomer>();

            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetARInvoiceHeaders");
            cmd.AddString("@vs_CustomerNumber", customerNumber);
            cmd.AddString("@vs_InvoiceNumber", string.Empty);
            cmd.AddString("@vs_InvoiceMessageName1", string.Empty);
            cmd.AddString("@vs_InvoiceMessageName2", string.Empty);
            cmd.AddDateTime("@vd_FromDate", fromDate);
            cmd.AddDateTime("@vd_ToDate", toDate);
            cmd.AddString("@vs_TransactionTypeIDList", transactionTypeIdList);
            cmd.AddBool("@vb_IncludeCreditsAndVoids", includeCreditsAndVoids);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                while (results.HasMoreRecords())
                {

                    // Each entry carries both Total and Due, plus a ScheduledDate passed through
                    // Utils.SetDateTimeToNullIfDateTimeMin and a ScheduledPaymentAmount converted
                    // to decimal.
                    ESN_InvoiceListByCustomer addinvoice = new ESN_InvoiceListByCustomer
                    {
                        InvoiceId = results.NZFieldValueID("InvoiceId"),
                        InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),
                        InvoiceType = results.NZFieldValueString("InvoiceType"),
                        InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                        CustomerNumber = results.NZFieldValueString("CustomerNumber"),
                        BillToNumber = results.NZFieldValueString("BillToNumber"),
                        ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                        DueDate = results.NZFieldValueDateTime("DueDate"),
                        Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),
                        Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),
                        ScheduledDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("ScheduledDate")),
                        ScheduledPaymentAmount = Convert.ToDecimal(results.NZFieldValueCurrency("ScheduledPaymentAmount"))
                    };
                    invoiceList.Add(addinvoice);
                    results.MoveNext();
                }
            }
            // Called after the if, whether or not the command succeeded; if it failed, the list is
            // returned empty.
            Connection.CloseResults(results);
            return invoiceList;
        }

        /// <summary>
        /// Returns a list of customer invoices.
        /// </summary>
        /// <param name="customerNumber">Number of the customer to return the invoices for.</param>
        /// <param name="fromDate">Invoices created after this date.</param>
        /// <param name="toDate">Invoices created before this date.</param>
        /// <param name="transactionTypeIdList">list of transaction types to return.</param>
        /// <param name="includeCreditsAndVoids">Whether or not to return credit and void invoices.</param>
        /// <returns>List of invoices for a customer.</returns>
        public static List<ESN_InvoiceListByCustomer> GetInvoicesByCustomer(string customerNumber, DateTime fromDate, DateTime toDate, string transactionTypeIdList, bool includeCreditsAndVoids = false)
        {
            // Forwards all five arguments unchanged to GetInvoicesForCustomer and copies its
            // entries into a new list in the same order, so the two methods return the same
            // contents.
            List<ESN_InvoiceListByCustomer> invoiceList = new List<ESN_InvoiceListByCustomer>();

            foreach (var invoice in GetInvoicesForCustomer(customerNumber, fromDate, toDate, transactionTypeIdList, includeCreditsAndVoids))
            {
                invoiceList.Add(invoice);
            }

            return invoiceList;
        }

        #endregion

        #region Contract Invoice
        /// <summary>
        /// Contract header read, using the same procedure and arguments as the sales, misc and
        /// service headers, mapped to ESN_ARInvoice_Contract.
        /// </summary>
        public static ESN_ARInvoice_Contract GetContractInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            ESN_ARInvoice_Contract invoice = new ESN_ARInvoice_Contract();

            var cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetARInvoiceHeaders");
            cmd.AddString("@vs_CustomerNumber", string.Empty);
            cmd.AddString("@vs_InvoiceNumber", invoiceNumber);
            cmd.AddString("@vs_InvoiceMessageName1", invoiceMessageName1);
            cmd.AddString("@vs_InvoiceMessageName2", invoiceMessageName2);
            cmd.AddString("@vs_TransactionTypeIDList", string.Empty);
            cmd.AddDateTime("@vd_FromDate", DateTime.MinValue);
            cmd.AddDateTime("@vd_ToDate", DateTime.MaxValue);

            Results results;
            if (Connection.ExecuteCommandWithRs(cmd, out results))
            {
                results.MoveFirst();
                invoice = new ESN_ARInvoice_Contract
                {
                    InvoiceId = results.NZFieldValueID("InvoiceId"),
                    InvoiceNumber = results.NZFieldValueString("InvoiceNumber"),
                    Description = results.NZFieldValueString("Description"),
                    InvoiceDate = results.NZFieldValueDateTime("InvoiceDate"),
                    InvoiceMessage1 = results.NZFieldValueString("InvoiceMessage1"),
                    InvoiceMessage2 = results.NZFieldValueString("InvoiceMessage2"),
                    InvoiceMessageBranch = results.NZFieldValueString("InvoiceMessageBranch"),
                    BillToNumber = results.NZFieldValueString("BillToNumber"),
                    BillToName = results.NZFieldValueString("BillToName"),
                    BillToAttn = results.NZFieldValueString("BillToAttn"),
                    BillToAddress = results.NZFieldValueString("BillToAddress"),
                    BillToCity = results.NZFieldValueString("BillToCity"),
                    BillToState = results.NZFieldValueString("BillToState"),
                    BillToZip = results.NZFieldValueString("BillToZip"),
                    BillToCountry = results.NZFieldValueString("BillToCountry"),
                    ShipToNumber = results.NZFieldValueString("ShipToNumber"),
                    ShipToName = results.NZFieldValueString("ShipToName"),
                    ShipToAttn = results.NZFieldValueString("ShipToAttn"),
                    ShipToAddress = results.NZFieldValueString("ShipToAddress"),
                    ShipToCity = results.NZFieldValueString("ShipToCity"),
                    ShipToState = results.NZFieldValueString("ShipToState"),
                    ShipToZip = results.NZFieldValueString("ShipToZip"),
                    ShipToCountry = results.NZFieldValueString("ShipToCountry"),
                    Terms = results.NZFieldValueString("Terms"),
                    DueDate = results.NZFieldValueDateTime("DueDate"),
                    SubTotal = Convert.ToDecimal(results.NZFieldValueCurrency("SubTotal")),
                    Discount = Convert.ToDecimal(results.NZFieldValueCurrency("Discount")),
                    Freight = Convert.ToDecimal(results.NZFieldValueCurrency("Freight")),
                    Tax = Convert.ToDecimal(results.NZFieldValueCurrency("Tax")),
                    Total = Convert.ToDecimal(results.NZFieldValueCurrency("Total")),
                    Due = Convert.ToDecimal(results.NZFieldValueCurrency("Due")),
                    SalesRep = results.NZFieldValueString("SalesRep"),
                    PONumber = results.NZFieldValueString("PONumber"),
                    Remarks = results.NZFieldValueString("Remarks")
                };

            }
            Connection.CloseResults(results);
            return invoice;
        }

        /// <summary>
        /// Builds one detail for each billing contract row of the invoice. For each row it runs
        /// five further queries, for base, overage, misc charge, adjustment and lease lines, keyed
        /// by the invoice id and that row's ContractDetailID. Example: an invoice with 2 contract
        /// rows, each with 3 meter groups, costs 1 + 2×5 + 2×3 = 17 queries, because each overage
        /// meter group adds one meter query.
        /// </summary>
        public static List<ESN_ARInvoice_Contract_Details> GetContractInvoiceDetails(int invoiceId)
        {
            List<ESN_ARInvoice_Contract_Details> details = new List<ESN_ARInvoice_Contract_Details>();

            if (invoiceId > 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT scb.ContractID, scb.ContractDetailID, scb.BaseFromDate, scb.BaseToDate, scb.BaseAmount, scb.OverageFromDate, scb.OverageToDate, scb.OverageAmount, ");
                // ExpDate is computed in SQL by DATEADD as one day before the stored sc.ExpDate,
                // so the value read into ExpDate below is one day earlier than the stored one.
                sql.Append("sc.ContractNumber, sc.StartDate, ExpDate = DATEADD(dd, -1, sc.ExpDate), sc.Remarks, scb.DiscAmount ");
                sql.Append("FROM SCBillingContracts scb ");
                sql.Append("INNER JOIN SCContracts sc ON scb.ContractID = sc.ContractID ");
                // The id is an int and the positive guard above applies, so only plain digits go
                // into this clause.
                sql.Append(string.Format("WHERE InvoiceID = ({0})", invoiceId));


                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        // ContractDetailId is read first because the five nested readers in the
                        // initializer below need it. Those calls run while this result set is
                        // still open, once per contract row.
                        int contractDetailId = results.NZFieldValueInt("ContractDetailId");
                        ESN_ARInvoice_Contract_Details detail = new ESN_ARInvoice_Contract_Details
                        {
                            ContractNumber = results.NZFieldValueString("ContractNumber"),
                            StartDate = results.NZFieldValueDateTime("StartDate"),
                            ExpDate = results.NZFieldValueDateTime("ExpDate"),
                            ContractRemarks = results.NZFieldValueString("Remarks"),
                            BaseFromDate = results.NZFieldValueDateTime("BaseFromDate"),
                            BaseToDate = results.NZFieldValueDateTime("BaseToDate"),
                            BaseCharge = Convert.ToDecimal(results.NZFieldValueCurrency("BaseAmount")),
                            OverageFromDate = results.NZFieldValueDateTime("OverageFromDate"),
                            OverageToDate = results.NZFieldValueDateTime("OverageToDate"),
                            OverageCharge = Convert.ToDecimal(results.NZFieldValueCurrency("OverageAmount")),
                            BaseDetails = GetContractInvoiceBaseDetails(invoiceId, contractDetailId),
                            OverageDetails = GetContractInvoiceOverageDetails(invoiceId, contractDetailId),
                            MiscChargeDetails = GetContractInvoiceMiscChargeDetails(invoiceId, contractDetailId),
                            AdjustmentDetails = GetContractInvoiceAdjustmentDetails(invoiceId, contractDetailId),
                            LeaseDetails = GetContractInvoiceLeaseDetails(invoiceId, contractDetailId)
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }

            return details;
        }

        /// <summary>
        /// Base lines are the SCBillingEquipments rows for the invoice and contract detail. Item
        /// comes from the equipment's item when there is one, otherwise from the billing row's own
        /// item. Make and Model are joined only through the equipment's item, so a row that falls
        /// back to the billing item gets no make or model from the join.
        /// </summary>
        public static List<ESN_ARInvoice_Contract_Base_Detail> GetContractInvoiceBaseDetails(int invoiceId, int contractDetailId)
        {
            List<ESN_ARInvoice_Contract_Base_Detail> details = new List<ESN_ARInvoice_Contract_Base_Detail>();

            // Only invoiceId is guarded; contractDetailId goes into the query as given.
            if (invoiceId> 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT sce.EquipmentNumber, sce.SerialNumber, Item = ISNULL(ic.Item, ic2.Item), mk.Make, md.Model, ");
                sql.Append("LocationName, sbe.Address, sbe.City, sbe.State, sbe.Zip, sbe.Country, sbe.BaseAmount ");
                sql.Append("FROM SCBillingEquipments sbe ");
                sql.Append("LEFT JOIN SCEquipments sce ON sbe.EquipmentID = sce.EquipmentID ");
                sql.Append("LEFT JOIN ICItems ic ON sce.ItemID = ic.ItemID ");
                sql.Append("LEFT JOIN ICItems ic2 ON sbe.ItemID = ic2.ItemID ");
                sql.Append("LEFT JOIN ICModels md ON ic.ModelID = md.ModelID ");
                sql.Append("LEFT JOIN ICMakes mk ON md.MakeID = mk.MakeID ");
                sql.Append(string.Format("WHERE sbe.InvoiceID = ({0})", invoiceId));
                // The contract detail filter limits base lines to the contract row being built in
                // GetContractInvoiceDetails.
                sql.Append(string.Format("AND sbe.ContractDetailID = {0}", contractDetailId));

                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_ARInvoice_Contract_Base_Detail detail = new ESN_ARInvoice_Contract_Base_Detail
                        {
                            EquipmentNumber = results.NZFieldValueString("EquipmentNumber"),
                            SerialNumber = results.NZFieldValueString("SerialNumber"),
                            Item = results.NZFieldValueString("Item"),
                            Make = results.NZFieldValueString("Make"),
                            Model = results.NZFieldValueString("Model"),
                            LocationCustomerName = results.NZFieldValueString("LocationName"),
                            LocationAddress = results.NZFieldValueString("Address"),
                            LocationCity = results.NZFieldValueString("City"),
                            LocationState = results.NZFieldValueString("State"),
                            LocationZip = results.NZFieldValueString("Zip"),
                            LocationCountry = results.NZFieldValueString("Country"),
                            BaseCharge = Convert.ToDecimal(results.NZFieldValueCurrency("BaseAmount"))
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }

            return details;
        }

        /// <summary>
        /// Produces one entry per SCBillingMeterGroups row for the invoice and contract detail. The
        /// group, covered and billable copy counts are read as doubles and converted to decimal,
        /// while the rate and the charges are read as currency.
        /// </summary>
        public static List<ESN_ARInvoice_Contract_Overage_Detail> GetContractInvoiceOverageDetails(int invoiceId, int contractDetailId)
        {
            List<ESN_ARInvoice_Contract_Overage_Detail> details = new List<ESN_ARInvoice_Contract_Overage_Detail>();

            if (invoiceId > 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT bmg.BillingMeterGroupID, bmg.ContractMeterGroupID, bmg.ContractMeterGroup, bmg.ContractMeterGroupDescription,  ");
                sql.Append("bmg.GroupCopies, bmg.CoveredCopies, bmg.BillableCopies, bmg.EffectiveRate, ");
                sql.Append("bmg.BaseAmount, bmg.OverageAmount ");
                sql.Append("FROM SCBillingMeterGroups bmg ");
                sql.Append(string.Format("WHERE bmg.InvoiceID = {0} ", invoiceId));
                sql.Append(string.Format("AND bmg.ContractDetailID = {0}", contractDetailId));

                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        // The billing meter group id is separate from the ContractMeterGroupID
                        // exposed as MeterGroupID. It keys the per-meter query, which runs once
                        // per group row while this result set is open.
                        int billingMeterGroupId = results.NZFieldValueID("BillingMeterGroupID");

                        ESN_ARInvoice_Contract_Overage_Detail detail = new ESN_ARInvoice_Contract_Overage_Detail
                        {
                            MeterGroupID = results.NZFieldValueID("ContractMeterGroupID"),
                            MeterGroup = results.NZFieldValueString("ContractMeterGroup"),
                            MeterGroupDescription = results.NZFieldValueString("ContractMeterGroupDescription"),
                            Total = Convert.ToDecimal(results.NZFieldValueDouble("GroupCopies")),
                            Covered = Convert.ToDecimal(results.NZFieldValueDouble("CoveredCopies")),
                            Billable = Convert.ToDecimal(results.NZFieldValueDouble("BillableCopies")),
                            Rate = Convert.ToDecimal(results.NZFieldValueCurrency("EffectiveRate")),
                            BaseCharge = Convert.ToDecimal(results.NZFieldValueCurrency("BaseAmount")),
                            OverageCharge = Convert.ToDecimal(results.NZFieldValueCurrency("OverageAmount")),
                            MeterDetails = GetContractInvoiceOverageMeterDetails(billingMeterGroupId)
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }
            return details;
        }

        /// <summary>
        /// Private helper for GetContractInvoiceOverageDetails. A group id of 0 or less returns an
        /// empty list. The two INNER JOINs drop any billing meter whose meter or equipment has no
        /// match, so only meters tied to an equipment number are listed.
        /// </summary>
        private static List<ESN_ARInvoice_Contract_Overage_Meter_Detail> GetContractInvoiceOverageMeterDetails(int billingMeterGroupId)
        {
            List<ESN_ARInvoice_Contract_Overage_Meter_Detail> details = new List<ESN_ARInvoice_Contract_Overage_Meter_Detail>();

            if (billingMeterGroupId > 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT sce.EquipmentNumber, bm.MeterType, bm.MeterDescription, bm.BeginMeterActual, bm.EndMeterActual, bm.CreditCopies, ");
                sql.Append("bm.DifferenceCopies, bm.DistBilledCoveredCopies, bm.DistBillableCopies, bm.DistBaseAmount, bm.DistOverageAmount ");
                sql.Append("FROM SCBillingMeters bm ");
                sql.Append("INNER JOIN MTMeters mt ON bm.MeterID = mt.MeterID ");
                sql.Append("INNER JOIN SCEquipments sce ON mt.EquipmentID = sce.EquipmentID ");
                sql.Append(string.Format("WHERE bm.BillingMeterGroupID = {0}", billingMeterGroupId));

                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        // DifferenceCopies feeds Total, and each Dist-prefixed column feeds the
                        // Dist property of the same kind.
                        ESN_ARInvoice_Contract_Overage_Meter_Detail detail = new ESN_ARInvoice_Contract_Overage_Meter_Detail
                        {
                            EquipmentNumber = results.NZFieldValueString("EquipmentNumber"),
                            MeterType = results.NZFieldValueString("MeterType"),
                            MeterTypeDescription = results.NZFieldValueString("MeterDescription"),
                            BeginMeter = Convert.ToDecimal(results.NZFieldValueDouble("BeginMeterActual")),
                            EndMeter = Convert.ToDecimal(results.NZFieldValueDouble("EndMeterActual")),
                            CreditCopies = Convert.ToDecimal(results.NZFieldValueDouble("CreditCopies")),
                            Total = Convert.ToDecimal(results.NZFieldValueDouble("DifferenceCopies")),
                            DistCovered = Convert.ToDecimal(results.NZFieldValueDouble("DistBilledCoveredCopies")),
                            DistBillable = Convert.ToDecimal(results.NZFieldValueDouble("DistBillableCopies")),
                            DistBaseCharge = Convert.ToDecimal(results.NZFieldValueCurrency("DistBaseAmount")),
                            DistOverageCharge = Convert.ToDecimal(results.NZFieldValueCurrency("DistOverageAmount"))
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }
            return details;
        }

        /// <summary>
        /// Misc charges come from two tables, contract-level and equipment-level, combined with
        /// UNION. UNION removes duplicate rows, so a contract charge and an equipment charge with
        /// the same code, description, quantity and rate are returned once. Example: both tables
        /// holding a charge with quantity 2 and rate 10 and matching code and description yield a
        /// single entry.
        /// </summary>
        public static List<ESN_ARInvoice_Contract_MiscCharge_Detail> GetContractInvoiceMiscChargeDetails(int invoiceId, int contractDetailId)
        {
            List<ESN_ARInvoice_Contract_MiscCharge_Detail> details = new List<ESN_ARInvoice_Contract_MiscCharge_Detail>();

            if (invoiceId > 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT mcc.MiscChargeCode, smc.Description, smc.Quantity, smc.Rate ");
                sql.Append("FROM SCBillingContractMiscCharges smc ");
                // The LEFT JOIN keeps charges whose code id has no match in
                // SCContractMiscChargeCodes; their MiscChargeCode column is then null.
                sql.Append("LEFT JOIN SCContractMiscChargeCodes mcc ON smc.MiscChargeCodeID = mcc.MiscChargeCodeID ");
                sql.Append(string.Format("WHERE smc.InvoiceID = ({0}) ", invoiceId));
                sql.Append(string.Format("AND smc.ContractDetailID = {0} ", contractDetailId));
                sql.Append("UNION ");
                sql.Append("SELECT mcc.MiscChargeCode, smc.Description, smc.Quantity, smc.Rate ");
                sql.Append("FROM SCBillingEquipmentMiscCharges smc ");
                sql.Append("LEFT JOIN SCContractMiscChargeCodes mcc ON smc.MiscChargeCodeID = mcc.MiscChargeCodeID ");
                sql.Append(string.Format("WHERE smc.InvoiceID = ({0}) ", invoiceId));
                sql.Append(string.Format("AND smc.ContractDetailID = {0}", contractDetailId));

                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        // Rate is read with NZFieldValueString and converted by Convert.ToDecimal
                        // on a string, which parses using the current culture. Qty, by contrast,
                        // is read as a double.
                        ESN_ARInvoice_Contract_MiscCharge_Detail detail = new ESN_ARInvoice_Contract_MiscCharge_Detail
                        {
                            MiscChargeCode = results.NZFieldValueString("MiscChargeCode"),
                            Description = results.NZFieldValueString("Description"),
                            Qty = Convert.ToDecimal(results.NZFieldValueDouble("Quantity")),
                            Rate = Convert.ToDecimal(results.NZFieldValueString("Rate"))
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }
            return details;
        }

        /// <summary>
        /// Adjustments are read from the same SCBillingContracts table as the contract rows. Rows
        /// with an empty ContractAdjDescription fail LEN(...) &lt;&gt; 0. A NULL description fails
        /// too, because LEN of NULL is NULL and the comparison is not true.
        /// </summary>
        public static List<ESN_ARInvoice_Contract_Adjustment_Detail> GetContractInvoiceAdjustmentDetails(int invoiceId, int contractDetailId)
        {
            List<ESN_ARInvoice_Contract_Adjustment_Detail> details = new List<ESN_ARInvoice_Contract_Adjustment_Detail>();

            if (invoiceId > 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT ContractAdjDescription, ContractAdjBaseAmount, ContractAdjOverageAmount ");
                sql.Append("FROM SCBillingContracts ");
                sql.Append(string.Format("WHERE InvoiceID = ({0}) ", invoiceId));
                sql.Append(string.Format("AND ContractDetailID = {0} ", contractDetailId));
                sql.Append("AND LEN(ContractAdjDescription) <> 0");

                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_ARInvoice_Contract_Adjustment_Detail detail = new ESN_ARInvoice_Contract_Adjustment_Detail
                        {
                            AdjustmentDescription = results.NZFieldValueString("ContractAdjDescription"),
                            BaseCharge = Convert.ToDecimal(results.NZFieldValueCurrency("ContractAdjBaseAmount")),
                            OverageCharge = Convert.ToDecimal(results.NZFieldValueCurrency("ContractAdjOverageAmount"))
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }
            return details;
        }

        /// <summary>
        /// Lease charges are summed per equipment number. Lease rows link to billing equipment by
        /// invoice, contract detail and DetailID = EquipmentDetailID, and then to SCEquipments for
        /// the number. Example: two lease rows of 40 and 60 on the same equipment give one entry
        /// with LeaseCharge 100.
        /// </summary>
        public static List<ESN_ARInvoice_Contract_Lease_Detail> GetContractInvoiceLeaseDetails(int invoiceId, int contractDetailId)
        {
            List<ESN_ARInvoice_Contract_Lease_Detail> details = new List<ESN_ARInvoice_Contract_Lease_Detail>();

            if (invoiceId > 0)
            {
                var sql = new SQLString();
                sql.Append("SELECT EquipmentNumber, Amount = SUM(Amount) ");
                sql.Append("FROM SCBillingLeases scl "); 
                sql.Append("INNER JOIN SCBillingEquipments scbe ON scl.InvoiceID = scbe.InvoiceID AND scl.ContractDetailID = scbe.ContractDetailID  AND scl.DetailID = scbe.EquipmentDetailID ");
                sql.Append("INNER JOIN SCEquipments sce ON scbe.EquipmentID = sce.EquipmentID ");
                sql.Append(string.Format("WHERE scl.InvoiceID = ({0})", invoiceId));
                sql.Append(string.Format("AND scl.ContractDetailID = {0} ", contractDetailId));
                sql.Append("GROUP BY sce.EquipmentNumber");

                Results results;
                if (Connection.ExecuteSQLStringWithRs(sql, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_ARInvoice_Contract_Lease_Detail detail = new ESN_ARInvoice_Contract_Lease_Detail
                        {
                            EquipmentNumber = results.NZFieldValueString("EquipmentNumber"),
                            LeaseCharge = Convert.ToDecimal(results.NZFieldValueCurrency("Amount"))
                        };

                        details.Add(detail);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);
            }
            return details;
        }

        /// <summary>
        /// Contract response: the header is read first, then the details with all their nested
        /// lines are assigned to Details.
        /// </summary>
        public static ESN_ARInvoice_Contract GetContractInvoiceResponse(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {

            ESN_ARInvoice_Contract invoice = GetContractInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            List<ESN_ARInvoice_Contract_Details> details = GetContractInvoiceDetails(invoice.InvoiceId);
            invoice.Details=details;
            return invoice;
        }
        #endregion

        /// <summary>
        /// Uses the two-argument GetSalesInvoice overload, then loads the lines with
        /// GetSalesInvoiceLines and attaches them as InvoiceLines. If the header read fails, the
        /// line list is empty whenever the leftover id is not positive.
        /// </summary>
        public static ESN_SalesInvoice GetLiveSalesInvoiceByIDResponse(string customerNumber, string invoiceNumber)
        {
            ESN_SalesInvoice salesInvoice = GetSalesInvoice(customerNumber, invoiceNumber);

            List<ESN_SalesInvoiceDetail> salesInvoiceLine = GetSalesInvoiceLines(salesInvoice.InvoiceId);
            salesInvoice.InvoiceLines = salesInvoiceLine;
            return salesInvoice;
        }
    }
}
