/*
 * Records an accounts-payable payment to a vendor and spreads it over that vendor's vouchers.
 * AddAPPayment fills a CoAPPayment header from the instance properties and registry settings. It
 * turns each vendor invoice number into a voucher ID through GetVoucherIDForVendorInvoiceNumber
 * and hands the comma-joined IDs to ApplyPaymentDetails. That method builds a two-result query
 * that AutoAddInvoices reads: the first set creates one detail per voucher, and the second walks
 * schedule lines in due-date order, spending the payment amount until it runs out. The filled
 * payment is then posted, and the outcome comes back in an InsertVendorPaymentResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.EA.BL;
using System.Data;
using DG.DB;
using DG.EA;
using DG.DB.Utils;

namespace SolmeNo
{
    /// <summary>
    /// The instance properties must be set before AddAPPayment is called, because the private
    /// helpers read VendorID from the instance rather than taking it as a parameter.
    /// </summary>
    public class ESN_VendorPayment
    {
        /// <summary>
        /// IsSuccess is true, with the payment attached, only when PostPayment returns a real ID. A
        /// post that returns IDNull yields IsSuccess false and no message. Any exception, including
        /// one from a null VendorInvoiceNumbers list, is caught and its message is returned. A null
        /// overrideMethod defaults to check ("CH"), and an overrideGLID of 0 keeps the
        /// cash-disbursement GL account from the registry.
        /// </summary>
        public InsertVendorPaymentResponse AddAPPayment(int overrideGLID, string overrideMethod) {
            var ret = new InsertVendorPaymentResponse();

            try {
                var oConnection = new CoAP();
                CoAPPayment oPayment = new CoAPPayment();
                oPayment.PaymentType = "P";
                oPayment.Description = Description;
                oPayment.CheckNumber = "";
                oPayment.CheckDate = CheckDate;
                oPayment.VendorID = VendorID;
                oPayment.TransDate = DateTime.Now;
                // Both periods derive from the AP module's current GL period and today's
                // TransDate, so DatePeriod must be set before Period is computed from it.
                oPayment.DatePeriod = CoConnection.Instance.GL.MakeDatePeriod(CoConnection.Instance.GL.GL_GetPeriod(CoDBUtilities.GL_PERIOD_MODULE_ENUM.PM_VALUE_AP), oPayment.TransDate);
                oPayment.Period = CoConnection.Instance.GL.MakePostPeriod(CoConnection.Instance.GL.GL_GetPeriod(CoDBUtilities.GL_PERIOD_MODULE_ENUM.PM_VALUE_AP), oPayment.DatePeriod);
                oPayment.Method = overrideMethod ?? "CH";
                // Draws the next number from the cash-disbursement registry counter for payment
                // type "P".
                oPayment.PaymentNumber = Core.GetRegCounterEZ(Core.REG_SUBKEY_ENUM.CSHDSB_KEY_ENUM, oPayment.PaymentType);
                oPayment.CardNumber = "";
                oPayment.BnCdNumber = "";
                oPayment.CardExpDate = Basic.DateNull;
                oPayment.Amount = this.Amount;
                oPayment.GLID = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.CSHDSB_KEY_ENUM, "APCashDisbGLID");
                oPayment.UnappliedGLID = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.CSHDSB_KEY_ENUM, "APUnappliedGLID");
                oPayment.AppliedID = Basic.IDNull;
                oPayment.EFTReference = "";
                oPayment.BranchID = CoConnection.Instance.GL.Branches.DefaultBranchID;
                oPayment.DivisionID = CoConnection.Instance.GL.Divisions.MainDivisionID;
                string BSGName = "";
                // The balance sheet group is looked up from the default branch and main division
                // assigned just above, so those two lines must come first.
                int BSGID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupID(oPayment.BranchID, oPayment.DivisionID, ref BSGName);
                oPayment.BalanceSheetGroupID = BSGID;

                // CheckNumber doubles as the reference: check payments store it as the check
                // number, EFT payments store it as the EFT reference, and any other method leaves
                // both blank.
                if (oPayment.Method == "CH") {
                    oPayment.CheckNumber = this.CheckNumber;
                }
                if (oPayment.Method == "EFT") {
                    oPayment.EFTReference = this.CheckNumber;
                }
                if (overrideGLID != 0) { oPayment.GLID = overrideGLID; }

                var invoiceIDs = new List<int>();
                // Invoice numbers that match no unheld voucher for this vendor come back as IDNull
                // and are dropped, so the ID list can be shorter than the input.
                foreach (string invoiceNumber in VendorInvoiceNumbers) {
                    var InvoiceID = GetVoucherIDForVendorInvoiceNumber(invoiceNumber);
                    if (InvoiceID != Basic.IDNull) {
                        invoiceIDs.Add(InvoiceID);
                    }
                }
                string strInvoiceIDs = string.Join(",", invoiceIDs);
                
                // The full Amount is the spending limit for the allocation; detail lines it leaves
                // at zero are dropped before posting.
                var newPayment = ApplyPaymentDetails(oPayment, strInvoiceIDs, (double)Amount);

                if (oConnection.PostPayment(newPayment) != Basic.IDNull) {
                    ret.IsSuccess = true;
                    ret.Payment = newPayment;
                }
                return ret;

            } catch (Exception ex) {
                ret.IsSuccess = false;
                ret.ResponseMessage = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Returns VoucherID from the result for this vendor's invoice number among vouchers with
        /// no hold code, or IDNull when ExecuteSQLStringWithRs reports failure. The results are
        /// closed whether it returns or throws.
        /// </summary>
        private int GetVoucherIDForVendorInvoiceNumber(string VendorInvoiceNumber) {
            Results oResults = null;
            try {
                SQLString sq = new SQLString();
                sq.Append(@"SELECT v.VoucherID
                        FROM APVouchers v
                        WHERE v.VendorID = [@VendorID]
                            AND v.InvoiceNumber = [@VendorInvoiceNumber]
                            AND v.OnHoldCodeID IS NULL");
                sq.addID("@VendorID", this.VendorID);
                sq.addString("@VendorInvoiceNumber", VendorInvoiceNumber);

                if (Connection.ExecuteSQLStringWithRs(sq, out oResults)) {
                    return oResults.FieldValueID("VoucherID");
                }
                return Basic.IDNull;
            } finally {
                Connection.CloseResults(oResults);
            }
        }

        /// <summary>
        /// Builds the two-result query that AutoAddInvoices expects and runs it with the amount
        /// cutoff on, so the allocation spends at most calcAmount across all the listed vouchers.
        /// </summary>
        private CoAPPayment ApplyPaymentDetails(CoAPPayment payment, string VoucherList, double calcAmount) {
            SQLString sq = null;
            CoAPPayment oPayment = new CoAPPayment();

            try {
                sq = new SQLString();
                // The temp table keeps only this vendor's listed vouchers that still have a
                // nonzero Due and no hold code. The first result set lists them earliest due date
                // first. The second gives what can be paid on each: one row per schedule
                // installment for type 'I' vouchers and the whole Due for other types. It is
                // ordered by due date, and among equal dates the installment matching the
                // voucher's own due date comes first.
                sq.Append(@"
                        DECLARE @temp TABLE(VoucherID INT NOT NULL)

	                    INSERT INTO @temp
	                    SELECT v.VoucherID
	                    FROM APVouchers v
	                    WHERE v.Due <> 0 
                            AND v.VendorID = [@VendorID]
                            AND v.VoucherID in ([@VoucherList])
                            AND v.OnHoldCodeID IS NULL

                        SELECT v.VoucherID, 
		                    v.OnHoldCodeID,
		                    v.Due
                        FROM @temp t
                        INNER JOIN APVouchers v ON v.VoucherID = t.VoucherID
                        ORDER BY v.DueDate ASC

	                    SELECT v.ReceivablePayableID, 
		                    Amount = CASE WHEN LTRIM(RTRIM(v.Type)) = 'I' THEN s.Amount ELSE v.Due END
	                    FROM @temp t
	                    INNER JOIN APVouchers v ON v.VoucherID = t.VoucherID
	                    LEFT JOIN ARAPSchedule s ON s.ReceivablePayableID = v.ReceivablePayableID
                        ORDER BY CASE WHEN LTRIM(RTRIM(v.Type)) = 'I' THEN s.DueDate ELSE v.DueDate END ASC, 
                            CASE WHEN s.DueDate = v.DueDate THEN 1 ELSE 2 END ASC");
                sq.addID("@VendorID", VendorID);
                // VoucherList is the comma-joined ID string built in AddAPPayment and fills the IN
                // (...) clause.
                sq.addPreparedString("@VoucherList", Basic.PrepareStringSQL(VoucherList));
                //Apply the payment app to the payment.
                oPayment = AutoAddInvoices(sq, true, (currency)calcAmount, payment);
                CalcTotals(oPayment, (currency)calcAmount);
            } catch (Exception) {
                throw;
            }
            return oPayment; 
        }

        public CoShDepositDetails Details = new CoShDepositDetails();

        /// <summary>
        /// Rebuilds _oPayment.Details from the query and returns the same payment object. With
        /// bUseAmountCutoff, the first pass only creates zero-amount details, and a second pass
        /// over the schedule rows spends cAmountCutoff. Without it, each detail gets its full Due
        /// and is distributed at once, and the second result set is never read.
        /// </summary>
        private CoAPPayment AutoAddInvoices(SQLString sq, bool bUseAmountCutoff, currency cAmountCutoff, CoAPPayment _oPayment) {
            Results oResults = null;
            currency AmountForTransaction = 0;
            currency invoiceTotal = 0;

            try {
                //Only have cAmount cutoff if this is a payment.  They can't overpay!
                AmountForTransaction = cAmountCutoff;

                //Remove all of the details.
                _oPayment.Details.Clear();

                if (Connection.ExecuteSQLStringWithRs(sq, out oResults)) {
                    int TermDiscountGLID = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.AP_KEY_ENUM, "APTermDiscountGLID");
                    int TermDiscountDeptID = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.AP_KEY_ENUM, "APTermDiscountDeptID");

                    bool bInvoicesOnHold = false;
                    currency invoiceDue = 0;
                    currency invoiceTerms = 0;

                    //Load up the old details.
                    while (oResults.HasMoreRecords()) {
                        // A held voucher gets no detail; in cutoff mode it also disables the whole
                        // allocation pass and the zero-amount cleanup below.
                        if (!Convert.IsDBNull(oResults.FieldValue("OnHoldCodeID")) == true) {
                            bInvoicesOnHold = true;
                        } else {
                            CoShDepositDetail oDetail = _oPayment.CreateDepositDetail(true);

                            // In cutoff mode invoiceDue and invoiceTotal stay 0, so
                            // SetFromAPVoucher receives zeros; otherwise invoiceTotal is a running
                            // sum of Due over the vouchers read so far.
                            if (!bUseAmountCutoff) {
                                invoiceDue = oResults.FieldValueCurrency("Due");
                                invoiceTotal += invoiceDue;
                            }
                            oDetail.SetFromAPVoucher(_oPayment.PaymentType,
                                invoiceTotal,
                                invoiceDue,
                                oResults.FieldValueID("VoucherID"),
                                DateTime.Now);

                            //Apply full amount due unless payment exceeded total...
                            oDetail.ReceivablePayableApplication.ApplyToOpenAmount = oDetail.InvoiceDue;

                            oDetail.TermDiscountGLID = TermDiscountGLID;
                            oDetail.TermDiscountDeptID = TermDiscountDeptID;

                            if (bUseAmountCutoff) {	//Only have cAmount cutoff if this is a payment.  They can't overpay!
                                oDetail.Amount = 0;
                                oDetail.ReceivablePayableApplication.Amount = 0;
                                // TotalAppliedToMe starts as the part of the voucher already
                                // settled, which is Total minus InvoiceDue as set by
                                // SetFromAPVoucher. The allocation pass uses it to skip
                                // installments that earlier applications already cover.
                                oDetail.ReceivablePayableApplication.TotalAppliedToMe = oDetail.Total - oDetail.InvoiceDue;
                            } else {
                                oDetail.ReceivablePayableApplication.DistributeAmountToDistributions(null);
                            }

                            _oPayment.Details.Add(oDetail);
                        }
                        oResults.MoveNext();
                    }

                    if (bUseAmountCutoff && !bInvoicesOnHold) {	//Only have cAmount cutoff if this is a payment.  They can't overpay!
                        //Apply applies to amounts.
                        oResults.NextResults();
                        while (oResults.HasMoreRecords()) {

                            int applyToReceivablePayableID = oResults.NZFieldValueInt("ReceivablePayableID");
                            // Schedule amounts come back positive, the same sign as
                            // TotalAppliedToMe and Amount on the application. Both are
                            // compared against this value below.
                            currency scheduleAmount = oResults.FieldValueCurrency("Amount");


                            for (int x = 0; x < _oPayment.Details.Count; x++) {
                                CoARAPReceivablePayableApplication oApplication = _oPayment.Details[x].ReceivablePayableApplication;

                                if (oApplication.ApplyToReceivablePayableID == applyToReceivablePayableID) {
                                    // An installment no larger than the carried-over applied
                                    // amount counts as already paid. It is subtracted so the
                                    // remainder carries to this voucher's next installment.
                                    if ((double)oApplication.TotalAppliedToMe >= (double)scheduleAmount) {
                                        oApplication.TotalAppliedToMe -= scheduleAmount;
                                        //this apply to was completely applied.
                                        break;
                                    } else {//Part payment
                                        // Example: Total 300 and InvoiceDue 200 give
                                        // TotalAppliedToMe 100. With installments of 150 and 150,
                                        // TermDiscount 0 and a budget of 120, the first row leaves
                                        // 50 open; the budget covers it, so Amount becomes 50 and
                                        // the budget 70. The second row has 150 open, but only 70
                                        // remains, so Amount becomes 120, the budget reaches 0,
                                        // and the detail Amount ends at -120.
                                        invoiceTerms = scheduleAmount - oApplication.TotalAppliedToMe;
                                        currency invoiceDist = 0;

                                        //terms are also applied to the amount column.
                                        if ((double)(AmountForTransaction - (invoiceTerms - oApplication.TermDiscount)) > 0) {
                                            invoiceDist = invoiceTerms - oApplication.TermDiscount;

                                        } else {
                                            invoiceDist = AmountForTransaction;
                                        }

                                        //Apply the max amount due for the application.
                                        if ((double)(invoiceDist + oApplication.Amount) > (double)_oPayment.Details[x].InvoiceDue) {
                                            invoiceDist = _oPayment.Details[x].InvoiceDue - oApplication.Amount;
                                        }

                                        oApplication.Amount += invoiceDist;
                                        // This installment uses up the whole carried-over credit,
                                        // so later installments of the same voucher start from
                                        // zero.
                                        oApplication.TotalAppliedToMe = 0;
                                        AmountForTransaction -= invoiceDist;
                                        oApplication.DistributeAmountToDistributions(null);

                                        //set the dep Amount to the amount of the application.
                                        _oPayment.Details[x].Amount = -oApplication.Amount;
                                        break;
                                    }
                                }
                            }//For x
                            // Stops reading schedule rows once the budget is spent; vouchers not
                            // reached keep zero amounts and are removed below.
                            if (AmountForTransaction == 0) {
                                break;
                            }
                            oResults.MoveNext();
                        }//while oResults
                        // Remove all the 0 amount invoices - for some reason if they are in the array it generates an error when the deposit posts.
                        for (int i = _oPayment.Details.Count - 1; i >= 0; i--) {
                            if (_oPayment.Details[i].Amount == 0) { _oPayment.Details.Remove(i); }
                        }
                    }//If bUseAmountCutoff
                }

                //Make sure the installment amounts and the schedule line amounts are sysnced.
                for (int x = 0; x < _oPayment.Details.Count; x++) {
                    bool bIgnoreInvalidSum = false;
                    _oPayment.Details[x].ReceivablePayableApplication.CalcInstallmentAmountsFromApplyToReceivablePayable(ref bIgnoreInvalidSum);
                }

                Connection.CloseResults(oResults);
            } catch (Exception) {
                throw;
            }
            return _oPayment;
        }

        /// <summary>
        /// Negates the detail amounts back to positive, sums them, and returns how much of
        /// calcAmount was not applied; for example, a payment of 120 with details of -50 and -40
        /// returns 30.
        /// </summary>
        private currency CalcTotals(CoAPPayment _oPayment, currency calcAmount) {
            currency detailAmtTotal = 0;

            for (int Index = 0; Index < _oPayment.Details.Count; Index++) {
                CoShDepositDetail oDetail = _oPayment.Details[Index];

                detailAmtTotal += (-oDetail.Amount);
            }

            return calcAmount - detailAmtTotal;
        }

        /// <summary>
        /// Inputs read by AddAPPayment and its helpers: VendorID scopes every voucher lookup, and
        /// Amount is the total to spend.
        /// </summary>
        public DateTime CheckDate { get; set; }
        public string CheckNumber { get; set; }
        public int VendorID { get; set; }
        public List<string> VendorInvoiceNumbers { get; set; }
        public string Description { get; set; }
        public currency Amount { get; set; }
    }

    /// <summary>
    /// IsSuccess and Payment are set only after a successful post, and ResponseMessage is filled
    /// only when an exception was caught.
    /// </summary>
    public class InsertVendorPaymentResponse {
        public bool IsSuccess { get; set; }
        public string ResponseMessage { get; set; }
        public CoAPPayment Payment { get; set; }
    }

}
