// Stand-in for the ERP's business layer (DG.EA.BL), which is not served.
// Used by the tax engines of quateMex: the tax modules they name and the module of a
// document. The ERP itself loads the engines from quateMex.dll by class name.

namespace DG.EA.BL
{
    public static class TaxEngine
    {
        /// <summary>
        /// The two spellings the engines use name the same modules.
        /// </summary>
        public enum TaxModule
        {
            eAR, eSO, eSOFulfill, eSC, eSCBill, eAP, ePO,
            AR = eAR, SO = eSO, SOF = eSOFulfill, SC = eSC, SCInvoice = eSCBill, AP = eAP, PO = ePO
        }

        public static TaxModule InvoiceTaxModuleGet(CoDGInvoiceBase oInvoice)
        {
            if (oInvoice is CoSOFulfill) return TaxModule.eSOFulfill;
            if (oInvoice is CoSOOrder || oInvoice is CoSOQuote) return TaxModule.eSO;
            if (oInvoice is CoSCQReport) return TaxModule.eSC;
            if (oInvoice is CoSCBillingBase) return TaxModule.eSCBill;
            if (oInvoice is CoAPVoucher) return ((CoAPVoucher)oInvoice).Module == "P/O" ? TaxModule.ePO : TaxModule.eAP;
            return TaxModule.eAR;
        }
    }
}
