/*
 * Connects invoice tax calculation to the AvaTax web service and keeps this engine's settings,
 * stored as company-level registry values, for the settings UI, which can also test a connection
 * or open the admin console. CalcTax gathers header and basis lines through TaxUtils into a
 * per-call taxables object, with AddBasisLine filling each line's tax category and usage type. It
 * then sends one GetTax request, merges the returned jurisdiction details and hands them back to
 * TaxUtils with this engine as result handler. ProcessResultDetail maps each merged detail onto a
 * stored tax detail, creating tax authorities as needed. CommitTax later posts the document under
 * its final reference number or cancels it on rollback, and CancelTax cancels by the temporary
 * number alone. A failed service result becomes an exception listing every message summary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using Avalara.AvaTax.Adapter;
using Avalara.AvaTax.Adapter.TaxService;
using Avalara.AvaTax.Adapter.AddressService;
using DG.EA.BL;
using DG.DB;
using DG.Exceptions;
using DG.Common.Utils.JSON;
using DG.DB.Utils;
using DG.Environment;
using DG.Resources;
using DG.Utils;

namespace cyriVan
{
    /// <summary>
    /// One object plays the tax engine, basis handler and result handler roles, so the instance
    /// that calculates tax also receives the basis lines and per-detail callbacks. The taxables and
    /// _oInvoice fields carry state from one CalcTax call into those callbacks, and each CalcTax
    /// overwrites them.
    /// </summary>
    public class AvaTaxEngine : DG.Utils.LBI.ITaxEngine, TaxUtils.IBasisHandler, TaxUtils.IResultHandler
    {
        #region ITaxEngine implementation

        /// <summary>
        /// Avalara engine properties
        /// </summary>
        public class AvaProperties : DG.Utils.LBI.TaxEnginePropertiesBase
        {
            /// <summary>
            /// These defaults stay in place until PropertiesLoad or SetValue replaces them; the
            /// integration starts disabled, with tracing off and the result window shown.
            /// </summary>
            private String _TaxLiabilityGLAccount = "";
            private String _Url = "https://development.avalara.net/";
            private String _Account = "YOUR_AVALARA_ACCOUNT";
            private String _License = "YOUR_AVALARA_LICENSE";
            private Boolean _Enabled = false;
            private Boolean _Trace = false;
            private Boolean _bHideTaxResultWindow = false;

            /// <summary>
            /// Shallow copy
            /// </summary>
            /// <returns></returns>
            public AvaProperties Clone()
            {
                // MemberwiseClone copies each field, and every field is a string or Boolean, so
                // the clone can be edited without touching the original.
                return (AvaProperties)this.MemberwiseClone();
            }

            public Boolean Enabled { get { return _Enabled; } set { _Enabled = value; } }
            public Boolean Trace { get { return _Trace; } set { _Trace = value; } }
            public String TaxLiabilityGLAccount { get { return _TaxLiabilityGLAccount; } set { _TaxLiabilityGLAccount = value; } }
            public String Url { get { return _Url; } set { _Url = value; } }
            public String Account { get { return _Account; } set { _Account = value; } }
            public String License { get { return _License; } set { _License = value; } }
            public Boolean HideTaxResultWindow { get { return this._bHideTaxResultWindow; } set { this._bHideTaxResultWindow = value; } }

            /// <summary>
            /// Gives the settings UI access by name. Names must match the property names exactly
            /// and are case-sensitive; an unknown name returns null rather than throwing.
            /// </summary>
            public override object GetValue(string sName)
            {
                switch (sName)
                {
                    case "License":
                        return License;
                    case "Account":
                        return Account;
                    case "Url":
                        return Url;
                    case "Trace":
                        return Trace;
                    case "Enabled":
                        return Enabled;
                    case "TaxLiabilityGLAccount":
                        return TaxLiabilityGLAccount;
                    case "HideTaxResultWindow":
                        return HideTaxResultWindow;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// The value is cast to the property's type, so passing a string for "Trace", for
            /// example, throws InvalidCastException; an unknown name is ignored without error.
            /// </summary>
            public override void SetValue(string sName, object value)
            {
                switch (sName)
                {
                    case "License":
                        License = (String)value;
                        break;
                    case "Account":
                        Account = (String)value;
                        break;
                    case "Url":
                        Url = (String)value;
                        break;
                    case "Trace":
                        Trace = (Boolean)value;
                        break;
                    case "Enabled":
                        Enabled = (Boolean)value;
                        break;
                    case "TaxLiabilityGLAccount":
                        TaxLiabilityGLAccount = (String)value;
                        break;
                    case "HideTaxResultWindow":
                        HideTaxResultWindow = (Boolean)value;
                        break;
                }
            }
        } // end AvaProperties class

        /// <summary>
        /// These are the live settings behind every service call, trace decision and GL fallback;
        /// PropertiesSave replaces them wholesale, and Properties hands out only clones.
        /// </summary>
        private AvaProperties _properties = new AvaProperties();

        /// <summary>
        /// Load any persisted values for the properties
        /// </summary>
        public void PropertiesLoad()
        {
            // Each setting has its own value under the company subkey; these names must stay
            // identical to the ones PropertiesSave writes, or a saved value won't load back.
            _properties.Url = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaUrl");
            _properties.Account = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaAccount");
            _properties.License = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaLicense");
            _properties.Enabled = Core.NZGetRegValueEZBool(Core.REG_SUBKEY_ENUM.CompanyID, "AvaEnabled");
            _properties.HideTaxResultWindow = Core.NZGetRegValueEZBool(Core.REG_SUBKEY_ENUM.CompanyID, "AvaHideTaxResultWindow");
            _properties.Trace = Core.NZGetRegValueEZBool(Core.REG_SUBKEY_ENUM.CompanyID, "AvaTrace");
            _properties.TaxLiabilityGLAccount = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaTaxLiabilityGLAccount");
        }


        /// <summary>
        /// Save any properties
        /// </summary>
        public void PropertiesSave(object props)
        {
            // Keeps the passed object itself, not a copy, as the live settings; the cast throws
            // InvalidCastException when props is not an AvaProperties.
            _properties = (AvaProperties)props;

            // Uses the same key names that PropertiesLoad reads.
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaUrl", _properties.Url);
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaAccount", _properties.Account);
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaLicense", _properties.License);
            Core.SetRegValueEZBool(Core.REG_SUBKEY_ENUM.CompanyID, "AvaEnabled", _properties.Enabled);
            Core.SetRegValueEZBool(Core.REG_SUBKEY_ENUM.CompanyID, "AvaHideTaxResultWindow", _properties.HideTaxResultWindow);
            Core.SetRegValueEZBool(Core.REG_SUBKEY_ENUM.CompanyID, "AvaTrace", _properties.Trace);
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.CompanyID, "AvaTaxLiabilityGLAccount", _properties.TaxLiabilityGLAccount);
        }


        /// <summary>
        /// Get properties reference.
        ///     The ui will use this object to get/put property settings for this engine.
        ///     This is the engine's particular settings.  Must be derived from TaxEnginePropertiesBase class.
        /// </summary>
        public DG.Utils.LBI.ITaxEngineProperties Properties
        {
            // A fresh clone on every read keeps UI edits off the live settings until they are
            // passed to PropertiesSave.
            get { return _properties.Clone(); }
        }


        /// <summary>
        /// action buttons to show on ui, verbs the engine can handle
        /// </summary>
        public string[] Verbs
        {
            // Each string must match a case in OnVerb; a new array is built on every read.
            get { return new string[] { "TestConnection", "OpenAdminConsole" }; }
        }


        /// <summary>
        /// Peform action for supplied verb using given properties.
        ///     Will only receive verbs that are supported i.e. verbs array property above
        /// </summary>
        /// <returns>A general text response to the verb if appropriate, can be null too</returns>
        public string OnVerb(string sKey, object args)
        {
            // For both verbs args is cast to AvaProperties, so the action runs against the UI's
            // edited, possibly unsaved values rather than _properties.
            switch (sKey)
            {
                case "TestConnection":
                    return TestConnection((AvaProperties)args);
                case "OpenAdminConsole":
                    return OpenAdminConsole((AvaProperties)args);
                default:
                    return null;
            }
        }


        /// <summary>
        /// Ask if tax calcs are delayed.  If so, the shipping invoice won't be able to generate till taxes are calced.
        /// </summary>
        public bool TaxCalcDelayed { get { return true; } }

        /// <summary>
        /// Whether the on screen tax results are displayed in the resulting shipping transaction or not.
        /// </summary>
        public bool TaxResultsShow { get { return !_properties.HideTaxResultWindow; } }
        
        #endregion


        private string OpenAdminConsole(AvaProperties testProps)
        {
            // The console address is fixed and does not follow the configured service Url.
            String url = "https://admin-avatax.avalara.net/login.aspx";

            ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo()
            {
                Verb = "open",
                FileName = url,
                UseShellExecute = true
            };
            // With UseShellExecute the operating system opens the address with its default
            // handler, and Process.Start returns without waiting; null is returned, so the UI
            // shows no text.
            Process.Start(info);

            return null;
        }
        private string TestConnection(AvaProperties testProps)
        {
            // Builds its own TaxSvc from testProps instead of using GetAvaSvc, which reads the
            // saved _properties, so values can be checked before they are saved.
            TaxSvc avaSvc = new TaxSvc();
            avaSvc.Configuration.Url = testProps.Url;
            avaSvc.Configuration.Security.Account = testProps.Account;
            avaSvc.Configuration.Security.License = testProps.License;
            // note we do *not* set client app name and version here because the ping doesn't need it

            try
            {
                // On success the server version is reported. Otherwise the first message summary
                // is returned, or the result code's name when the service sent no messages.
                PingResult pr = avaSvc.Ping("");               
                if (pr.ResultCode == SeverityLevel.Success) {
                    return "Successfully contacted Avalara servers.  Avalara version is: " + pr.Version;
                } else {
                    if (pr.Messages.Count > 0) {                        
                        return pr.Messages[0].Summary; // take the first message
                    }
                    
                    // else fall back to grabbing the result code
                    return pr.ResultCode.ToString();
                }                
            }
            catch (Exception ex)
            {
                // Exceptions, such as an unreachable Url, are traced as errors and returned as
                // text instead of propagating, so the UI always receives a message.
                Trace(EventLogEntryType.Error, ex.ToString());
                return ex.Message;
            }
        }
        

        #region ITaxEngineCalcTax implementation

        /// <summary>
        /// Holds the invoice of the current CalcTax call; it is overwritten on each call and passed
        /// to TaxUtils.TaxResultsToTaxDetails.
        /// </summary>
        private CoDGInvoiceBase _oInvoice;

        // instance level one
        DORRORELTaxables taxables;

        /// <summary>
        /// Calculate tax.
        /// </summary>
        /// <returns>total tax calculated</returns>
        public object CalcTax(object objInvoice)
        {
            // The cast throws InvalidCastException for any other object type.
            _oInvoice = (CoDGInvoiceBase)objInvoice;

            // A disabled integration is refused only for non-void invoices. A void still goes
            // through the calculation, where AvaCalcTax overrides the tax date with
            // VoidTransDateOrig.
            if ((!_properties.Enabled) && !_oInvoice.IsVoid)
            {
                throw new InformationalException("Although the transaction specified the AVALARA tax code, Avalara tax integration is not enabled.  " +
                    "To calculate taxes using Avalara, enable the integration in Tools/Options in the Tax options section.");
            }
            

            _oInvoice.TaxDetails.GenerateTempTransRefNumber();

            // A new taxables object is created on every call. AddBasisLine and SetInfoOnly write
            // into this field, so it must exist before InvoiceBasisesGet runs with this engine as
            // handler, and lines from an earlier call never carry over.
            taxables = new DORRORELTaxables();

            // Retrieve DB based header data
            TaxUtils.InvoiceHeaderTaxableDataGet(objInvoice, taxables);

            // The transaction number becomes the service DocCode, which the two-argument CommitTax
            // also uses. Without it the document cannot be matched later, so the calculation stops
            // here.
            if (String.IsNullOrEmpty(taxables.TransNumber))
            {
                throw new AssertionFailedException("TransNumber for correlating data with 3rd party tax system not properly obtained.");
            }

            // Retrieve DB based basis data
            TaxUtils.InvoiceBasisesGet(objInvoice, taxables.TransModule, this);


            // Stays zero when there are no basis lines; then the service is not called and
            // TaxDetails is left as it was.
            currency taxTotalAmt = (currency)0;
            // make sure there are lines to process
            if (taxables.Lines.Count > 0)
            {
                // Even with lines present, AvaCalcTax may return a locally built zero result
                // without calling the service when every line amount is zero.
                DORRORELTaxResult result = AvaCalcTax(taxables);

                // TotalTaxCalculated is the tax as the service computed it; it is the value
                // returned to the caller.
                taxTotalAmt = (currency)result.TotalTaxCalculated;

                // Adjust the cost sources
                TaxUtils.TaxResultsToTaxDetails(_oInvoice, result, this);

                // Set the result's transaction amount
                _oInvoice.TaxDetails.TempTotalAmount = result.TotalAmount;
            }
            return taxTotalAmt;
        }


        /// <summary>
        /// Cancels tax without needing to open the original invoice.
        /// </summary>
        /// <param name="sTempTransNumber">The temporary transaction number which was used when the tax was originally calculated.</param>
        /// <param name="CompanyCode">Company code.</param>
        public void CancelTax(string sTempTransNumber, string CompanyCode)
        {
            // Cancels with DocDeleted and a fixed SalesInvoice type, identifying the document only
            // by the temporary number and the company code, so no invoice data is read.
            CancelCode cancelCode = CancelCode.DocDeleted;

            CancelTaxRequest cancelRequest = new CancelTaxRequest
            {
                CancelCode = cancelCode,
                CompanyCode = CompanyCode,
                DocCode = sTempTransNumber,
                DocType = Avalara.AvaTax.Adapter.TaxService.DocumentType.SalesInvoice
            };
            
            // The module slot in the trace text gets an empty string because no taxables are
            // loaded here.
            Trace(string.Format("{0} Cancel Tax (Rollback/Cancel): {1}", "", sTempTransNumber));

            CancelTaxResult result;

            result = GetAvaSvc().CancelTax(cancelRequest);
            // Any result other than Success, warnings included, counts as failure. Summaries are
            // joined one per line, logged as an error and thrown as ApplicationException; for
            // example, messages A and B produce text ending in a newline, A, a newline and B.
            if ((result.ResultCode != SeverityLevel.Success))
            {
                String sDetailed = "";
                foreach (Message m in result.Messages)
                {
                    sDetailed += "\n" + m.Summary;
                }
                sDetailed = "Error contacting sales tax calculation provider for CancelTax: " + sDetailed;
                Trace(EventLogEntryType.Error, sDetailed);
                throw new System.ApplicationException(sDetailed);
            }
        }

        /// <summary>
        /// These overloaded methods actually commit an invoice to Avalara once saved
        /// </summary>
        /// <param name="objSCARInvoice">Invoice to transfer to Avalara</param>
        /// <param name="sTaxTempTransRefNumber">TempTransNumber to send</param>
        /// <param name="cTaxTotalAmount">Total Amount of invoice lines</param>
        /// <param name="cTaxTotalTax">Total tax on invoice</param>
        public void CommitTax(object objSCARInvoice, string sTaxTempTransRefNumber, string sTaxCompanyCode, object cTaxTotalAmount, object cTaxTotalTax)
        {
            // Header data is read with false as the third argument; the other CommitTax overload
            // and TaxCompanyCode pass true.
            CoDGInvoiceBase oInvoice = objSCARInvoice as CoDGInvoiceBase;

            DORRORELTaxables taxables = new DORRORELTaxables();
            TaxUtils.InvoiceHeaderDataGet(oInvoice, taxables, false);

            // DocCode is the temporary number the tax was calculated under, and NewDocCode renames
            // it to the invoice's reference number as it is committed. Both totals come from the
            // caller and are unboxed with currency casts, which throw InvalidCastException unless
            // the objects are boxed currency values.
            PostTaxRequest request = new PostTaxRequest
            {
                CompanyCode = taxables.Company,
                DocCode = sTaxTempTransRefNumber, // e.g. S/I|111
                DocType = TransDocType(taxables),
                DocDate = taxables.TransDate,
                NewDocCode = oInvoice.ReferenceNumber,                
                TotalAmount = currency.ToDecimal((currency)cTaxTotalAmount),
                TotalTax = currency.ToDecimal((currency)cTaxTotalTax),
                Commit = true  // We want it committed so we can run tax reports based on this document and for accurate tax history
            };

            Trace(string.Format("{0} CommitTax: {1} to {2}", taxables.TransModule, request.DocCode, request.NewDocCode));

            PostTaxResult result = GetAvaSvc().PostTax(request);
            // Failure handling is the same as in CancelTax: every summary is logged and thrown as
            // ApplicationException.
            if ((result.ResultCode != SeverityLevel.Success))
            {
                String sDetailed = "";
                foreach (Message m in result.Messages)
                {
                    sDetailed += "\n" + m.Summary;
                }
                sDetailed = "Error contacting sales tax calculation provider for PostTax: " + sDetailed;
                Trace(EventLogEntryType.Error, sDetailed);
                throw new System.ApplicationException(sDetailed);
            }
        }


        /// <summary>
        /// Uses taxables.TransNumber from the header as DocCode. On rollback the document is
        /// cancelled as deleted; otherwise it is posted under the invoice reference number and
        /// committed.
        /// </summary>
        public void CommitTax(object objInvoice, bool bRollback)
        {
            CoDGInvoiceBase oInvoice = objInvoice as CoDGInvoiceBase;

            DORRORELTaxables taxables = new DORRORELTaxables();
            TaxUtils.InvoiceHeaderDataGet(oInvoice, taxables, true);

            if (bRollback)
            {
                String sDetailed = "";

                CancelTaxRequest request = new CancelTaxRequest
                {
                    CancelCode = CancelCode.DocDeleted,
                    CompanyCode = taxables.Company,
                    DocCode = taxables.TransNumber,
                    DocType = TransDocType(taxables)
                };

                Trace(string.Format("{0} CommitTax (Rollback/Cancel): {1}", taxables.TransModule, request.DocCode));

                CancelTaxResult result = GetAvaSvc().CancelTax(request);
                if ((result.ResultCode != SeverityLevel.Success))
                {
                    foreach (Message m in result.Messages)
                    {
                        sDetailed += "\n" + m.Summary;
                    }
                    sDetailed = "Error contacting sales tax calculation provider for CancelTax: " + sDetailed;
                    Trace(EventLogEntryType.Error, sDetailed);
                    throw new System.ApplicationException(sDetailed);
                }
            }
            else
            {
                // TotalAmount comes from TaxDetails.TempTotalAmount, which CalcTax set from the
                // service result, so CalcTax must have run on this invoice first; TotalTax comes
                // from the invoice's tax details.
                PostTaxRequest request = new PostTaxRequest
                {
                    CompanyCode = taxables.Company,
                    DocCode = taxables.TransNumber, // e.g. S/I|111
                    DocType = TransDocType(taxables),
                    DocDate = taxables.TransDate,
                    NewDocCode = oInvoice.ReferenceNumber,
                    TotalAmount = DG.DB.currency.ToDecimal(oInvoice.TaxDetails.TempTotalAmount),
                    TotalTax = DG.DB.currency.ToDecimal(oInvoice.TaxDetails.TotalTax),
                    Commit = true  // We want it committed so we can run tax reports based on this document and for accurate tax history
                };

                Trace(string.Format("{0} CommitTax: {1} to {2}", taxables.TransModule, request.DocCode, request.NewDocCode));

                PostTaxResult result = GetAvaSvc().PostTax(request);
                if ((result.ResultCode != SeverityLevel.Success))
                {
                    String sDetailed = "";
                    foreach (Message m in result.Messages)
                    {
                        sDetailed += "\n" + m.Summary;
                    }
                    sDetailed = "Error contacting sales tax calculation provider for PostTax: " + sDetailed;
                    Trace(EventLogEntryType.Error, sDetailed);
                    throw new System.ApplicationException(sDetailed);
                }
            }
        }


        /// <summary>
        /// Reads the header data only to return the company code under which the service knows this
        /// invoice.
        /// </summary>
        public string TaxCompanyCode(object objInvoice)
        {
            CoDGInvoiceBase oInvoice = objInvoice as CoDGInvoiceBase;

            DORRORELTaxables taxables = new DORRORELTaxables();
            TaxUtils.InvoiceHeaderDataGet(oInvoice, taxables, true);

            return taxables.Company;
        }


        /// <summary>
        /// Do avalara calc
        /// </summary>
        private DORRORELTaxResult AvaCalcTax(DORRORELTaxables taxables)
        {

            // Builds one GetTax request from the header and every non-zero basis line, calls the
            // service, and reduces the returned per-line jurisdiction details into merged details
            // keyed by jurisdiction, tax code and local line attributes.
            GetTaxRequest request = new GetTaxRequest();

            request.OriginAddress = new Address();
            // CopyAddressToAvalara throws InformationalException for a missing or blank address,
            // so a header without a ship-from or ship-to address stops the calculation before any
            // request is sent.
            CopyAddressToAvalara(request.OriginAddress, taxables.shipFrom);

            request.DestinationAddress = new Address();
            CopyAddressToAvalara(request.DestinationAddress, taxables.shipTo);

            request.DocType = TransDocType(taxables);
            request.CompanyCode = taxables.Company;
            request.DocCode = taxables.TransNumber; // e.g. S/I|111 -- note uniqueness must be guaranteed within/across companies
            request.DocDate = taxables.TransDate;
            // No document-level discount is sent; discounts reach the service per line through the
            // Discounted flag.
            request.Discount = 0M;
            request.CustomerCode = taxables.Customer;
            request.SalespersonCode = taxables.SalesRep;
            request.LocationCode = taxables.CompanyLocation;
            // set the document header's tax date to be the same as that on the prior version of the document
            if (taxables.IsVoid)
            {
                // For a void, the tax date is overridden with the original document's date so tax
                // is computed as of that date, while DocDate keeps the void's own date.
                request.TaxOverride.TaxOverrideType = Avalara.AvaTax.Adapter.TaxService.TaxOverrideType.TaxDate;
                request.TaxOverride.TaxDate = taxables.VoidTransDateOrig;
                request.TaxOverride.Reason = "Voided transaction";
            }
            // A CompanyCountry registry value of 2 selects CAD; every other value selects USD.
            request.CurrencyCode = Core.NZGetRegValueEZInt(Core.REG_SUBKEY_ENUM.ProgramSettings, "CompanyCountry") == 2 ? "CAD" : "USD";

            Line avaLine;
            for (int i = 0; i < taxables.Lines.Count; i++)
            {
                avaLine = new Line();

                avaLine.No = taxables.Lines[i].LineNumber; // Must be Unique for a document !!!
                avaLine.Description = taxables.Lines[i].Description;
                avaLine.ItemCode = taxables.Lines[i].LineItemCode;
                // Quantity is sent as an absolute value, so a line quantity of -3 goes out as 3,
                // while Amount is passed through with its own sign.
                avaLine.Qty = System.Math.Abs(taxables.Lines[i].LineQuantity);

                avaLine.Amount = currency.ToDecimal(taxables.Lines[i].LineAmount);
                avaLine.Discounted = taxables.Lines[i].IsDiscounted; // it won't automatically figure this out; you have to supply it

                avaLine.Ref1 = taxables.Lines[i].Ref1;
                avaLine.Ref2 = taxables.Lines[i].Ref2;
                avaLine.RevAcct = "";

                avaLine.TaxCode = taxables.Lines[i].AvaTaxCategory;

                avaLine.CustomerUsageType = taxables.Lines[i].AvaTaxUsageType;

                avaLine.ExemptionNo = taxables.Lines[i].CustomerTaxExemptionNo;

                // Line-level addresses are set only when the basis line carries its own; otherwise
                // only the header addresses in the request apply to the line.
                if (taxables.Lines[i].shipFrom != null)
                {
                    avaLine.OriginAddress = new Address();
                    CopyAddressToAvalara(avaLine.OriginAddress, taxables.Lines[i].shipFrom);
                }


                if (taxables.Lines[i].shipTo != null)
                {
                    avaLine.DestinationAddress = new Address();
                    CopyAddressToAvalara(avaLine.DestinationAddress, taxables.Lines[i].shipTo);
                }

                // skip zero value items
                if (avaLine.Amount != 0M)
                    request.Lines.Add(avaLine);
            }

            avaLine = null;

            // shortcut when there is nothing to send
            if (request.Lines.Count == 0)
            {
                // When every line was zero-amount, a zero result is built locally instead of
                // calling the service. DocCode and DocDate come from the request, and the tax date
                // and timestamp are the local current time.
                DORRORELTaxResult zeroTaxResult = new DORRORELTaxResult();

                zeroTaxResult.DocCode = request.DocCode;
                zeroTaxResult.DocDate = request.DocDate;
                zeroTaxResult.Locked = false;
                zeroTaxResult.Reconciled = false;
                zeroTaxResult.TotalTaxCalculated = 0M;
                zeroTaxResult.TaxDate = DateTime.Now;
                zeroTaxResult.Timestamp = DateTime.Now;
                zeroTaxResult.TotalAmount = (currency)0;
                zeroTaxResult.TotalDiscount = 0M;
                zeroTaxResult.TotalExemption = 0M;
                zeroTaxResult.TotalTax = 0M;
                zeroTaxResult.TotalTaxable = 0M;
                zeroTaxResult.TotalTaxCalculated = 0M;
                return zeroTaxResult;
            }
            
            Trace(string.Format("{0} CalcTax: {1}", taxables.TransModule, request.DocCode));

            // DetailLevel.Tax asks the service to return per-line jurisdiction details, which the
            // merge below reads.
            request.DetailLevel = DetailLevel.Tax;
            
            // The request and result dumps produce output only when Trace is on.
            DumpAvaRequest(request);                        

            TaxSvc taxSvc = GetAvaSvc();

            DateTime dtStart = DateTime.Now;
            GetTaxResult tax = taxSvc.GetTax(request);

            // The elapsed time is logged in seconds derived from milliseconds; for example, 1250
            // ms is logged as 1.25.
            Trace("Seconds to call Avalara::TaxSvc.GetTax(): " + ((DateTime.Now.Subtract(dtStart)).TotalMilliseconds / 1000));

            DumpAvaResult(tax);

            // A message named System.Net.WebException marks a transport failure and is rethrown as
            // WebException, so callers can catch connectivity errors separately. Every other
            // failure becomes ApplicationException, and either way the text lists every message
            // summary.
            if ((tax.ResultCode != SeverityLevel.Success)) {
                String sDetailed = "";
                Boolean isWebException = false;
                foreach (Message m in tax.Messages) {
                    sDetailed += "\n" + m.Summary;
                    if (m.Name == "System.Net.WebException")
                        isWebException = true;
                }                
                sDetailed = "Error contacting sales tax calculation provider for CalcTax: " + sDetailed;
                Trace(EventLogEntryType.Error, sDetailed);
                if(isWebException)
                    throw new System.Net.WebException(sDetailed);
                throw new System.ApplicationException(sDetailed);
            }
                            

            // Header totals are copied as the service returned them; only TotalAmount is converted
            // to currency.
            DORRORELTaxResult tResult = new DORRORELTaxResult();
            tResult.AdjustmentDescription = tax.AdjustmentDescription;
            tResult.AdjustmentReason = tax.AdjustmentReason;
            tResult.DocCode = tax.DocCode;
            tResult.DocDate = tax.DocDate;
            tResult.Locked = tax.Locked;
            tResult.Reconciled = tax.Reconciled;
            tResult.TotalTaxCalculated = tax.TotalTaxCalculated;
            tResult.TaxDate = tax.TaxDate;
            tResult.Timestamp = tax.Timestamp;
            tResult.TotalAmount = currency.ConvertTo(tax.TotalAmount);
            tResult.TotalDiscount = tax.TotalDiscount;
            tResult.TotalExemption = tax.TotalExemption;
            tResult.TotalTax = tax.TotalTax;
            tResult.TotalTaxable = tax.TotalTaxable;
            tResult.TotalTaxCalculated = tax.TotalTaxCalculated;

            // combine output details having matching juris codes, tax codes and local line attributes
            Dictionary<String, DORRORELTaxDetail> mergedTaxDetails = new Dictionary<String, DORRORELTaxDetail>();

            // Each returned line is matched back to the basis line with the same LineNumber, which
            // is why line numbers must be unique within a document; the first match found is used.
            foreach (TaxLine taxLine in tax.TaxLines)
            {
                // find the originating taxable line
                DORRORELTaxableLine taxLine2 = null;
                foreach (DORRORELTaxableLine t in taxables.Lines)
                {
                    if (t.LineNumber == taxLine.No)
                    {
                        taxLine2 = t;
                        break;
                    }
                }

                                
                foreach (TaxDetail taxDetail in taxLine.TaxDetails)
                {
                    DORRORELTaxDetail oDORRORELTaxDetail;

                    // Details merge only when the jurisdiction code, tax code, branch, division,
                    // balance sheet group, taxable flag and exempt code ID all match. For example,
                    // two lines taxed by the same state under the same tax code for one branch and
                    // division give one detail whose amounts are the two lines' sums.
                    string keyUnique = taxDetail.JurisCode + "-" + taxLine.TaxCode + "-" + taxLine2.BranchID.ToString() + "-" + taxLine2.DivisionID.ToString() + "-" + taxLine2.BalanceSheetGroupID.ToString() + taxLine2.IsTaxable.ToString() + "-" + taxLine2.TaxExemptCodeID.ToString();

                    // Descriptive fields and Rate come from the first detail seen for a key; later
                    // details with the same key only add to the amount fields.
                    if (mergedTaxDetails.ContainsKey(keyUnique))
                    {
                        oDORRORELTaxDetail = mergedTaxDetails[keyUnique];
                    }
                    else
                    {
                        oDORRORELTaxDetail = new DORRORELTaxDetail();
                        mergedTaxDetails.Add(keyUnique, oDORRORELTaxDetail);

                        oDORRORELTaxDetail.TaxCode = taxLine.TaxCode;
                        oDORRORELTaxDetail.OriginalTaxFlagID = taxLine2.TaxFlagID;
                        oDORRORELTaxDetail.Country = taxDetail.Country;
                        oDORRORELTaxDetail.JurisCode = taxDetail.JurisCode;
                        oDORRORELTaxDetail.JurisName = taxDetail.JurisName;
                        oDORRORELTaxDetail.JurisType = taxDetail.JurisType.ToString();
                        oDORRORELTaxDetail.Region = taxDetail.Region;
                        oDORRORELTaxDetail.StateAssignedNo = taxDetail.StateAssignedNo;
                        oDORRORELTaxDetail.TaxAuthorityType = taxDetail.TaxAuthorityType;
                        oDORRORELTaxDetail.TaxGroup = taxDetail.TaxGroup;
                        oDORRORELTaxDetail.TaxName = taxDetail.TaxName;

                        // add the local taxable details' branch, div, bs group, tax exempt code ids to the taxresultdetails
                        oDORRORELTaxDetail.BranchID = taxLine2.BranchID;
                        oDORRORELTaxDetail.DivisionID = taxLine2.DivisionID;
                        oDORRORELTaxDetail.BalanceSheetGroupID = taxLine2.BalanceSheetGroupID;
                        oDORRORELTaxDetail.TaxExemptCodeID = taxLine2.TaxExemptCodeID;

                        oDORRORELTaxDetail.IsTaxable = taxLine2.IsTaxable;
                                                   
                        oDORRORELTaxDetail.TaxType = taxDetail.TaxType.ToString();
                        oDORRORELTaxDetail.Rate = taxDetail.Rate;
                        oDORRORELTaxDetail.RateType = taxDetail.RateType;
                    }
                    oDORRORELTaxDetail.Exemption += taxDetail.Exemption;
                    oDORRORELTaxDetail.Tax += taxDetail.Tax;

                    // non-taxable is the line amount less what avalara reports as taxable
                    oDORRORELTaxDetail.NonTaxable += currency.ToDecimal(taxLine2.LineAmount) - taxDetail.Taxable;

                    // For example, a 100.00 line with 60.00 reported taxable adds 60.00 to Taxable
                    // and 40.00 to NonTaxable. The line amount is applied once per detail, so each
                    // jurisdiction's detail carries the whole line as its basis.
                    oDORRORELTaxDetail.Taxable += taxDetail.Taxable;
                    oDORRORELTaxDetail.TaxCalculated += taxDetail.TaxCalculated;
                }
            }
            // Only the merged details reach the result; the raw per-line details are not kept.
            foreach (KeyValuePair<string, DORRORELTaxDetail> p in mergedTaxDetails)
            {
                tResult.TaxDetails.Add(p.Value);
            }
            return tResult;
        }


        /// <summary>
        /// Trace entries without an explicit type are logged as informational.
        /// </summary>
        private void Trace(string sMsg)
        {
            Trace(EventLogEntryType.Information, sMsg);
        }


        private void Trace(EventLogEntryType type, string sMsg)
        {
            // Always written to the System.Diagnostics trace listeners, whatever the Trace
            // setting; only the activity log entry depends on it.
            System.Diagnostics.Trace.Write(sMsg);
            
            // only write to log if trace is on
            if (_properties.Trace)
            {
                DG.Common.Diagnostics.EventLog.ActivityLogEntry(type, @"Avalara integration trace log entry", sMsg);
            }
        }

        /// <summary>
        /// Serializes the result header, then each tax line and each of that line's details,
        /// appending the formatted JSON into a single informational trace entry. When Trace is off
        /// nothing is serialized.
        /// </summary>
        private void DumpAvaResult(GetTaxResult tax)
        {
            if (_properties.Trace)
            {
                StringBuilder res = new StringBuilder();
                var result = new System.Web.Script.Serialization.JavaScriptSerializer();
                res.Append(JsonFormatter.Format(result.Serialize(tax)));
                foreach (TaxLine taxLine in tax.TaxLines)
                {
                    res.Append(JsonFormatter.Format(result.Serialize(taxLine)));
                    foreach (TaxDetail taxDetail in taxLine.TaxDetails)
                    {
                        res.Append(JsonFormatter.Format(result.Serialize(taxDetail))); 
                    }
                }
                Trace(res.ToString());
            }
        }

        /// <summary>
        /// Serializes the request header and then each line, appending the formatted JSON into one
        /// trace entry, and only when Trace is on.
        /// </summary>
        private void DumpAvaRequest(GetTaxRequest req)
        {
            if (_properties.Trace)
            {
                var resultReq = new System.Web.Script.Serialization.JavaScriptSerializer();
                StringBuilder reqTrace = new StringBuilder();
                reqTrace.Append(JsonFormatter.Format(resultReq.Serialize(req)));
                foreach (Line l in req.Lines)
                    reqTrace.Append(JsonFormatter.Format(resultReq.Serialize(l)));

                Trace(reqTrace.ToString());
            }
        }


        /// <summary>
        /// Utility method to make TaxService consistent everywhere
        /// </summary>
        /// <returns></returns>
        private TaxSvc GetAvaSvc()
        {
            // A new service object is built for every call from the saved _properties, so a
            // PropertiesSave takes effect on the next call. The client profile carries the running
            // application's name and a four-part version.
            TaxSvc taxSvc = new TaxSvc();
            taxSvc.Configuration.Url = _properties.Url;
            taxSvc.Configuration.Security.Account = _properties.Account;
            taxSvc.Configuration.Security.License = _properties.License;

            // configure the client name and version
            taxSvc.Profile.Client = DG.Environment.Common.ExecutingAppName + ", version: " + DG.Environment.Common.ExecutingAppVersionString(4);
            return taxSvc;
        }

        /// <summary>
        /// S/O transactions are always sales orders. Other modules give a sales order when InfoOnly
        /// is set and a sales invoice otherwise; for example, module S/I with InfoOnly true gives
        /// SalesOrder.
        /// </summary>
        private static DocumentType TransDocType(DORRORELTaxables taxables)
        {
            if (taxables.TransModule != "S/O")
            {
                if (taxables.InfoOnly)
                {
                    return DocumentType.SalesOrder;
                }
                else
                {
                    return DocumentType.SalesInvoice;
                }
            }
            else
            {
                return DocumentType.SalesOrder;
            }
        }




        /// <summary>
        /// Copies generic DGTaxableAddress to avalara global AddressSvc.Address
        /// </summary>
        /// <param name="av"></param>
        /// <param name="dg"></param>
        private void CopyAddressToAvalara(Address av, DORRORELTaxableAddress dg)
        {
            // A null address object, or an address that is only whitespace, is rejected with a
            // localized message looked up by resource key.
            if (dg == null || (dg.Address.Trim().Length == 0))
                throw new InformationalException(Strings.MessageStringGet("cyriVan", "TaxAddressIsRequired"));

            // Lines are split on CRLF only, empty entries are dropped, and at most three lines are
            // used. For example, a street, a blank line and a suite give Line1 as the street and
            // Line2 as the suite; a fourth non-empty line is ignored.
            String[] dgAddr = dg.Address.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (dgAddr.Length > 0)
                av.Line1 = dgAddr[0];

            if (dgAddr.Length > 1)
                av.Line2 = dgAddr[1];

            if (dgAddr.Length > 2)
                av.Line3 = dgAddr[2];

            av.City = dg.City;
            av.Region = dg.Region;
            av.PostalCode = dg.Zip;
            av.Country = dg.Country;
        }
                      


        /// <summary>
        /// Lookup in the local tax authority database based on data and return the cls tax authority object
        /// </summary>
        /// <param name="det"></param>
        /// <returns></returns>
        internal DG.EA.BL.CoShTaxAuthority GetTaxAuthority(DORRORELTaxDetail det)
        {
            // The authority name is JurisCode, a dash and TaxName, cut to 15 characters. For
            // example, JurisCode 06 with TaxName CA STATE TAX gives 06-CA STATE TAX, exactly 15
            // characters; a longer name is truncated, and names that match in their first 15
            // characters resolve to the same authority.
            String sRequestAuth = det.JurisCode + "-" + det.TaxName;
            sRequestAuth = sRequestAuth.Substring(0, System.Math.Min(15, sRequestAuth.Length));

            SQLString sql = new SQLString("SELECT TaxAuthorityID FROM SHTaxAuthorities WHERE TaxAuthority=[@AuthName]");
            sql.addString("@AuthName", sRequestAuth);
            Int32 aid = Connection.GetSingleDBValueNZInt(sql.getSQLString());
            
            // An existing authority with that exact name is loaded and reused; otherwise a new one
            // is created below.
            if (aid > 0)
            {
                DG.EA.BL.CoShTaxAuthority oAuth = new CoShTaxAuthority();
                oAuth.Load(aid);
                return oAuth;
            }
            else
            {
                int liabilityID = Basic.IDNull; // account id
                int vendorID = Basic.IDNull;

                // The liability GL account and the vendor come first from the state row that
                // matches det.Region. The configured TaxLiabilityGLAccount number serves as a
                // fallback for the GL account only, not for the vendor.
                SQLString sql2 = new SQLString("SELECT * FROM shStates WHERE State = [@State]");
                sql2.addString("@State", det.Region);

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(sql2, out rs))
                {                                        
                    liabilityID = rs.NZFieldValueInt("SalesTaxLiabilityGLID");
                    vendorID = rs.NZFieldValueInt("VendorID");
                }
                Connection.CloseResults(rs);

                if (liabilityID == Basic.IDNull)
                {
                    SQLString sql3 = new SQLString("SELECT * FROM GLAccounts WHERE AccountNumber = [@LiabilityNumber]");
                    sql3.addString("@LiabilityNumber", _properties.TaxLiabilityGLAccount);                    

                    if (Connection.ExecuteSQLStringWithRs(sql3, out rs))
                    {
                        liabilityID = rs.NZFieldValueInt("AccountID");
                    }
                    Connection.CloseResults(rs);
                }

                // With no account from either source, the authority is not created and
                // ApplicationException is thrown.
                if (liabilityID == Basic.IDNull)
                {
                    throw new System.ApplicationException("Tax Liability GL Account not properly configured in Avalara integration settings.");
                }
                else
                {
                    // new object
                    CoShTaxAuthority newTA = new CoShTaxAuthority
                    {
                        TaxAuthority = sRequestAuth,
                        Active = true,
                        Description = DG.Utils.StringUtils.Left(det.TaxName + " (" + det.JurisName + ")", 255),
                        Rate = 0D,
                        AuthorityTypeID = 4,
                        TaxConsumptionTypeID = 1,
                        LiabilityGLID = liabilityID,
                        State = det.Region,
                        TaxFlags = 0,
                        VendorID = vendorID
                    };

                    // The new authority is saved at once, so the next lookup by the same name
                    // finds it. Its Rate stays 0, because ProcessResultDetail takes each rate from
                    // the returned detail instead.
                    newTA.Save();

                    return newTA;
                }
            }

        }

        /// <summary>
        /// Get this tax engine's tax code id.
        /// </summary>
        /// <param name="det"></param>
        /// <returns></returns>
        internal int GetTaxCodeID(DORRORELTaxDetail det)
        {
            // Ignores det and returns the engine's single tax code.
            return TaxCodeID;
        }

        /// <summary>
        /// Static, so the lookup result is shared by all instances for the life of the process.
        /// When the lookup fails, the field stays IDNull and the query runs again on the next read.
        /// </summary>
        static int _iAvalaraTaxCodeID = Basic.IDNull;
        public int TaxCodeID
        {
            get
            {
                if (_iAvalaraTaxCodeID == Basic.IDNull)
                {
                    _iAvalaraTaxCodeID = Connection.GetSingleDBValueNZInt("SELECT TaxCodeID FROM SHTaxCodes WHERE TaxCode = 'AVALARA'");
                    if (_iAvalaraTaxCodeID == Basic.IDNull)
                    {
                        throw new GeneralException("Avalara tax code not found.  This system is not configured for use with Avalara.");
                    }
                }
                return _iAvalaraTaxCodeID;
            }
        }


        /// <summary>
        /// Adds a basis line to the taxables, filling in the avalara category and usage type
        /// </summary>
        /// <param name="line"></param>
        public void AddBasisLine(DORRORELTaxableLine line)
        {            
            // The category is the name of the line's local tax flag. The usage type comes from the
            // line's exempt code, with a non-taxable line treated as exempt. The line is appended
            // to the taxables of the CalcTax in progress.
            line.AvaTaxCategory = TaxFlagToCategory(line.TaxFlagID);
            line.AvaTaxUsageType = ExemptCodeToUsageType(line.TaxExemptCodeID, !line.IsTaxable);
            taxables.Lines.Add(line);            
        }
        #endregion


        /// <summary>
        /// These are the accepted customer usage codes; an exempt code outside this list is
        /// replaced by L.
        /// </summary>
        private static List<String> AVAUsageTypes = new List<string>(new String[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "N", "P", "Q", "R" });

        /// <summary>
        /// Only works if the client is set up to share the same values in tax exempt codes as customer usage types
        /// </summary>
        /// <param name="iTaxExemptCodeID"></param>
        /// <returns></returns>
        private static String ExemptCodeToUsageType(int iTaxExemptCodeID, bool IsTaxExempt)
        {
            // Examples: an exempt code ID whose code reads E with spaces is trimmed to E and sent
            // as is; an unlisted code such as ZZ logs a warning and sends L. With no ID (0 or
            // less), a tax-exempt line gets L and a taxable line an empty string.
            String AvaTaxExemptCode = "";
            if (iTaxExemptCodeID > 0)
            {
                SQLString cmd = new SQLString();
                cmd.Append("SELECT TaxExemptCode FROM SHTaxExemptCodes WHERE TaxExemptCodeID=[@ID]");
                cmd.addInt("@ID", iTaxExemptCodeID);
                Results rs;
                // When the lookup returns no row, the code stays empty, which is not in the list,
                // so it also becomes L.
                if (Connection.ExecuteSQLStringWithRs(cmd, out rs))
                    AvaTaxExemptCode = rs.FieldValueString("TaxExemptCode").Trim();
                Connection.CloseResults(rs);                

                // Now check this value
                if (!AVAUsageTypes.Contains(AvaTaxExemptCode))
                {
                    // This warning goes straight to the activity log, regardless of the Trace
                    // setting.
                    DG.Common.Diagnostics.EventLog.ActivityLogEntry(EventLogEntryType.Warning, @"Avalara integration trace log entry", string.Format("Avalara integration warning:  TaxExemptCode '{0}' did not map to Avalara Customer Usage Types, pushing 'L' to Avalara instead.", AvaTaxExemptCode));
                    AvaTaxExemptCode = "L";
                }
                return AvaTaxExemptCode;                
            }
            else
            {
                if (IsTaxExempt)
                {
                    return "L";
                }
                else
                {
                    return AvaTaxExemptCode;
                }
            }        
            
        }

        /// <summary>
        /// Finds the local tax flag which corresponds to the requested flag string returned from avalara
        /// </summary>
        /// <param name="sAvaTaxCategory"></param>
        /// <param name="iOriginalTaxFlagID"></param>
        /// <returns></returns>
        private DG.EA.BL.CoSHTaxFlag TaxCategoryToFlagObj(string sAvaTaxCategory, int iOriginalTaxFlagID)
        {
            // When the original flag ID is 1 and the service returned a category other than NONE,
            // an informational note is traced; the lookup below still goes by the returned
            // category.
            if (iOriginalTaxFlagID == 1 && sAvaTaxCategory != "NONE")
            {
                Trace(EventLogEntryType.Information, @"Note (Non-error):  The tax flag of 'NONE' was sent to avalara.  Avalara has recorded the non-taxable line with the tax flag of: " + sAvaTaxCategory + @".  e-automate will nonetheless record 'NONE' in the database tax details.");
            }

            // The returned category is looked up by flag name first; when a flag is found, it is
            // used as is.
            CoSHTaxFlag taxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByName(sAvaTaxCategory);

            if (taxFlag != null)
                return taxFlag;

            try
            {
                // The fallback order is the line's original flag, then the flag named by the
                // DefaultTaxFlagItem registry value. A fallback flag with a non-zero bit value is
                // traced as a warning.
                taxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(iOriginalTaxFlagID);

                // otherwise fall back to the default item tax flag
                if (taxFlag == null)
                {
                    taxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.ProgramSettings, "DefaultTaxFlagItem"));
                }

                if (taxFlag.BitValue != 0)
                {
                    Trace(EventLogEntryType.Warning, @"Warning:  An unrecognized Tax Flag was sent to avalara.  Avalara reverted to: " + sAvaTaxCategory + @".  e-automate is recording '" + taxFlag.TaxFlag + @"' in the database tax details.");
                }

                return taxFlag;
            }
            catch (Exception ex)
            {
                // Any failure during the fallback is logged together with the category and then
                // rethrown.
                Trace(EventLogEntryType.Error, @"Failed to load corresponding tax flag for '" + sAvaTaxCategory + @"' in avalara response...error will be raised.");
                Trace(ex.ToString());
                throw ex;
            }            
        }

        /// <summary>
        /// Finds the avalara tax category which corresponds to the requested flag ID
        /// </summary>
        /// <param name="iTaxFlagID"></param>
        /// <returns></returns>
        private static string TaxFlagToCategory(int iTaxFlagID)
        {
            // The flag's name is sent to the service as the line's TaxCode; an unknown ID throws
            // NotSupportedException.
            CoSHTaxFlag taxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(iTaxFlagID);
            if (taxFlag != null)
            {
                return taxFlag.TaxFlag;
            }
            else
            {
                throw new NotSupportedException("Unsupported Tax Flag ID: " + iTaxFlagID);
            }
        }

        /// <summary>
        /// Adjusts a basis line's flag before it is sent. A flag with a zero bit value makes the
        /// line non-taxable, and a base flag listed in the flag map is swapped for its mapped sub
        /// flag, which is created and recorded the first time. The line's TaxFlag and TaxFlagID
        /// change together.
        /// </summary>
        public void HandleFlagNonTaxableAdjustment(DORRORELTaxableLine line)
        {                       
            CoSHTaxFlag lineTaxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(line.TaxFlagID);
            
            // zero bit value (NONE) marks the line non-taxable
            if (lineTaxFlag.BitValue == 0)
            {
                line.IsTaxable = false;
                Trace(EventLogEntryType.Information, @"Note:  A line item with the tax flag of 'NONE' was found on a transaction that will be sent to avalara.  The line in question has been marked as non-taxable.  Avalara is not expected to match this tax flag.");
            }
            else
            {
                // base flags found in the tax flag map are remapped to a sub flag
                if (lineTaxFlag.FlagType != CoSHTaxFlag.enFlagType.SubFlag && TaxFlagMap.ContainsKey(lineTaxFlag.TaxFlag))
                {
                    // Map entries are keyed by flag name without the AVA prefix, so the base
                    // flag's own name finds its entry.
                    TaxFlagMapEntry e = TaxFlagMap[lineTaxFlag.TaxFlag];
                    if (e.MappedSubFlagID != Basic.IDNull)
                    {
                        // already mapped
                        lineTaxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(e.MappedSubFlagID);
                        line.TaxFlag = lineTaxFlag.BitValue;
                        line.TaxFlagID = lineTaxFlag.TaxFlagID;
                        return;
                    }
                    else
                    {
                        // No sub flag is recorded yet, but a flag named DefaultMapTo exists. The
                        // map row and the cached entry are both pointed at it, so later lines with
                        // this base flag take the first branch.
                        if (e.ExistingDefaultSubFlagID != Basic.IDNull)
                        {
                            // record this in the tax flag map
                            SQLStatement update = new SQLStatement("SHTaxFlagMap");
                            update.addInt("MappedSubFlagID", e.ExistingDefaultSubFlagID);
                            // The where clause rebuilds the stored name by putting AVA in front of
                            // the flag name, mirroring how TaxFlagMap strips that prefix.
                            update.Where.Append("MappedBaseFlag = 'AVA[@TransFlag_TaxFlag]'");
                            update.Where.addPreparedString("@TransFlag_TaxFlag", Basic.PrepareStringSQL(lineTaxFlag.TaxFlag));
                            Connection.ExecuteStatement(update, SQLStatement.StatementType.UPDATE);

                            e.MappedSubFlagID = e.ExistingDefaultSubFlagID;
                            
                            lineTaxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(e.ExistingDefaultSubFlagID);
                            line.TaxFlag = lineTaxFlag.BitValue;
                            line.TaxFlagID = lineTaxFlag.TaxFlagID;

                            Trace(EventLogEntryType.Information, string.Format(@"Note:  A line item with the base tax flag of {0} was found on a transaction that will be sent to avalara.  The line in question has been mapped to an existing sub flag in the system with the value: {1}", lineTaxFlag.TaxFlag, e.DefaultMapTo));
                            return;
                        }
                        else
                        {
                            // create a new subflag based on the mapping defined by the user
                            CoSHTaxFlag flg = new CoSHTaxFlag();
                            // The new sub flag keeps the base flag's bit value and names that flag
                            // as its base; its name is DefaultMapTo, and its description is the
                            // same name followed by an asterisk.
                            flg.BitValue = lineTaxFlag.BitValue;
                            flg.BaseFlagID = lineTaxFlag.TaxFlagID;
                            flg.TaxFlag = e.DefaultMapTo;
                            flg.Active = true;
                            flg.Description = e.DefaultMapTo + "*";
                            flg.FlagType = CoSHTaxFlag.enFlagType.SubFlag;
                            try
                            {
                                // When the flag was already created elsewhere, the insert fails on
                                // a duplicate key. The map is then reloaded, the join on
                                // DefaultMapTo finds that flag, and the method runs again for this
                                // line, taking the existing-flag branch. Any other error
                                // propagates.
                                flg.Save();
                            }
                            catch (Exception ex)
                            {
                                // another session may have already created the sub flag
                                if (ex.Message.Contains("insert duplicate key"))
                                {
                                    // reload the tax flag map and try again
                                    this.ResetMappedFlagsCache();
                                    HandleFlagNonTaxableAdjustment(line);
                                    return;
                                }
                                throw;
                            }

                            // save the tax flag map entry
                            e.MappedSubFlagID = flg.TaxFlagID;
                            // The flag gets a TaxFlagID only once it is saved, and that ID is then
                            // recorded in both the map row and the cached entry.
                            SQLStatement update = new SQLStatement("SHTaxFlagMap");
                            update.addInt("MappedSubFlagID", e.MappedSubFlagID);
                            update.Where.Append("MappedBaseFlag = 'AVA[@TransFlag_TaxFlag]'");
                            update.Where.addPreparedString("@TransFlag_TaxFlag", Basic.PrepareStringSQL(lineTaxFlag.TaxFlag));
                            Connection.ExecuteStatement(update, SQLStatement.StatementType.UPDATE);                                                        

                            line.TaxFlag = flg.BitValue;
                            line.TaxFlagID = flg.TaxFlagID;
                            Trace(EventLogEntryType.Information, string.Format(@"Note:  A line item with the base tax flag of {0} was found on a transaction that will be sent to avalara.  The line in question has been mapped to a newly created sub flag in the system with the value: {1}", lineTaxFlag.TaxFlag, e.DefaultMapTo));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clears the cached tax flag map so it is reloaded on next use
        /// </summary>
        public void ResetMappedFlagsCache()
        {
            // After this, the next read of TaxFlagMap reloads the map from the database.
            if (_TaxFlagMap != null)
            {
                _TaxFlagMap.Clear();
                _TaxFlagMap = null;
            }
        }

        private Dictionary<String, TaxFlagMapEntry> _TaxFlagMap;
        /// <summary>
        /// Loaded once and kept until ResetMappedFlagsCache. Keys are MappedBaseFlag without its
        /// first three characters, the AVA prefix the WHERE clause requires; for example, AVAXYZ
        /// becomes XYZ. Rows with an empty DefaultMapTo are left out.
        /// </summary>
        private Dictionary<String, TaxFlagMapEntry> TaxFlagMap
        {
            get
            {
                if (_TaxFlagMap == null)
                {
                    _TaxFlagMap = new Dictionary<string, TaxFlagMapEntry>();

                    SQLString cmd = new SQLString();
                    cmd.Append(@"
SELECT m.MappedBaseFlag, m.DefaultMapTo, mf.TaxFlagID AS MappedSubFlagID, df.TaxFlagID AS ExistingDefaultSubFlagID
FROM shTaxFlagMap m
	LEFT JOIN SHTaxFlags mf ON mf.TaxFlagID = m.MappedSubFlagID
	LEFT JOIN ShTaxFlags df ON df.TaxFlag = m.DefaultMapTo
WHERE m.MappedBaseFlag LIKE 'AVA%' AND LEN(m.DefaultMapTo) >0");
                    
                    // If the query fails, the map stays empty but non-null, so it is not queried
                    // again until a reset.
                    var results = new Results();

                    if (Connection.ExecuteSQLStringWithRs(cmd, out results))
                    {
                        while (results.HasMoreRecords())
                        {
                            TaxFlagMapEntry e = new TaxFlagMapEntry();
                                                        
                            string key = results.FieldValueString("MappedBaseFlag").Substring(3);
                            e.DefaultMapTo = results.FieldValueString("DefaultMapTo");
                            e.MappedSubFlagID = results.NZFieldValueInt("MappedSubFlagID");
                            e.ExistingDefaultSubFlagID = results.NZFieldValueInt("ExistingDefaultSubFlagID");
                            
                            // Add throws ArgumentException if two rows strip to the same key.
                            _TaxFlagMap.Add(key, e);

                            results.MoveNext();
                        }
                    }
                }

                return _TaxFlagMap;
            }
        }

        /// <summary>
        /// MappedSubFlagID is the sub flag already linked to the base flag.
        /// ExistingDefaultSubFlagID is a flag whose name equals DefaultMapTo, found by the join
        /// even before it is linked.
        /// </summary>
        private class TaxFlagMapEntry
        {
            public int MappedSubFlagID;
            public string DefaultMapTo;
            public int ExistingDefaultSubFlagID;
        }

        #region TaxUtils.IResultHandler Members
        /// <summary>
        /// This engine always answers true to both address questions, for destination and for
        /// source.
        /// </summary>
        public bool NeedDetailDestinationAddress
        {
            get { return true; }
        }

        public bool NeedDetailSourceAddress
        {
            get { return true; }
        }

        public int GetEffectiveTaxFlagID(int iLineTaxFlagID)
        {
            // do not override, force the original TaxFlag to persist to history
            return iLineTaxFlagID;
        }

        public int GetEffectiveTaxCodeID(int iTaxCodeID)
        {
            // always the avalara tax code
            return TaxCodeID;
        }


        /// <summary>
        /// Returns the location unchanged, so no aggregation is applied.
        /// </summary>
        public int GetSCBillingAggregationLocation(int iDistributionLocationID)
        {
            return iDistributionLocationID;
        }
        #endregion



        /// <summary>
        /// Sets whether the calculation is for information only.
        /// </summary>
        public void SetInfoOnly(bool bInfoOnly)
        {
            // Writes into the taxables created by the current CalcTax, so it has effect only
            // between that assignment and the request build, where TransDocType reads InfoOnly.
            // The field is null before the first CalcTax.
            taxables.InfoOnly = bInfoOnly;
        }

        /// <summary>
        /// Maps one merged result detail onto a stored tax detail. Amounts are converted to
        /// currency, the authority is found or created by GetTaxAuthority, the tax code is always
        /// the engine's own, and the flag is resolved from the returned category.
        /// </summary>
        public void ProcessResultDetail(DORRORELTaxDetail det, CoShTaxDetail shdet)
        {
            shdet.Taxed = currency.ConvertTo(det.Taxable);
            shdet.NonTaxed = currency.ConvertTo(det.NonTaxable);
            shdet.Rate = det.Rate;
            shdet.Amount = currency.ConvertTo(det.TaxCalculated);
            shdet.Taxable = det.IsTaxable;
            // The basis is Taxable plus NonTaxable; for example, 60.00 taxable and 40.00
            // non-taxable give a basis of 100.00.
            shdet.CalcBasis = currency.ConvertTo(det.Taxable + det.NonTaxable);
            shdet.SaveMe = true;
            // May insert a new authority row when no existing authority matches the name.
            CoShTaxAuthority shAuth = this.GetTaxAuthority(det);

            shdet.TaxAuthorityDescription = shAuth.Description;
            shdet.TaxAuthorityID = shAuth.TaxAuthorityID;
            shdet.LiabilityGLID = shAuth.LiabilityGLID;
            shdet.TaxCodeID = this.GetTaxCodeID(det);
            CoSHTaxFlag taxFlagObj = this.TaxCategoryToFlagObj(det.TaxCode, det.OriginalTaxFlagID);
            shdet.TaxFlagCode = taxFlagObj.TaxFlag;
            shdet.TaxFlagID = taxFlagObj.TaxFlagID;
            shdet.TaxFlags = taxFlagObj.BitValue;

            // if there is no taxable amount on a taxable line with a basis, the detail is of exempt type
            if (det.IsTaxable && det.Taxable == 0 && shdet.CalcBasis != (currency)0)
            {
                // For example, a taxable line of 50.00 fully exempted by the service has Taxable
                // 0, NonTaxable 50.00 and a basis of 50.00, so it gets type 2; a non-taxable or
                // zero-basis detail gets type 1.
                shdet.DetailType = 2;
            }
            else
            {
                shdet.DetailType = 1;
            }

            shdet.BranchID = det.BranchID;
            shdet.DivisionID = det.DivisionID;
            shdet.BalanceSheetGroupID = det.BalanceSheetGroupID;
            shdet.TaxExemptCodeID = det.TaxExemptCodeID;

            // The copy is taken after every field is set, so the single distribution repeats the
            // complete detail.
            shdet.Distributions.Add(shdet.CopyOf());
        }
    } // class
} // namespace
