// Stand-in for the ERP's business layer (DG.EA.BL), which is not served.
// Used by SolmeNo Payment.cs (AR receipts) and JALDETIX_VendorPayment.cs (AP payments), whose
// payment details ESNService reads back, and by the tax engines of quateMex (client registry,
// customer, warehouse, branch and balance-sheet-group lookups).
// The receipt, payment and deposit-detail objects hold what the callers set. The GL branches are
// those the ERP loaded (whoever hosts the engines adds them); a balance-sheet group follows from
// a branch and division. GL periods, the default branch, the main division and posting are the
// ERP's own ledger work: they are refused with a NotSupportedException, which the callers report
// as a failed payment.
using System;
using System.Collections.Generic;
using DG.DB;

namespace DG.EA.BL
{
    public class CoDBUtilities
    {
        public enum GL_PERIOD_MODULE_ENUM { GL, PM_VALUE_AP }

        public static int GL_GetPeriod(GL_PERIOD_MODULE_ENUM module) { throw Lookup.NotHere("The GL period"); }

        public static CoClientRegistry ClientRegistry { get; } = new CoClientRegistry();
    }

    public class CoConnection
    {
        public static CoConnection Instance { get; } = new CoConnection();
        public CoGL GL { get; } = new CoGL();
        public CoAR AR { get; } = new CoAR();
        public CoIC IC { get; } = new CoIC();
    }

    public class CoGL
    {
        public CoGLDivisions Divisions { get; } = new CoGLDivisions();
        public CoGLBranches Branches { get; } = new CoGLBranches();
        public CoGLBalanceSheetGroups BalanceSheetGroups { get; } = new CoGLBalanceSheetGroups();

        public int GL_GetPeriod(CoDBUtilities.GL_PERIOD_MODULE_ENUM module) { return CoDBUtilities.GL_GetPeriod(module); }
        public int MakeDatePeriod(int period, DateTime date) { throw Lookup.NotHere("The GL date period"); }
        public int MakePostPeriod(int period, int datePeriod) { throw Lookup.NotHere("The GL posting period"); }
    }

    public class CoGLDivisions
    {
        public int MainDivisionID { get { throw Lookup.NotHere("The main GL division"); } }
    }

    /// <summary>
    /// The GL branches the ERP loaded; an unknown branch gives null.
    /// </summary>
    public class CoGLBranches : List<CoGLBranch>
    {
        public int DefaultBranchID { get { throw Lookup.NotHere("The default GL branch"); } }
        public CoGLBranch GetBranch(int branchID) { return Find(b => b.BranchID == branchID); }
    }

    /// <summary>
    /// One group for each branch and division, numbered "branch-division"; its ID is its place
    /// in the order asked for, from 1.
    /// </summary>
    public class CoGLBalanceSheetGroups
    {
        private readonly List<CoGLBalanceSheetGroup> _groups = new List<CoGLBalanceSheetGroup>();

        public int GetBalanceSheetGroupID(int branchID, int divisionID, ref string messages) { return GetBalanceSheetGroupIDOrThrow(branchID, divisionID, null); }

        public int GetBalanceSheetGroupIDOrThrow(int branchID, int divisionID, string caller)
        {
            string sNumber = branchID + "-" + divisionID;
            lock (_groups)
            {
                int i = _groups.FindIndex(g => g.BalanceSheetGroupNumber == sNumber);
                if (i < 0)
                    _groups.Add(new CoGLBalanceSheetGroup { BalanceSheetGroupNumber = sNumber });
                return (i < 0 ? _groups.Count - 1 : i) + 1;
            }
        }

        public CoGLBalanceSheetGroup GetBalanceSheetGroup(int balanceSheetGroupID)
        {
            lock (_groups) return _groups[balanceSheetGroupID - 1];
        }
    }

    public class CoAR
    {
        public int PostReceipt(CoARReceipt receipt) { throw Lookup.NotHere("Posting an AR receipt"); }
        public CoARCustomers Customers { get; } = new CoARCustomers();
    }

    public class CoAP
    {
        public int PostPayment(CoAPPayment payment) { throw Lookup.NotHere("Posting an AP payment"); }
    }

    // What a receipt and a payment share: the deposit header and its details.
    public abstract class CoShDeposit
    {
        public DateTime CheckDate { get; set; }
        public string CheckNumber { get; set; }
        public DateTime TransDate { get; set; }
        public int DatePeriod { get; set; }
        public int Period { get; set; }
        public string Method { get; set; }
        public currency Amount { get; set; }
        public int GLID { get; set; }
        public int UnappliedGLID { get; set; }
        public int DivisionID { get; set; }
        public int BalanceSheetGroupID { get; set; }
        public string EFTReference { get; set; }
        public CoShDepositDetails Details { get; } = new CoShDepositDetails();

        public CoShDepositDetail CreateDepositDetail(bool isNew) { return new CoShDepositDetail(); }
    }

    public class CoARReceipt : CoShDeposit
    {
        public string ReceiptType { get; set; }
        public string ReceiptNumber { get; set; }
        public int CustomerID { get; set; }
        public currency Fee { get; set; }
        public int FeeGLID { get; set; }
        public int FeeDeptID { get; set; }

        public void LoadChargeAccountInfoFromInvoiceID(int invoiceID) { }
        public void SetTransactionType() { }
    }

    public class CoAPPayment : CoShDeposit
    {
        public string PaymentType { get; set; }
        public string PaymentNumber { get; set; }
        public string Description { get; set; }
        public int VendorID { get; set; }
        public string CardNumber { get; set; }
        public string BnCdNumber { get; set; }
        public DateTime CardExpDate { get; set; }
        public int AppliedID { get; set; }
        public int BranchID { get; set; }
    }

    public class CoShDepositDetails : List<CoShDepositDetail>
    {
        public void Remove(int index) { RemoveAt(index); }
    }

    public class CoShDepositDetail
    {
        public int ApplyToID { get; set; }
        public string InvoiceNumber { get; set; }
        public currency Amount { get; set; }
        public currency Total { get; set; }
        public currency InvoiceDue { get; set; }
        public currency TermDiscount { get; set; }
        public int TermDiscountGLID { get; set; }
        public int TermDiscountDeptID { get; set; }
        public bool TaxAdjustment { get; set; }
        public CoARAPReceivablePayableApplication ReceivablePayableApplication { get; } = new CoARAPReceivablePayableApplication();

        public void SetFromARInvoice(string receiptType, currency amount, currency openAmount, int invoiceID, DateTime date)
        {
            ApplyToID = invoiceID;
            Total = amount;
            InvoiceDue = openAmount;
        }

        public void SetFromAPVoucher(string paymentType, currency total, currency due, int voucherID, DateTime date)
        {
            ApplyToID = voucherID;
            Total = total;
            InvoiceDue = due;
        }
    }

    public class CoARAPReceivablePayableApplication
    {
        public int ApplyToReceivablePayableID { get; set; }
        public currency ApplyToOpenAmount { get; set; }
        public currency Amount { get; set; }
        public currency TotalAppliedToMe { get; set; }
        public currency TermDiscount { get; set; }
        public int TermDiscountGLID { get; set; }
        public int TermDiscountDeptID { get; set; }

        // Spreading an amount over GL distributions and installments is ledger work of the ERP.
        public void DistributeAmountToDistributions(object distributions) { }
        public void CalcInstallmentAmountsFromApplyToReceivablePayable(ref bool ignoreInvalidSum) { }
    }
}
