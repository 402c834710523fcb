/*
 * Turns a customer payment into an accounts receivable receipt and posts it. AddARPayment loads
 * the first invoice, or the customer when no invoice is given, to fill the receipt header. It then
 * adds one deposit detail per invoice number and posts the receipt through CoAR. The result is
 * reported in an InsertInvoicePaymentResponse. Payment and PaymentStatus are plain holders whose
 * fields are all strings.
 */
using System.Linq;
using QuaroVik;
using System;
using System.Collections.Generic;
using DG.EA.BL;
using DG.DB.Utils;
using DG.DB;
using SolmeNo.Resources;

namespace SolmeNo
{
    /// <summary>
    /// The Payment object holds the details of a customer payment
    /// and posts it as an accounts receivable receipt.
    /// </summary>
    /// 
    public class ESN_InvoicePayment
    {
        public double Amount { get; set; }
        /// <summary>
        /// Invoices the payment is spread over, in list order; a non-empty InvoiceNumber is
        /// appended to it at the start of AddARPayment.
        /// </summary>
        public List<string> InvoiceNumbers { get; set; } = new List<string>();
        public DateTime CheckDate { get; set; }
        public string CheckNumber { get; set; }
        public DateTime PaymentDate { get; set; }
        /// <summary>
        /// Defaults to "CH", the only type that copies CheckDate and CheckNumber onto the receipt;
        /// "EFT" selects the EFT fields instead.
        /// </summary>
        public string PaymentType { get; set; } = "CH";

        /// <summary>
        /// When set, the whole payment is applied to this invoice, and the response reports
        /// overpayment or underpayment against it.
        /// </summary>
        public string InvoiceNumber { get; set; }
        public string EFTCashbookGL { get; set; }
        public string EFTReference { get; set; }
        public double EFTFee { get; set; }
        public string CustomerNumber { get; set; }



        /// <summary>
        /// Builds and posts the receipt. Any exception is caught and returned as IsSuccess false
        /// with the exception message, so callers must check the response rather than rely on an
        /// exception.
        /// </summary>
        public InsertInvoicePaymentResponse AddARPayment()
        {
            InsertInvoicePaymentResponse objResponse = new InsertInvoicePaymentResponse() { IsSuccess = true };
            try
            {
                if (!string.IsNullOrEmpty(InvoiceNumber)) { InvoiceNumbers.Add(InvoiceNumber); } //Add the single invoice number to the list

                #region Setup Common Objects
                string sMessages = "";                                                            // String to capture any messages on the validation of the payment.
                CoAR objAR = new CoAR();                                                // Accounts Receivable Object
                CoARReceipt objReceipt = new CoARReceipt();                         // Receipt object used to create the payment
                CoARInvoice objInvoice = new CoARInvoice();

                List<CoARInvoice> lstNumbers = new List<CoARInvoice>();               // List of invoices the payment is applied to
                // Holds the Due of the last invoice loaded in the loop; only the single-invoice
                // message uses it.
                currency cInvoiceTotal = 0;
                currency payAmount = currency.ConvertTo(Amount);
                currency cRemaining = payAmount;                                      // Part of the payment not yet applied to an invoice

                #endregion

                if (InvoiceNumbers.Count > 0)
                {
                    // The first invoice supplies the charge account information and the bill-to
                    // customer for the receipt header.
                    objInvoice.Load(CoARInvoice.GetIdForNumber(InvoiceNumbers.First()));
                }
                #region Setup Receipt
                objReceipt.ReceiptType = "R";
                objReceipt.ReceiptNumber = Core.GetRegCounterEZ(Core.REG_SUBKEY_ENUM.Connection, objReceipt.ReceiptType);
                objReceipt.CheckDate = (this.PaymentType == "CH") ? this.CheckDate : Basic.DateNull;
                objReceipt.CheckNumber = (this.PaymentType == "CH") ? this.CheckNumber : null;
                objReceipt.LoadChargeAccountInfoFromInvoiceID(objInvoice.InvoiceID);
                // Without invoice numbers, the customer is looked up by CustomerNumber instead.
                objReceipt.CustomerID = (InvoiceNumbers.Count > 0) ? objInvoice.BillToID : CoARCustomer.GetIdForNumber(CustomerNumber);
                objReceipt.Amount = payAmount;
                objReceipt.TransDate = this.PaymentDate;
                objReceipt.Method = this.PaymentType;
                // DatePeriod is derived from TransDate, and Period from DatePeriod, so these
                // assignments must stay after TransDate is set and in this order.
                objReceipt.DatePeriod = CoConnection.Instance.GL.MakeDatePeriod(CoDBUtilities.GL_GetPeriod(CoDBUtilities.GL_PERIOD_MODULE_ENUM.GL), objReceipt.TransDate);
                objReceipt.Period = CoConnection.Instance.GL.MakePostPeriod(CoDBUtilities.GL_GetPeriod(CoDBUtilities.GL_PERIOD_MODULE_ENUM.GL), objReceipt.DatePeriod);
                objReceipt.SetTransactionType();
                // EFT receipts post cash to the GL account looked up from EFTCashbookGL; other
                // types use the ARCashGLID setting.
                objReceipt.GLID = (this.PaymentType == "EFT") ? CoGLAccount.GetIDForNumber(this.EFTCashbookGL) : Convert.ToInt32(Core.GetRegValueEZ(Core.REG_SUBKEY_ENUM.Connection, "ARCashGLID"));
                objReceipt.UnappliedGLID = Convert.ToInt32(Core.GetRegValueEZ(Core.REG_SUBKEY_ENUM.Connection, "ARUnappliedGLID"));
                objReceipt.DivisionID = CoConnection.Instance.GL.Divisions.MainDivisionID;
                // Depends on DivisionID being set on the line before; any messages from the lookup
                // go into sMessages, which is returned if posting fails.
                objReceipt.BalanceSheetGroupID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupID(CoConnection.Instance.GL.Branches.DefaultBranchID, objReceipt.DivisionID, ref sMessages);
                objReceipt.EFTReference = (this.PaymentType == "EFT") ? this.EFTReference : "";
                objReceipt.Fee = (this.PaymentType == "EFT") ? currency.ConvertTo(this.EFTFee) : 0;
                // The fee account and department are read from the banking settings only for EFT;
                // other types get Basic.IDNull.
                objReceipt.FeeGLID = (this.PaymentType == "EFT") ? Convert.ToInt32(Core.GetRegValueEZ(Core.REG_SUBKEY_ENUM.Banking, "CBFeeGLID")) : Basic.IDNull;
                objReceipt.FeeDeptID = (this.PaymentType == "EFT") ? Convert.ToInt32(Core.GetRegValueEZ(Core.REG_SUBKEY_ENUM.Banking, "CBFeeDeptID")) : Basic.IDNull; ;
                #endregion
                foreach (String strNumber in this.InvoiceNumbers) // Loop Through Invoice Numbers, confirm the invoice could be found, and create the receipt invoice for the user.
                {

                    #region validation of invoice numbers
                    CoARInvoice objTmpInv = new CoARInvoice();
                    objTmpInv.Load(CoARInvoice.GetIdForNumber(strNumber));
                    objInvoice = objTmpInv;
                    lstNumbers.Add(objTmpInv);
                    // Due of this invoice, used to cap the amount applied to it.
                    cInvoiceTotal = objTmpInv.Due; // Update Variable being used for invoice amount overpaid or underpaid.
                    // With several invoices, the payment is applied greedily in list order. For
                    // example, a payment of 100 over invoices due 60 and 70 applies 60 and then
                    // 40, leaving 0.
                    currency cApplied = (!string.IsNullOrEmpty(InvoiceNumber))
                        ? payAmount
                        : ((cInvoiceTotal < cRemaining) ? cInvoiceTotal : cRemaining);
                    cRemaining = cRemaining - cApplied;
                    #endregion

                    #region Setup detail record
                    // One deposit detail is created per invoice and is linked to the receipt when
                    // it is added to Details.
                    CoShDepositDetail objDetail = objReceipt.CreateDepositDetail(true);
                    objDetail.ApplyToID = (InvoiceNumbers.Count > 0)
                        ? objTmpInv.InvoiceID
                        : Basic.IDNull;

                    // The remaining open amount passed here is the invoice's open amount minus the
                    // part of the receipt applied to this invoice.
                    objDetail.SetFromARInvoice(objReceipt.ReceiptType, objReceipt.Amount, objTmpInv.ReceivablePayable.OpenAmount - cApplied, objDetail.ApplyToID, objReceipt.CheckDate);
                    // The term discount GL account and department come from the connection
                    // settings and are copied onto both the application and the detail.
                    objDetail.ReceivablePayableApplication.TermDiscountGLID = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.Connection, "ARTermDiscountGLID");
                    objDetail.ReceivablePayableApplication.TermDiscountDeptID = Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.Connection, "ARTermDiscountDeptID");
                    objDetail.TermDiscountGLID = objDetail.ReceivablePayableApplication.TermDiscountGLID;
                    objDetail.TermDiscountDeptID = objDetail.ReceivablePayableApplication.TermDiscountDeptID;

                    // With a single InvoiceNumber the whole payment goes to that invoice.
                    // Otherwise each invoice is credited its due amount, limited to what remains
                    // of the payment.
                    objDetail.Amount = (!string.IsNullOrEmpty(InvoiceNumber))
                        ? payAmount
                        : cApplied;

                    objDetail.TaxAdjustment = false;

                    // The receivable application takes the negated discount and amount of the
                    // detail before they are spread across its distributions.
                    objDetail.ReceivablePayableApplication.TermDiscount = objDetail.TermDiscount * -1;
                    objDetail.ReceivablePayableApplication.Amount = objDetail.Amount * -1;
                    objDetail.ReceivablePayableApplication.DistributeAmountToDistributions(null);

                    objReceipt.Details.Add(objDetail);
                    #endregion
                }

                // A null ID from PostReceipt returns with IsSuccess false.
                if (objAR.PostReceipt(objReceipt) == Basic.IDNull)
                {
                    objResponse.IsSuccess = false;
                    objResponse.ResponseMessage = sMessages;
                    return objResponse;
                }
                else
                {
                    if (!string.IsNullOrEmpty(InvoiceNumber)) //Single invoice payment
                    {
                        // Positive means underpaid and negative means overpaid. For example, Due
                        // 80 with a payment of 100 gives -20, which is reported as overpaid by 20.
                        currency curOverpaidUnderpaid = cInvoiceTotal - payAmount;
                        objResponse.IsSuccess = true;
                        if (curOverpaidUnderpaid < 0)
                        {
                            objResponse.ResponseMessage = ResStrings.INVOICE_WAS_OVERPAID_BY + Math.Abs((double)curOverpaidUnderpaid).ToString();
                        }
                        else if (curOverpaidUnderpaid == 0)
                        {
                            objResponse.ResponseMessage = ResStrings.CASH_WAS_APPLIED;
                        }
                        else if (curOverpaidUnderpaid > 0)
                        {
                            objResponse.ResponseMessage = ResStrings.INVOICE_WAS_UNDERPAID_BY + Math.Abs((double)curOverpaidUnderpaid).ToString();
                        }
                    }
                    else
                    {
                        // Reports the invoice count and the payment minus the summed Due values
                        // loaded in the loop. For example, 100 against invoices due 60 and 70
                        // gives -30.
                        objResponse.ResponseMessage = string.Format(ResStrings.PAYMENT_WAS_APPLIED_TO_MULTIPLE_INVOICES, lstNumbers.Count, (payAmount - currency.ConvertTo(lstNumbers.Sum(x => (double)x.Due))));
                    }
                }
            }
            catch (Exception ex)
            {
                objResponse.IsSuccess = false;
                objResponse.ResponseMessage = ex.Message;
            }

            return objResponse;
        }
    }
    /// <summary>
    /// Result of AddARPayment; ResponseMessage carries either the outcome text or the error text.
    /// </summary>
    public class InsertInvoicePaymentResponse
    {
        public bool IsSuccess { get; set; }
        public string ResponseMessage { get; set; }
    }
}

namespace SolmeNo
{
    /// <summary>
    /// Used to establish the relationship of the success of an operation, 
    /// as well as any messages or numbers associated with the response
    /// </summary>
    [Serializable]
    public class PaymentStatus
    {
        public string _Status { get; set; } = string.Empty;
        public string _StatusDescription { get; set; } = string.Empty;
    }
}

namespace SolmeNo
{
    /// <summary>
    /// Payment values held as strings, including amounts and dates; no conversion to
    /// ESN_InvoicePayment is shown here.
    /// </summary>
    public class Payment
    {
        public List<string> InvoiceNumbers { get; set; }
        public string PaymentType { get; set; }
        public string PaymentDate { get; set; }
        public string PaymentAmount { get; set; }
        public string CheckNumber { get; set; }
        public string CheckDate { get; set; }
        public string CustomerNumber { get; set; }

        //EFT specific
        public string EFTCashbookGL { get; set; }
        public string EFTReference { get; set; }
        /// <summary>
        /// Used together with EFTCashbookGL and EFTReference only for EFT payments.
        /// </summary>
        public string EFTFee { get; set; }

    }
}
