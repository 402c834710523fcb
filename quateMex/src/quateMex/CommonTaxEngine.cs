/*
 * Connects invoices to a remote tax service through ExactorTaxMapper and keeps the configuration
 * it needs in registry settings. CalcTax gathers an invoice's taxable header and lines into the
 * shared _taxables field, sends a calculation request, and writes the returned tax back onto the
 * invoice's TaxDetails. The CommitTax overloads and CancelTax later commit or delete that
 * transaction on the service. AddBasisLine and SetInfoOnly work on the _taxables that CalcTax
 * assigned, so they assume CalcTax has already run. Each service call follows the same steps: map
 * a request, trace it, call Service, trace the response, then throw if the mapper reports an
 * error.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;
using System.Web.Script.Serialization;
using System.Diagnostics;
using System.Data.Common;

using DG.Common;
using static quateMex.TaxUtils;
using DG.DB;
using DG.DB.Utils;
using DG.Utils.LBI;
using DG.EA.BL;

namespace quateMex
{
    public class CommonTaxEngine : DG.Utils.LBI.ITaxEngine, IBasisHandler
    {
        /// <summary>
        /// Holds the configurable settings and exposes them by string key, so they can be read and
        /// written generically as well as through the typed properties.
        /// </summary>
        public class ExactorTaxEngineProperties : TaxEnginePropertiesBase
        {
            // all the configurable properties go here

            public bool Enabled { get; set; }
            public string Name { get { return "Exactor"; } }
            public string MerchantID { get; set; }
            public string TaxLiabilityGLAccount { get; set; }
            public string UserID { get; set; }
            public bool Trace { get; set; }

            /// <summary>
            /// Name is not among the keys, so "Name" and any unknown key both return null.
            /// </summary>
            public override object GetValue(string key)
            {
                switch (key)
                {
                    case "Enabled": return Enabled;
                    case "MerchantID": return MerchantID;
                    case "TaxLiabilityGLAccount": return TaxLiabilityGLAccount;
                    case "UserID": return UserID;
                    case "Trace": return Trace;
                    default: return null;
                }
            }

            /// <summary>
            /// Unknown keys are ignored. A value of the wrong type throws InvalidCastException at
            /// the cast.
            /// </summary>
            public override void SetValue(string key, object value)
            {
                switch (key)
                {
                    case "Enabled": Enabled = (bool)value; break;
                    case "MerchantID": MerchantID = (string)value; break;
                    case "TaxLiabilityGLAccount": TaxLiabilityGLAccount = (string)value; break;
                    case "UserID": UserID = (string)value; break;
                    case "Trace": Trace = (bool)value; break;
                }
            }

            /// <summary>
            /// This is a shallow copy, which here covers only bools and strings.
            /// </summary>
            public ExactorTaxEngineProperties Clone() { return (ExactorTaxEngineProperties)this.MemberwiseClone(); }

            public ExactorTaxEngineProperties()
            {
                Enabled = true;
                Trace = false;
            }
        }

        /// <summary>
        /// These are the live settings used by every service call and by Trace. PropertiesLoad
        /// fills them and PropertiesSave replaces them.
        /// </summary>
        ExactorTaxEngineProperties _Properties = new ExactorTaxEngineProperties();

        /// <summary>
        /// This is null until CalcTax assigns it. AddBasisLine and SetInfoOnly depend on it.
        /// </summary>
        private DORRORELTaxables _taxables;

        public CommonTaxEngine()
        {

        }

        #region ITaxEngine Members

        /// <summary>
        /// This static cache is shared by all instances, so the database lookup in TaxCodeID runs
        /// at most once per process once it succeeds.
        /// </summary>
        static int _TaxCodeID = Basic.IDNull;

        /// <summary>
        /// Returns the total calculated tax as a boxed currency. If the invoice yields no lines, it
        /// returns 0 and sets TaxDetails to null.
        /// </summary>
        public object CalcTax( object invoice )
        {

            Trace("Tax Engine | Calc Request");

            var i = (CoDGInvoiceBase)invoice;

            // The temporary reference is generated before the data is gathered, so the header data
            // read next can include it.
            i.TaxDetails.GenerateTempTransRefNumber();

            _taxables = TaxUtils.InvoiceHeaderTaxableDataGet(i);

            // this adds in the lines
            TaxUtils.InvoiceBasisesGet(i, _taxables.TransModule, this);

            // Lines become "1", "2", … in list order. This makes every number unique, which
            // TaxableLineNumberMap needs because Dictionary.Add throws on a duplicate key.
            Kludge_RenumberLineItems(_taxables.Lines);

            DG.DB.currency taxTotal = 0;

            if (_taxables.Lines.Count > 0)
            {
                var mapper = new ExactorTaxMapper();

                object request = mapper.MapOntoInvoiceRequest(_taxables);

                Trace("Tax Engine | Service Request", request);

                object response = mapper.Service(_Properties, request);

                Trace("Tax Engine | Service Result", response);

                ThrowOnServiceError(mapper, response);

                DORRORELTaxResult result = mapper.MapOntoTaxResult(response);

                // The total is taken before the merge, which only copies per-line attributes and
                // does not change the amounts.
                taxTotal = result.TotalTaxCalculated;

                result = MergeTaxableInfoIntoResult(result, _taxables);

                Trace("Tax Engine | DORROREL Tax Result", result);

                // The old details are cleared first, then replaced by a fresh set built under this
                // engine's tax code and liability account.
                i.TaxDetails.Clear();

                i.TaxDetails = TaxUtils.MapTaxResultOntoTaxDetails(result, this.TaxCodeID, _Properties.TaxLiabilityGLAccount);

                i.TaxDetails.TempTotalAmount = result.TotalAmount;

                Trace("Tax Engine | DORROREL Tax Details", result.TaxDetails);
            }
            else
                i.TaxDetails = null;

            return taxTotal;
        }

        /// <summary>
        /// The second parameter is ignored. Only the transaction number reaches the delete request.
        /// </summary>
        public void CancelTax( string transNumber, string notused )
        {
            var mapper = new ExactorTaxMapper();

            object request = mapper.MapOntoDeleteRequest(transNumber);

            Trace("Tax Engine | Service Request", request);

            object resp = mapper.Service(_Properties, request);

            Trace("Tax Engine | Service Response", resp);

            ThrowOnServiceError(mapper, resp);
        }

        /// <summary>
        /// Forwards to the five-argument overload with a placeholder company code, which that
        /// overload never reads.
        /// </summary>
        public void CommitTax(object objSCARInvoice, string sTaxTempTransRefNumber, object cTaxTotalAmount, object cTaxTotalTax)
        {
            CommitTax(objSCARInvoice, sTaxTempTransRefNumber, "not-used", cTaxTotalAmount, cTaxTotalTax);
        }

        /// <summary>
        /// Commits the transaction identified by the temporary number from CalcTax, and labels it
        /// with the invoice's reference number.
        /// </summary>
        public void CommitTax(object i, string tempTransNumber, string companyCode, object totalAmount, object totalTax)
        {
            var invoice = i as CoDGInvoiceBase;

            DORRORELTaxables theResult = TaxUtils.InvoiceHeaderDataGet(invoice, false);

            // We must commit the tax into the proper GL Period. This rule is based on the 
            // GL Period of the invoice. If the invoice is presently in the tax's tyrannical
            // transdate period, there's no logical problem :)
            //
            // But if the user has already changed the InvDate to another GL Period, we have
            // to lie about the true transdate and make Exactor post it to the GL Period
            // of whose invoice it pertains. The solution is to impute a commit date and 
            // it(and ONLY it) is lie. All other uses continue to use the true transdate.

            DateTime commitDate = (invoice as CoARInvoice) != null ? ImputeCommitDate(invoice as CoARInvoice) : theResult.TransDate;

            var mapper = new ExactorTaxMapper();

            object request = mapper.MapOntoCommitRequest(tempTransNumber, invoice.ReferenceNumber, commitDate);

            Trace("Tax Engine | Service Request", request);

            object resp = mapper.Service(_Properties, request);

            Trace("Tax Engine | Service Response", resp);

            ThrowOnServiceError(mapper, resp);
        }

        /// <summary>
        /// Unlike the other overload, this one takes the transaction number from the invoice header
        /// data. It either deletes the transaction (rollback) or commits it.
        /// </summary>
        public void CommitTax(object i, Boolean bRollback)
        {
            var invoice = i as CoDGInvoiceBase;

            DORRORELTaxables theResult = TaxUtils.InvoiceHeaderDataGet(invoice, true);

            // We must commit the tax into the proper GL Period. This rule is based on the 
            // GL Period of the invoice. If the invoice is presently in the tax's tyrannical
            // transdate period, there's no logical problem :)
            //
            // But if the user has already changed the InvDate to another GL Period, we have
            // to lie about the true transdate and make Exactor post it to the GL Period
            // of whose invoice it pertains. The solution is to impute a commit date and 
            // it(and ONLY it) is lie. All other uses continue to use the true transdate.

            DateTime commitDate = (invoice as CoARInvoice) != null ? ImputeCommitDate(invoice as CoARInvoice) : theResult.TransDate;

            var mapper = new ExactorTaxMapper();

            object request = bRollback ? 
                mapper.MapOntoDeleteRequest(theResult.TransNumber) :
                mapper.MapOntoCommitRequest(theResult.TransNumber, invoice.ReferenceNumber, commitDate);

            Trace("Tax Engine | Service Request", request);

            object resp = mapper.Service(_Properties, request);

            Trace("Tax Engine | Service Response", resp);

            ThrowOnServiceError(mapper, resp);
         }

        /// <summary>
        /// Looks up the tax code whose TaxCode equals Name ("Exactor"). If none exists, it creates
        /// an inactive system tax code and caches the new ID.
        /// </summary>
        public int TaxCodeID
        {
            get
            {
                if (DG.DB.Utils.Basic.IDNull == _TaxCodeID)
                {
                    _TaxCodeID = Connection.GetSingleDBValueNZInt("SELECT TaxCodeID FROM SHTaxCodes WHERE TaxCode = '" + _Properties.Name + "'");

                    if (DG.DB.Utils.Basic.IDNull == _TaxCodeID)
                    {
                        CoShTaxCode newTC = new CoShTaxCode();

                        newTC.Active = false;
                        newTC.Description = _Properties.Name + " tax system";
                        newTC.SystemCode = true;
                        newTC.TaxCode = _Properties.Name;

                        _TaxCodeID = newTC.Create();
                    }
                }

                return _TaxCodeID;
            }
        }

        /// <summary>
        /// Called back during InvoiceBasisesGet, because CalcTax passes this engine as the
        /// IBasisHandler. Appends to the _taxables that CalcTax just assigned.
        /// </summary>
        public void AddBasisLine(DORRORELTaxableLine line)
        {
            _taxables.Lines.Add(line);
        }

        /// <summary>
        /// A tax flag whose BitValue is 0 forces the line to non-taxable. Any other flag leaves
        /// IsTaxable as it was.
        /// </summary>
        public void HandleFlagNonTaxableAdjustment( DORRORELTaxableLine line )
        {
            if (CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(line.TaxFlagID).BitValue == 0)
                line.IsTaxable = false;
        }

        public Boolean NeedDetailDestinationAddress { get { return true; } }

        public Boolean NeedDetailSourceAddress { get { return true; } }

        public int GetEffectiveTaxFlagID(int iLineTaxFlagID)
        {
            return iLineTaxFlagID;
        }

        /// <summary>
        /// The argument is ignored: every line is mapped to this engine's own tax code.
        /// </summary>
        public int GetEffectiveTaxCodeID(int iTaxCodeID)
        {
            return TaxCodeID;
        }

        public int GetSCBillingAggregationLocation(int iDistributionLocationID)
        {
            return iDistributionLocationID;
        }

        public void SetInfoOnly(Boolean bInfoOnly)
        {
            _taxables.InfoOnly = bInfoOnly;
        }


        #endregion

        public bool TaxCalcDelayed { get { return true; } }

        public bool TaxResultsShow { get; set; }

        public string OnVerb(string sKey, object payload)
        {
            return "";
        }

        public string[] Verbs { get { return new string[0]; } }

        /// <summary>
        /// Returns a copy, so callers can change settings without affecting the live ones until
        /// they pass them to PropertiesSave.
        /// </summary>
        public DG.Utils.LBI.ITaxEngineProperties Properties { get { return _Properties.Clone(); } }

        public void PropertiesLoad()
        {
            _Properties.Enabled = Core.NZGetRegValueEZBool(Core.REG_SUBKEY_ENUM.coshDB, "ExactorEnabled");
            _Properties.MerchantID = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.coshDB, "ExactorMerchantID");
            _Properties.TaxLiabilityGLAccount = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.coshDB, "ExactorTaxLiabilityGLAccount");
            _Properties.UserID = Core.NZGetRegValueEZString(Core.REG_SUBKEY_ENUM.coshDB, "ExactorUserID");
            _Properties.Trace = Core.NZGetRegValueEZBool(Core.REG_SUBKEY_ENUM.coshDB, "ExactorTrace");
        }

        public void PropertiesSave(object props)
        {
            // The passed object replaces the live settings before they are written. A wrong type
            // throws at the cast before any registry write.
            _Properties = (ExactorTaxEngineProperties)props;
            Core.SetRegValueEZBool(Core.REG_SUBKEY_ENUM.coshDB, "ExactorEnabled", _Properties.Enabled);
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.coshDB, "ExactorMerchantID", _Properties.MerchantID);
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.coshDB, "ExactorTaxLiabilityGLAccount", _Properties.TaxLiabilityGLAccount);
            Core.SetRegValueEZString(Core.REG_SUBKEY_ENUM.coshDB, "ExactorUserID", _Properties.UserID);
            Core.SetRegValueEZBool(Core.REG_SUBKEY_ENUM.coshDB, "ExactorTrace", _Properties.Trace);
        }

        public string TaxCompanyCode(object oInvoice)
        {
            return "";
        }

        /// <summary>
        /// Copies ledger and tax-flag attributes from each taxable line onto the matching result
        /// detail. Details with no matching line keep their values.
        /// </summary>
        private DORRORELTaxResult MergeTaxableInfoIntoResult(DORRORELTaxResult theResult, DORRORELTaxables theTaxables)
        {
            Dictionary<string, DORRORELTaxableLine> taxableLines = TaxableLineNumberMap(theTaxables);

            theResult.TaxDetails.ForEach(d =>
                {
                    DORRORELTaxableLine l;

                    // Keys carry a "_" prefix, so a detail matches only if its LineNumber has that
                    // form. For example, taxable line "3" matches only detail "_3".
                    if (taxableLines.TryGetValue(d.LineNumber, out l))
                    {
                        d.BalanceSheetGroupID = l.BalanceSheetGroupID;
                        d.BranchID = l.BranchID;
                        d.DivisionID = l.DivisionID;
                        d.IsTaxable = l.IsTaxable;
                        d.TaxExemptCodeID = l.TaxExemptCodeID;
                        d.TaxFlag = l.TaxFlagBitValue;
                        d.OriginalTaxFlagID = l.TaxFlagID;
                    }
                });

            return theResult;
        }

        private Dictionary<string, DORRORELTaxableLine> TaxableLineNumberMap(DORRORELTaxables ts)
        {
            Dictionary<string, DORRORELTaxableLine> ls = new Dictionary<string, DORRORELTaxableLine>();

            ts.Lines.ForEach(l => ls.Add("_" + l.LineNumber, l));

            return ls;
        }

        private void Trace(string theSubject, object theData = null)
        {
            // Does nothing unless tracing is enabled. When it is, the data goes to
            // System.Diagnostics.Trace and also, serialized to JSON, into the activity log entry.
            if (_Properties.Trace)
            {
                string traceDetails = "";

                if (theData != null)
                {
                    System.Diagnostics.Trace.Write(theData);

                    var serializer = new JavaScriptSerializer();

                    traceDetails = serializer.Serialize(theData);
                }

                DG.Common.Diagnostics.EventLog.ActivityLogEntry(EventLogEntryType.Information, theSubject, traceDetails);
            }
        }

        private void Kludge_RenumberLineItems(List<DORRORELTaxableLine> ls)
        {
            var newIndex = 0;

            ls.ForEach(l => l.LineNumber = (++newIndex).ToString());
        }

        /// <summary>
        /// Picks a commit date that falls inside the invoice's GL period. GetDateRange gives the
        /// lower bound at [0] and the upper bound at [1], both inclusive.
        /// </summary>
        DateTime ImputeCommitDate(CoARInvoice theInvoice)
        {
            DateTime[] theBounds = new CoGLPeriod(theInvoice.Period).GetDateRange();

            var now = DateTime.Now;

            // the transdate is logically correct
            if ((theInvoice.TransDate >= theBounds[0]) && (theInvoice.TransDate <= theBounds[1]))
                return theInvoice.TransDate;

            // it's not logical, but serendipity wins out because "now" is within bounds
            if ( (now >= theBounds[0]) && (now <= theBounds[1]))
                return now;

            // neither transdate nor "now" are within bounds and transdate falls before the lower bound, so go with the lower bound
            if (theInvoice.TransDate < theBounds[0])
                return theBounds[0];

            // transdate and "now" ain't in bounds and transdate goes beyond upper bound, so go with the upper bound :)
            return theBounds[1];
        }

        /// <summary>
        /// With a null mapper, no check is made and nothing is thrown.
        /// </summary>
        public void ThrowOnServiceError(ITaxEngineMapper e, object r)
        {
            if (e != null)
                if (e.ContainsError(r))
                    throw new ApplicationException("The tax engine detected an error in the calculation request. If tracing has been enabled [Tools -> Options -> Tax Options -> Configure Selected Tax Engine] the request and respsonse were recorded in the system activity log.");
        }
    }
}
