// Stand-in for the e-automate business layer (DG.EA.BL), the ERP's own library, which is not served.
// Used by 013 CoAPVoucherProcessor (TaxEngine.CalcTax) and by the tax engines of 002 quateMex.
// The ERP's tax entry point: it loads the tax engine plug-ins from quateMex.dll by class name
// through DG.Utils.LBI.AssemblyLoader. A document whose tax code is the selected engine's goes to
// that engine; any other goes to the built-in DORRORELTaxEngine. The selected engine's class name
// is the company registry value "TaxEngine" under the tax options key (USR_TAX).
using DG.DB;
using DG.DB.Utils;
using DG.Utils.LBI;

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

        private const string EngineAssembly = "quateMex";
        private static ITaxEngine _builtIn;
        private static ITaxEngine _selected;

        /// <summary>
        /// Creates the engine class of that short name; null when quateMex has no such class.
        /// </summary>
        public static ITaxEngine Load(string sClassName)
        {
            return (ITaxEngine)AssemblyLoader.GetAssemblyObject(EngineAssembly, sClassName);
        }

        private static ITaxEngine Loaded(ref ITaxEngine engine, string sClassName)
        {
            if (engine == null && !string.IsNullOrEmpty(sClassName))
            {
                engine = Load(sClassName);
                engine.PropertiesLoad();
            }
            return engine;
        }

        /// <summary>
        /// The engine configured in the tax options, or null when none is.
        /// </summary>
        public static ITaxEngine Selected
        {
            get { return Loaded(ref _selected, Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.USR_TAX, "TaxEngine")); }
        }

        public static ITaxEngine EngineFor(CoDGInvoiceBase oInvoice)
        {
            ITaxEngine selected = Selected;
            return selected != null && oInvoice.TaxCodeID == selected.TaxCodeID ? selected : Loaded(ref _builtIn, "DORRORELTaxEngine");
        }

        public static currency CalcTax(object oInvoice)
        {
            return (currency)EngineFor((CoDGInvoiceBase)oInvoice).CalcTax(oInvoice);
        }

        public static void CommitTax(object oInvoice, bool bRollback)
        {
            EngineFor((CoDGInvoiceBase)oInvoice).CommitTax(oInvoice, bRollback);
        }

        /// <summary>
        /// Only the selected engine keeps temporary documents to cancel.
        /// </summary>
        public static void CancelTax(string sTempTransNumber, string sCompanyCode)
        {
            Selected.CancelTax(sTempTransNumber, sCompanyCode);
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
