/*
 * Builds tax-engine basis lines from A/R invoices, service-contract billings, sales orders,
 * quotes, fulfillments, service-call reports and A/P and P/O vouchers, and maps the engine's
 * results back into local tax details and tax authorities. InvoiceBasisesGet(object, ...) picks a
 * typed builder from a module string, using the same strings TaxModuleString produces. Each
 * builder creates DORRORELTaxableLine objects, stamps the tax flag with PopulateTaxFlag, and hands
 * each line to an IBasisHandler, first for a non-taxable adjustment and then to be added.
 * InvoiceHeaderDataGet and InvoiceHeaderTaxableDataGet build the document-level DORRORELTaxables
 * with company, reference number, customer and addresses. On the way back,
 * MapTaxResultOntoTaxDetails maps each engine detail through MapTaxDetail, which finds or creates
 * a tax authority, and then sums the details per tax flag in AggregateDetails. A static
 * exemption-number cache is shared by every builder and is cleared at the start of each dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.DB;
using DG.DB.Utils;
using DG.EA.BL;
using DG.Exceptions;
using DG.Resources;
using DG.Utils.Conversion;
using General = DG.Utils.Conversion.General;
using DG.Utils.LBI;

namespace quateMex
{
    /// <summary>
    /// Static helpers only; the one piece of state is shared across all callers in the process: the
    /// exemption-number cache, plus the fixed module-string map.
    /// </summary>
    public class TaxUtils
    {
        /// <summary>
        /// Cache of customer exemption numbers keyed "exemptCode-billTo-shipTo-customer", filled by
        /// TaxExemptNumber so that one document with many lines queries each combination only once;
        /// InvoiceBasisesGet(object, ...) clears it, while the typed overloads called directly do
        /// not.
        /// </summary>
        static Dictionary<string, string> _dctExemptNumbers = new Dictionary<string, string>();

        /// <summary>
        /// Resolves the company code sent as DORRORELTaxables.Company: it finds the balance sheet
        /// group for the invoice's branch with type 1 and returns that group's number, not its ID.
        /// </summary>
        internal static string CompanyCode(CoDGInvoiceBase theInvoice)
        {
            int companyType = 1;
            var glBalanceSheetGroups = CoConnection.Instance.GL.BalanceSheetGroups;
            // The string argument is passed through to the balance sheet group lookup together
            // with the branch and type; the resulting ID is only used to load the group on the
            // next line.
            int companyId = glBalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(theInvoice.BranchID, companyType, "AvalaraTaxEngine");
            return glBalanceSheetGroups.GetBalanceSheetGroup(companyId).BalanceSheetGroupNumber;
        }

        /// <summary>
        /// Callback contract through which every basis builder talks to the caller: the builders
        /// decide which lines exist and what they contain, and the handler resolves effective codes
        /// and flags, may adjust a line, and collects the finished lines.
        /// </summary>
        internal interface IBasisHandler
        {
            /// <summary>
            /// Receives each finished line, always after PopulateTaxFlag and
            /// HandleFlagNonTaxableAdjustment have run on it.
            /// </summary>
            void AddBasisLine(DORRORELTaxableLine line);
            /// <summary>
            /// Passed into AddressUtil when a ship-from address is built for sales and service-call
            /// item lines.
            /// </summary>
            bool NeedDetailSourceAddress { get; }
            /// <summary>
            /// Passed into AddressUtil when a ship-to address is resolved for the aggregated
            /// service-contract billing lines.
            /// </summary>
            bool NeedDetailDestinationAddress { get; }

            /// <summary>
            /// Translates a stored tax flag ID; the builders call it while building aggregation
            /// keys, so the translated ID, not the stored one, ends up on the line.
            /// </summary>
            int GetEffectiveTaxFlagID(int iLineTaxFlagID);

            /// <summary>
            /// Translates a stored tax code ID; the builders write the result back onto the
            /// document or detail, so the document itself is changed by building the basis.
            /// </summary>
            int GetEffectiveTaxCodeID(int iTaxCodeID);

            /// <summary>
            /// Called once per line, after the flag fields are set and before AddBasisLine, so any
            /// adjustment can depend on the flag.
            /// </summary>
            void HandleFlagNonTaxableAdjustment(DORRORELTaxableLine line);

            /// <summary>
            /// Maps a distribution or charge location to the value placed in the last key part of
            /// the service-contract aggregation keys; entries with different results stay on
            /// separate lines and get separately resolved ship-to addresses.
            /// </summary>
            int GetSCBillingAggregationLocation(int iDistributionLocationID);

            /// <summary>
            /// Called only by the service-contract builder, and only for CoSCQBilling, with true
            /// when FinalTax is false.
            /// </summary>
            void SetInfoOnly(bool bInfoOnly);
        }

        /// <summary>
        /// Entry point: chooses the builder from the module string and the runtime type of the
        /// invoice. A module string whose type guard fails, or an unknown module string, reaches
        /// the exception at the end.
        /// </summary>
        internal static void InvoiceBasisesGet(object theInvoice, string sModule, IBasisHandler handler)
        {
            // Clears the exemption cache before every run, so exemption numbers read from the
            // database during an earlier run are not reused.
            _dctExemptNumbers.Clear();
            CoDGInvoiceBase oInvoice = theInvoice as CoDGInvoiceBase;
            switch (sModule)
            {
                // The "when" guards make a module string usable only with its matching invoice
                // type; for example "A/R" with a sales order skips this case and ends in the
                // exception.
                case "A/R" when oInvoice is CoARInvoice:
                    InvoiceBasisesGet(oInvoice as CoARInvoice, handler);
                    return;
                case "S/C I" when oInvoice is CoSCBillingBase:
                    InvoiceBasisesGet(oInvoice as CoSCBillingBase, handler);
                    return;
                // "S/O" serves both orders and quotes, so the type is tested inside the case
                // instead of in a guard.
                case "S/O":
                    if (oInvoice is CoSOOrder)
                    {
                        InvoiceBasisesGet(oInvoice as CoSOOrder, handler);
                        return;
                    }
                    else if (oInvoice is CoSOQuote)
                    {
                        InvoiceBasisesGet(oInvoice as CoSOQuote, handler);
                        return;
                    }
                    // Neither an order nor a quote: breaking out of the switch leads to the
                    // exception below.
                    break;
                case "SOF" when oInvoice is CoSOFulfill:
                    InvoiceBasisesGet(oInvoice as CoSOFulfill, handler);
                    return;
                case "S/C" when oInvoice is CoSCQReport:
                    InvoiceBasisesGet(oInvoice as CoSCQReport, handler);
                    return;
                // A/P and P/O both take a CoAPVoucher but read different detail lists: Details for
                // A/P and PODetails for P/O.
                case "A/P":
                    InvoiceBasisesGetAP(oInvoice as CoAPVoucher, handler);
                    return;
                case "P/O":
                    InvoiceBasisesGetPO(oInvoice as CoAPVoucher, handler);
                    return;
            }
            // The message names the module and the runtime type, for example "sModule (S/O) does
            // not accept invoice type (CoARInvoice)".
            throw new Exception(string.Format(@"sModule ({0}) does not accept invoice type ({1})", sModule, theInvoice.GetType().Name));
        }

        /// <summary>
        /// A/R invoice basis: one line per detail, then one freight line per distinct combination
        /// of tax code, branch, division, balance sheet group, taxability and exemption code
        /// gathered from the details' freight.
        /// </summary>
        internal static void InvoiceBasisesGet(CoARInvoice miscChargeInvoice, IBasisHandler handler)
        {
            CoAggregatorCurrency oAggregator = new CoAggregatorCurrency();
            // The header tax code is resolved once and written back before the loop, because
            // details without their own tax code inherit it.
            miscChargeInvoice.TaxCodeID = handler.GetEffectiveTaxCodeID(miscChargeInvoice.TaxCodeID);
            for (int i = 0; i < miscChargeInvoice.Details.Count; i++)
            {
                // Header taxability, tax code and exemption code are the defaults; a detail with
                // its own tax code (not Basic.IDNull) replaces all three with its own values.
                bool taxable = miscChargeInvoice.Taxable;
                int taxCodeID = miscChargeInvoice.TaxCodeID;
                int taxExemptCodeID = miscChargeInvoice.TaxExemptCodeID;
                if (miscChargeInvoice.Details[i].TaxCodeID != Basic.IDNull)
                {
                    miscChargeInvoice.Details[i].TaxCodeID = handler.GetEffectiveTaxCodeID(miscChargeInvoice.Details[i].TaxCodeID);
                    taxable = miscChargeInvoice.Details[i].Taxable;
                    taxCodeID = miscChargeInvoice.Details[i].TaxCodeID;
                    taxExemptCodeID = miscChargeInvoice.Details[i].TaxExemptCodeID;
                }
                // The unit amount applies the invoice-level discount rate to the detail amount,
                // with a quantity of 1; for example an Amount of 200 with a DiscountRate of 0.1
                // gives 200 × 0.9 = 180. IsDiscounted reflects only the invoice rate.
                DORRORELTaxableLine line = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = miscChargeInvoice.Details[i].BalanceSheetGroupID,
                    BranchID = miscChargeInvoice.Details[i].BranchID,
                    CustomerTaxExemptionNo = TaxExemptNumber(taxable, taxExemptCodeID, miscChargeInvoice.BillToID,
                        miscChargeInvoice.LocationID, miscChargeInvoice.CustomerID),
                    Description = miscChargeInvoice.Details[i].Description,
                    DivisionID = miscChargeInvoice.Details[i].DivisionID,
                    IsDiscounted = miscChargeInvoice.DiscountRate != 0,
                    IsTaxable = taxable,
                    LineItemCode = "",
                    LineNumber = miscChargeInvoice.Details[i].LineNumber,
                    LineQuantity = 1,
                    LineUnitAmount = (currency)((miscChargeInvoice.Details[i].Amount) * (1 - miscChargeInvoice.DiscountRate)),
                    TaxCodeID = taxCodeID,
                    TaxExemptCodeID = taxExemptCodeID
                };
                // The order matters: the flag fields must be set before the handler's non-taxable
                // adjustment reads the line, and the line is added only after that adjustment.
                PopulateTaxFlag(line, miscChargeInvoice.Details[i].TaxFlag, miscChargeInvoice.Details[i].TaxFlagID);
                handler.HandleFlagNonTaxableAdjustment(line);
                handler.AddBasisLine(line);
                // Freight is not sent on the detail line; it is keyed by tax code, branch,
                // division, balance sheet group, taxable bit and exemption code, for example tax
                // code 12, branch 3, division 1, group 2, taxable, exemption 0 gives
                // "12-3-1-2-1-0".
                if (miscChargeInvoice.Details[i].Freight != 0)
                {
                    //IFreightTaxable - for all tax engines, we need to be aggregating freight for each tax code and other things that effect tax placement
                    oAggregator.Append(taxCodeID + "-" + line.BranchID + "-" + line.DivisionID + "-" +
                        line.BalanceSheetGroupID + "-" + ((taxable) ? "1" : "0") + "-" + taxExemptCodeID, miscChargeInvoice.Details[i].Freight);
                }
            }
            // Each aggregator entry becomes one freight line; the key is split back on '-' so that
            // the parts line up with the order in which the key was built.
            for (int i = 0; i < oAggregator.Count(); i++)
            {
                string[] keyParts = oAggregator.ItemKey(i).Split('-');
                // keyParts[4] holds the detail's taxable bit, "1" or "0", and is used below both
                // for IsTaxable and for the exemption-number lookup.
                bool notTaxable = General.ConvertToBool(keyParts[4]);
                int exemptCode = int.Parse(keyParts[5]);
                int taxCodeId = handler.GetEffectiveTaxFlagID(miscChargeInvoice.FreightTaxFlagID);
                // Freight lines are numbered by their position in the aggregator, "f1", "f2" and
                // so on, and take their tax code from key part 0.
                DORRORELTaxableLine line = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = int.Parse(keyParts[3]),
                    BranchID = int.Parse(keyParts[1]),
                    CustomerTaxExemptionNo = TaxExemptNumber(notTaxable, exemptCode, miscChargeInvoice.BillToID,
                        miscChargeInvoice.LocationID, miscChargeInvoice.CustomerID),
                    DivisionID = int.Parse(keyParts[2]),
                    IsTaxable = notTaxable,
                    TaxCodeID = int.Parse(keyParts[0]),
                    TaxExemptCodeID = exemptCode,
                    Description = "Freight Charge " + (1 + i),
                    IsDiscounted = false,
                    LineItemCode = "Freight",
                    LineNumber = "f" + (1 + i),
                    LineQuantity = 1,
                    LineUnitAmount = oAggregator.ItemAmount(i)
                };
                // Every freight line uses the invoice's single freight tax flag, whichever details
                // the freight came from.
                PopulateTaxFlag(line, miscChargeInvoice.FreightTaxFlag, miscChargeInvoice.FreightTaxFlagID);
                handler.HandleFlagNonTaxableAdjustment(line);
                handler.AddBasisLine(line);
            }
        }

        /// <summary>
        /// Service-contract billing basis: for each contract, its base, lease and overage
        /// distributions and its misc charges (contract-level and equipment-level together) are
        /// grouped separately by a nine-part key, and each group becomes one line.
        /// </summary>
        internal static void InvoiceBasisesGet(CoSCBillingBase contractInvoice, IBasisHandler handler)
        {
            if (contractInvoice is CoSCQBilling)
            {
                // A CoSCQBilling that is not final tax is marked info-only on the handler before
                // any line is produced.
                handler.SetInfoOnly(!((CoSCQBilling)contractInvoice).FinalTax);
            }
            // A billing with no contracts produces no lines.
            if (contractInvoice.Contracts.Count > 0)
            {
                CoAggregatorCurrency oAggregator = new CoAggregatorCurrency();
                CoSCBillingContract contract = null;
                for (int iContractIndex = 0; iContractIndex < contractInvoice.Contracts.Count; iContractIndex++)
                {
                    // One aggregator is reused and cleared before each charge group, so amounts
                    // never carry over between groups or contracts.
                    oAggregator.Clear();
                    contract = contractInvoice.Contracts[iContractIndex];
                    for (int iDistributionIndex = 0; iDistributionIndex < contract.BaseDistributions.Count; iDistributionIndex++)
                    {
                        // The aggregation location is resolved first because it becomes key part 8
                        // and later drives the ship-to address.
                        int iSCBillingAggregationLocation = handler.GetSCBillingAggregationLocation(contract.BaseDistributions[iDistributionIndex].LocationID);
                        // The resolved tax code is written back onto the distribution before it
                        // goes into the key.
                        contract.BaseDistributions[iDistributionIndex].TaxCodeID = handler.GetEffectiveTaxCodeID(contract.BaseDistributions[iDistributionIndex].TaxCodeID);
                        // Key parts are: 0 flag bit value, 1 effective flag ID, 2 tax code, 3
                        // branch, 4 division, 5 balance sheet group, 6 taxable bit, 7 exemption
                        // code, 8 aggregation location. Base amounts are net of the distribution's
                        // DiscAmount, for example 500 − 50 = 450.
                        oAggregator.Append(
                              contract.BaseDistributions[iDistributionIndex].TaxFlag + "-" +
                              handler.GetEffectiveTaxFlagID(contract.BaseDistributions[iDistributionIndex].TaxFlagID) + "-" +
                              contract.BaseDistributions[iDistributionIndex].TaxCodeID + "-" +
                              contract.BaseDistributions[iDistributionIndex].BranchID + "-" +
                              contract.BaseDistributions[iDistributionIndex].DivisionID + "-" +
                              contract.BaseDistributions[iDistributionIndex].BalanceSheetGroupID + "-" +
                              ((contract.BaseDistributions[iDistributionIndex].Taxable) ? "1" : "0") + "-" +
                              contract.BaseDistributions[iDistributionIndex].TaxExemptCodeID +  "-"  +
                              iSCBillingAggregationLocation, (contract.BaseDistributions[iDistributionIndex].Amount - contract.BaseDistributions[iDistributionIndex].DiscAmount));
                    }
                    for (int iLoop = 0; iLoop < oAggregator.Count(); iLoop++)
                    {
                        // Base groups whose total is exactly zero are skipped, so they produce no
                        // line.
                        if ((currency)0 == oAggregator.ItemAmount(iLoop))
                            continue;

                        string[] sKeyParts = oAggregator.ItemKey(iLoop).Split('-');
                        // Key part 7 is the exemption code; it is parsed once and used both for
                        // the exemption-number lookup and for TaxExemptCodeID.
                        int iTaxExempt= int.Parse(sKeyParts[7]);
                        // The customer ID is passed as both the ship-to and the customer argument
                        // of TaxExemptNumber. Line numbers carry the contract index only after the
                        // first contract: the first base line of contract 0 is "b1", of contract 1
                        // "b1-1" and of contract 2 "b2-1".
                        DORRORELTaxableLine line = new DORRORELTaxableLine
                        {
                            BalanceSheetGroupID = int.Parse(sKeyParts[5]),
                            BranchID = int.Parse(sKeyParts[3]),
                            CustomerTaxExemptionNo = TaxExemptNumber(
                                 General.ConvertToBool(sKeyParts[6]), iTaxExempt,
                                 contractInvoice.BillToID, contractInvoice.CustomerID, contractInvoice.CustomerID),
                            Description = "Base Charge " + (iLoop + 1),
                            DivisionID = int.Parse(sKeyParts[4]),
                            IsDiscounted = false,
                            IsTaxable = General.ConvertToBool(sKeyParts[6]),
                            LineItemCode = "Base",
                            LineNumber = "b" + ((iContractIndex > 0) ? iContractIndex + "-" : "") + (iLoop + 1),
                            LineQuantity = 1,
                            LineUnitAmount = oAggregator.ItemAmount(iLoop),
                            ShipTo = AddressUtil.TaxableAddressForBillingDistributions(sKeyParts[8], contract.BaseDistributions, handler.NeedDetailDestinationAddress),
                            TaxCodeID = int.Parse(sKeyParts[2]),
                            TaxExemptCodeID = iTaxExempt
                        };
                        // Key parts 0 and 1 give the flag bit value and the effective flag ID, so
                        // the flag fields come from the group and not from any one distribution.
                        PopulateTaxFlag(line, int.Parse(sKeyParts[0]), int.Parse(sKeyParts[1]));
                        handler.HandleFlagNonTaxableAdjustment(line);
                        handler.AddBasisLine(line);
                    }
                    // Lease distributions are grouped by the same nine-part key, with their gross
                    // Amount and no discount deduction.
                    oAggregator.Clear();
                    for (int iDistributionIndex = 0; iDistributionIndex < contract.LeaseDistributions.Count; iDistributionIndex++)
                    {
                        int iSCBillingAggregationLocation = handler.GetSCBillingAggregationLocation(contract.LeaseDistributions[iDistributionIndex].LocationID);
                        contract.LeaseDistributions[iDistributionIndex].TaxCodeID = handler.GetEffectiveTaxCodeID(contract.LeaseDistributions[iDistributionIndex].TaxCodeID);
                        oAggregator.Append(
                            contract.LeaseDistributions[iDistributionIndex].TaxFlag + "-" +
                            handler.GetEffectiveTaxFlagID(contract.LeaseDistributions[iDistributionIndex].TaxFlagID) + "-" +
                            contract.LeaseDistributions[iDistributionIndex].TaxCodeID + "-" +
                            contract.LeaseDistributions[iDistributionIndex].BranchID + "-" +
                            contract.LeaseDistributions[iDistributionIndex].DivisionID + "-" +
                            contract.LeaseDistributions[iDistributionIndex].BalanceSheetGroupID + "-" +
                            ((contract.LeaseDistributions[iDistributionIndex].Taxable) ? "1" : "0") + "-" +
                            contract.LeaseDistributions[iDistributionIndex].TaxExemptCodeID + "-" +
                            iSCBillingAggregationLocation,
                            contract.LeaseDistributions[iDistributionIndex].Amount);
                    }
                    // Lease groups are emitted even when their total is zero; only base and
                    // overage skip zero totals.
                    for (int iLoop = 0; iLoop < oAggregator.Count(); iLoop++)
                    {
                        string[] sKeyParts = oAggregator.ItemKey(iLoop).Split('-');
                        int iTaxExempt = int.Parse(sKeyParts[7]);
                        // Lease lines use the prefix "l" and resolve ship-to against the lease
                        // distributions.
                        DORRORELTaxableLine line = new DORRORELTaxableLine
                        {
                            BalanceSheetGroupID = int.Parse(sKeyParts[5]),
                            BranchID = int.Parse(sKeyParts[3]),
                            CustomerTaxExemptionNo = TaxExemptNumber(
                                 General.ConvertToBool(sKeyParts[6]), iTaxExempt,
                                 contractInvoice.BillToID, contractInvoice.CustomerID, contractInvoice.CustomerID),
                            Description = "Lease Charge " + (iLoop + 1),
                            DivisionID = int.Parse(sKeyParts[4]),
                            IsDiscounted = false,
                            IsTaxable = General.ConvertToBool(sKeyParts[6]),
                            LineItemCode = "Lease",
                            LineNumber = "l" + ((iContractIndex > 0) ? iContractIndex + "-" : "") + (iLoop + 1),
                            LineQuantity = 1,
                            LineUnitAmount = oAggregator.ItemAmount(iLoop),
                            ShipTo = AddressUtil.TaxableAddressForBillingDistributions(sKeyParts[8], contract.LeaseDistributions, handler.NeedDetailDestinationAddress),
                            TaxCodeID = int.Parse(sKeyParts[2]),
                            TaxExemptCodeID = iTaxExempt
                        };
                        PopulateTaxFlag(line, int.Parse(sKeyParts[0]), int.Parse(sKeyParts[1]));
                        handler.HandleFlagNonTaxableAdjustment(line);
                        handler.AddBasisLine(line);
                    }
                    // Overage distributions follow the same keying, with gross amounts.
                    oAggregator.Clear();
                    for (int iDistributionIndex = 0; iDistributionIndex < contract.OverageDistributions.Count; iDistributionIndex++)
                    {
                        int iSCBillingAggregationLocation = handler.GetSCBillingAggregationLocation(contract.OverageDistributions[iDistributionIndex].LocationID);
                        contract.OverageDistributions[iDistributionIndex].TaxCodeID = handler.GetEffectiveTaxCodeID(contract.OverageDistributions[iDistributionIndex].TaxCodeID);
                        oAggregator.Append(
                            contract.OverageDistributions[iDistributionIndex].TaxFlag + "-" +
                            handler.GetEffectiveTaxFlagID(contract.OverageDistributions[iDistributionIndex].TaxFlagID) + "-" +
                            contract.OverageDistributions[iDistributionIndex].TaxCodeID + "-" +
                            contract.OverageDistributions[iDistributionIndex].BranchID + "-" +
                            contract.OverageDistributions[iDistributionIndex].DivisionID + "-" +
                            contract.OverageDistributions[iDistributionIndex].BalanceSheetGroupID + "-" +
                            ((contract.OverageDistributions[iDistributionIndex].Taxable) ? "1" : "0") + "-" +
                            contract.OverageDistributions[iDistributionIndex].TaxExemptCodeID + "-" +
                            iSCBillingAggregationLocation,
                            contract.OverageDistributions[iDistributionIndex].Amount);
                    }
                    for (int iLoop = 0; iLoop < oAggregator.Count(); iLoop++)
                    {
                        // As with base charges, zero-total overage groups are skipped.
                        if ((currency)0 == oAggregator.ItemAmount(iLoop))
                            continue;

                        string[] sKeyParts = oAggregator.ItemKey(iLoop).Split('-');
                        int iTaxExempt = int.Parse(sKeyParts[7]);
                        // Overage lines use the prefix "o" and resolve ship-to against the overage
                        // distributions.
                        DORRORELTaxableLine line = new DORRORELTaxableLine
                        {
                            BalanceSheetGroupID = int.Parse(sKeyParts[5]),
                            BranchID = int.Parse(sKeyParts[3]),
                            CustomerTaxExemptionNo = TaxExemptNumber(
                                 General.ConvertToBool(sKeyParts[6]), iTaxExempt,
                                 contractInvoice.BillToID, contractInvoice.CustomerID, contractInvoice.CustomerID),
                            Description = "Overage Charge " + (iLoop + 1),
                            DivisionID = int.Parse(sKeyParts[4]),
                            IsDiscounted = false,
                            IsTaxable = General.ConvertToBool(sKeyParts[6]),
                            LineItemCode = "Overage",
                            LineNumber = "o" + ((iContractIndex > 0) ? iContractIndex + "-" : "") + (iLoop + 1),
                            LineQuantity = 1,
                            LineUnitAmount = oAggregator.ItemAmount(iLoop),
                            ShipTo = AddressUtil.TaxableAddressForBillingDistributions(sKeyParts[8], contract.OverageDistributions, handler.NeedDetailDestinationAddress),
                            TaxCodeID = int.Parse(sKeyParts[2]),
                            TaxExemptCodeID = iTaxExempt
                        };
                        PopulateTaxFlag(line, int.Parse(sKeyParts[0]), int.Parse(sKeyParts[1]));
                        handler.HandleFlagNonTaxableAdjustment(line);
                        handler.AddBasisLine(line);
                    }

                    //MISCELLANEOUS CHARGES
                    //-------------------------------------------------------
                    oAggregator.Clear();
                    // Contract-level misc charges go into the same aggregator as the equipment
                    // misc charges below, so equal keys from both sources end up in one entry.
                    for (int iLoop = 0; iLoop < contract.MiscCharges.Count; iLoop++)
                    {
                        CoSCBillingContractMiscCharge oCharge = contract.MiscCharges[iLoop];
                        int iSCBillingAggregationLocation = handler.GetSCBillingAggregationLocation(oCharge.LocationID);
                        // The resolved tax code is written back onto each charge, as for the
                        // distributions.
                        oCharge.TaxCodeID = handler.GetEffectiveTaxCodeID(oCharge.TaxCodeID);
                        oAggregator.Append(
                            oCharge.TaxFlag + "-" +
                            handler.GetEffectiveTaxFlagID(oCharge.TaxFlagID) + "-" +
                            oCharge.TaxCodeID + "-" +
                            oCharge.BranchID + "-" +
                            oCharge.DivisionID + "-" +
                            oCharge.BalanceSheetGroupID + "-" +
                            ((oCharge.Taxable) ? "1" : "0") + "-" +
                            oCharge.TaxExemptCodeID + "-" +
                            iSCBillingAggregationLocation,
                            oCharge.Amount);
                    }
                    // Each equipment's own misc charges are appended with the same nine-part key
                    // as the contract-level ones.
                    for (int iDistributionIndex = 0; iDistributionIndex < contract.Equipments.Count; iDistributionIndex++)
                    {
                        for (int iMiscLoop = 0; iMiscLoop < contract.Equipments[iDistributionIndex].MiscCharges.Count; iMiscLoop++)
                        {
                            CoSCBillingContractMiscCharge oCharge = contract.Equipments[iDistributionIndex].MiscCharges[iMiscLoop];
                            int iSCBillingAggregationLocation = handler.GetSCBillingAggregationLocation(oCharge.LocationID);
                            oCharge.TaxCodeID = handler.GetEffectiveTaxCodeID(oCharge.TaxCodeID);
                            oAggregator.Append(
                                oCharge.TaxFlag + "-" +
                                handler.GetEffectiveTaxFlagID(oCharge.TaxFlagID) + "-" +
                                oCharge.TaxCodeID + "-" +
                                oCharge.BranchID + "-" +
                                oCharge.DivisionID + "-" +
                                oCharge.BalanceSheetGroupID + "-" +
                                ((oCharge.Taxable) ? "1" : "0") + "-" +
                                oCharge.TaxExemptCodeID + "-" +
                                iSCBillingAggregationLocation,
                                oCharge.Amount);
                        }
                    }
                    // Misc lines use the prefix "m"; their ship-to is resolved against both the
                    // contract-level charges and the equipment list, because a group may hold
                    // charges from either source.
                    for (int iLoop = 0; iLoop < oAggregator.Count(); iLoop++)
                    {
                        string[] sKeyParts = oAggregator.ItemKey(iLoop).Split('-');
                        int iTaxExempt = int.Parse(sKeyParts[7]);
                        DORRORELTaxableLine line = new DORRORELTaxableLine
                        {
                            BalanceSheetGroupID = int.Parse(sKeyParts[5]),
                            BranchID = int.Parse(sKeyParts[3]),
                            CustomerTaxExemptionNo = TaxExemptNumber(
                                 General.ConvertToBool(sKeyParts[6]), iTaxExempt,
                                 contractInvoice.BillToID, contractInvoice.CustomerID, contractInvoice.CustomerID),
                            Description = "Miscellaneous Charge " + (iLoop + 1),
                            DivisionID = int.Parse(sKeyParts[4]),
                            IsDiscounted = false,
                            IsTaxable = General.ConvertToBool(sKeyParts[6]),
                            LineItemCode = "Miscellaneous",
                            LineNumber = "m" + ((iContractIndex > 0) ? iContractIndex + "-" : "") + (iLoop + 1),
                            LineQuantity = 1,
                            LineUnitAmount = oAggregator.ItemAmount(iLoop),
                            ShipTo = AddressUtil.TaxableAddressForBillingMiscCharges(sKeyParts[8], contract.MiscCharges, contract.Equipments, handler.NeedDetailDestinationAddress),
                            TaxCodeID = int.Parse(sKeyParts[2]),
                            TaxExemptCodeID = iTaxExempt
                        };
                        PopulateTaxFlag(line, int.Parse(sKeyParts[0]), int.Parse(sKeyParts[1]));
                        handler.HandleFlagNonTaxableAdjustment(line);
                        handler.AddBasisLine(line);
                    }
                    contract = null;
                }
                oAggregator = null;
            }
        }

        /// <summary>
        /// Sales order basis: an optional freight line using the header's tax settings, then one
        /// line per billable detail, or per every detail when the registry option includes
        /// non-billable items.
        /// </summary>
        internal static void InvoiceBasisesGet(CoSOOrder salesOrder, IBasisHandler handler)
        {
            // The header tax code is resolved and written back; every line of the order uses it,
            // because details carry no tax code of their own here.
            salesOrder.TaxCodeID = handler.GetEffectiveTaxCodeID(salesOrder.TaxCodeID);
            // Freight becomes a single line "f1" with branch from the order and division and
            // balance sheet group both 0.
            if (0 != salesOrder.Freight)
            {
                DORRORELTaxableLine line = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = 0,
                    BranchID = salesOrder.BranchID,
                    CustomerTaxExemptionNo = TaxExemptNumber(salesOrder.Taxable, salesOrder.TaxExemptCodeID, salesOrder.BillToID, salesOrder.LocationID, salesOrder.CustomerID),
                    Description = "Freight Charge",
                    DivisionID = 0,
                    IsDiscounted = false,
                    IsTaxable = salesOrder.Taxable,
                    LineItemCode = "Freight",
                    LineNumber = "f" + 1,
                    LineQuantity = 1,
                    LineUnitAmount = salesOrder.Freight,
                    TaxCodeID = salesOrder.TaxCodeID,
                    TaxExemptCodeID = salesOrder.TaxExemptCodeID
                };
                PopulateTaxFlag(line, salesOrder.FreightTaxFlag, salesOrder.FreightTaxFlagID);
                handler.HandleFlagNonTaxableAdjustment(line);
                handler.AddBasisLine(line);
            }
            for (int iLoop = 0; iLoop < salesOrder.Details.Count; iLoop++)
            {
                // A non-billable detail gets a line only when IncludeNonBillableItemsOnTaxDetails
                // is set, and then with a unit amount of 0.
                if (salesOrder.Details[iLoop].Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
                {
                    // Line discount and order discount are applied in turn: a price of 50 with
                    // Discount 0.2 and DiscountRate 0.1 gives 50 × 0.8 × 0.9 = 36; a non-billable
                    // detail gives 0.
                    currency priceLessDiscounts = (currency)(
                           salesOrder.Details[iLoop].Bill ?
                           salesOrder.Details[iLoop].Price
                           * (1 - salesOrder.Details[iLoop].Discount)
                           * (1 - salesOrder.DiscountRate) : 0);
                    // Quantity is net of canceled units, for example 10 ordered − 3 canceled = 7;
                    // the item code comes from the detail's Item_obj, and ship-from is the
                    // detail's warehouse address.
                    DORRORELTaxableLine line = new DORRORELTaxableLine
                    {
                        BalanceSheetGroupID = 0,
                        BranchID = salesOrder.BranchID,
                        CustomerTaxExemptionNo = TaxExemptNumber(salesOrder.Taxable, salesOrder.TaxExemptCodeID, salesOrder.BillToID,
                            salesOrder.LocationID, salesOrder.CustomerID),
                        Description = salesOrder.Details[iLoop].Description,
                        DivisionID = 0,
                        IsDiscounted = salesOrder.Details[iLoop].Discount != 0,
                        IsTaxable = salesOrder.Taxable,
                        LineItemCode = salesOrder.Details[iLoop].Item_obj.Item,
                        LineNumber = salesOrder.Details[iLoop].LineNumber,
                        LineQuantity = (salesOrder.Details[iLoop].Quantity - salesOrder.Details[iLoop].Canceled),
                        LineUnitAmount = priceLessDiscounts,
                        ShipFrom = AddressUtil.TaxableAddressForSalesItemDetailWarehouse(salesOrder.Details[iLoop], handler.NeedDetailSourceAddress),
                        TaxCodeID = salesOrder.TaxCodeID,
                        TaxExemptCodeID = salesOrder.TaxExemptCodeID
                    };
                    PopulateTaxFlag(line, salesOrder.Details[iLoop].TaxFlag, salesOrder.Details[iLoop].TaxFlagID);
                    handler.HandleFlagNonTaxableAdjustment(line);
                    handler.AddBasisLine(line);
                }
            }
        }

        /// <summary>
        /// Sales quote basis: follows the sales order builder, except that the item code comes from
        /// the detail's Item and no ship-from address is set.
        /// </summary>
        internal static void InvoiceBasisesGet(CoSOQuote salesQuote, IBasisHandler handler)
        {
            salesQuote.TaxCodeID = handler.GetEffectiveTaxCodeID(salesQuote.TaxCodeID);
            // A non-zero quote freight becomes the single line "f1", taxed with the quote's own
            // settings and its freight tax flag.
            if (0 != salesQuote.Freight)
            {
                DORRORELTaxableLine line = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = 0,
                    BranchID = salesQuote.BranchID,
                    CustomerTaxExemptionNo = TaxExemptNumber(salesQuote.Taxable, salesQuote.TaxExemptCodeID, salesQuote.BillToID, salesQuote.LocationID, salesQuote.CustomerID),
                    Description = "Freight Charge",
                    DivisionID = 0,
                    IsDiscounted = false,
                    IsTaxable = salesQuote.Taxable,
                    LineItemCode = "Freight",
                    LineNumber = "f" + 1,
                    LineQuantity = 1,
                    LineUnitAmount = salesQuote.Freight,
                    TaxCodeID = salesQuote.TaxCodeID,
                    TaxExemptCodeID = salesQuote.TaxExemptCodeID
                };
                PopulateTaxFlag(line, salesQuote.FreightTaxFlag, salesQuote.FreightTaxFlagID);
                handler.HandleFlagNonTaxableAdjustment(line);
                handler.AddBasisLine(line);
            }
            for (int iLoop = 0; iLoop < salesQuote.Details.Count; iLoop++)
            {
                if (salesQuote.Details[iLoop].Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
                {
                    // Same discount chain as the order: price × (1 − line discount) × (1 − quote
                    // discount rate), or 0 for non-billable details.
                    currency priceLessDiscounts = (currency)(salesQuote.Details[iLoop].Bill ? salesQuote.Details[iLoop].Price * (1 - salesQuote.Details[iLoop].Discount)
                         * (1 - salesQuote.DiscountRate) : 0);
                    DORRORELTaxableLine line = new DORRORELTaxableLine
                    {
                        BalanceSheetGroupID = 0,
                        BranchID = salesQuote.BranchID,
                        CustomerTaxExemptionNo = TaxExemptNumber(salesQuote.Taxable, salesQuote.TaxExemptCodeID, salesQuote.BillToID,
                            salesQuote.LocationID, salesQuote.CustomerID),
                        Description = salesQuote.Details[iLoop].Description,
                        DivisionID = 0,
                        IsDiscounted = salesQuote.Details[iLoop].Discount != 0,
                        IsTaxable = salesQuote.Taxable,
                        LineItemCode = salesQuote.Details[iLoop].Item,
                        LineNumber = salesQuote.Details[iLoop].LineNumber,
                        LineQuantity = (salesQuote.Details[iLoop].Quantity - salesQuote.Details[iLoop].Canceled),
                        LineUnitAmount = priceLessDiscounts,
                        TaxCodeID = salesQuote.TaxCodeID,
                        TaxExemptCodeID = salesQuote.TaxExemptCodeID
                    };
                    PopulateTaxFlag(line, salesQuote.Details[iLoop].TaxFlag, salesQuote.Details[iLoop].TaxFlagID);
                    handler.HandleFlagNonTaxableAdjustment(line);
                    handler.AddBasisLine(line);
                }
            }
        }

        /// <summary>
        /// Fulfillment basis: lines only for details marked FulfillNow, each taxed with the
        /// settings of its own ship-to, plus freight grouped per ship-to and tax attributes.
        /// </summary>
        internal static void InvoiceBasisesGet(CoSOFulfill salesFulfillment, IBasisHandler handler)
        {
            CoAggregatorCurrency oAggregator = new CoAggregatorCurrency();
            for (int iShipTo = 0; iShipTo < salesFulfillment.ShipTos.Count; iShipTo++)
            {
                for (int iDetailLoop = 0; iDetailLoop < salesFulfillment.ShipTos[iShipTo].FulfillDetails.Count; iDetailLoop++)
                {
                    CoSOFulfillDetail detail = salesFulfillment.ShipTos[iShipTo].FulfillDetails[iDetailLoop];
                    // Details not being fulfilled now contribute neither a line nor freight.
                    if (detail.FulfillNow)
                    {
                        // The ship-to's tax code is resolved and written back once for each
                        // fulfilled detail under that ship-to, not once per ship-to.
                        salesFulfillment.ShipTos[iShipTo].TaxCodeID = handler.GetEffectiveTaxCodeID(salesFulfillment.ShipTos[iShipTo].TaxCodeID);
                        // Freight is handled below this block, so a non-billable detail that is
                        // left out still contributes its freight.
                        if (detail.Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
                        {
                            // Example: price 80, detail Discount 0.25 and fulfillment DiscountRate
                            // 0.1 give 80 × 0.75 × 0.9 = 54.
                            currency priceLessDiscounts = (currency)(detail.Bill ? detail.Price * (1 - detail.Discount) * (1 - salesFulfillment.DiscountRate) : 0);
                            // Taxability and exemption code come from the detail's ShipTo, while
                            // the tax code comes from the ship-to entry in the loop; quantity is
                            // the bill quantity, not the ordered quantity.
                            DORRORELTaxableLine line = new DORRORELTaxableLine
                            {
                                BalanceSheetGroupID = detail.BalanceSheetGroupID,
                                BranchID = detail.BranchID,
                                CustomerTaxExemptionNo = TaxExemptNumber(detail.ShipTo.Taxable, detail.ShipTo.TaxExemptCodeID,
                                    salesFulfillment.BillToID, detail.ShipTo.CustomerID, salesFulfillment.CustomerID),
                                Description = detail.Description,
                                DivisionID = detail.DivisionID,
                                IsDiscounted = detail.Discount != 0,
                                IsTaxable = detail.ShipTo.Taxable,
                                LineItemCode = detail.Item,
                                LineNumber = detail.LineNumber,
                                LineQuantity = detail.BillQuantity,
                                LineUnitAmount = priceLessDiscounts,
                                ShipFrom = AddressUtil.TaxableAddressForSalesItemDetailWarehouse(detail, handler.NeedDetailSourceAddress),
                                ShipTo = AddressUtil.TaxableAddressFor(salesFulfillment.ShipTos[iShipTo]),
                                TaxCodeID = salesFulfillment.ShipTos[iShipTo].TaxCodeID,
                                TaxExemptCodeID = detail.ShipTo.TaxExemptCodeID
                            };
                            PopulateTaxFlag(line, detail.TaxFlag, detail.TaxFlagID);
                            handler.HandleFlagNonTaxableAdjustment(line);
                            handler.AddBasisLine(line);
                        }
                        // Freight key parts: 0 tax code, 1 branch, 2 division, 3 balance sheet
                        // group, 4 taxable bit, 5 exemption code, 6 freight flag bit, 7 effective
                        // freight flag ID, 8 ship-to index. The index keeps freight for different
                        // ship-tos apart even when everything else matches.
                        if (detail.Freight != 0)
                        {
                            //IFreightTaxable - for all tax engines, we need to be aggregating freight for each tax code and other things that effect tax placement
                            //also, we need to be able to have different freight taxability based on whats in the freight field
                            oAggregator.Append(salesFulfillment.ShipTos[iShipTo].TaxCodeID + "-" + detail.BranchID + "-" + detail.DivisionID + "-" +
                                    detail.BalanceSheetGroupID + "-" + ((detail.ShipTo.Taxable) ? "1" : "0") + "-" + salesFulfillment.ShipTos[iShipTo].TaxExemptCodeID + "-"
                                + salesFulfillment.ShipTos[iShipTo].FreightTaxFlag + "-"
                                + handler.GetEffectiveTaxFlagID(salesFulfillment.ShipTos[iShipTo].FreightTaxFlagID)
                                + "-"
                                + iShipTo.ToString(), detail.Freight);
                        }
                    }
                }
            }
            // The ship-to index parsed from key part 8 selects the ShipTos entry whose address
            // goes on the freight line.
            int iShipToID = -1;
            for (int iLoop = 0; iLoop < oAggregator.Count(); iLoop++)
            {
                string[] sKeyParts = oAggregator.ItemKey(iLoop).Split('-');
                iShipToID = int.Parse(sKeyParts[8]);
                // The exemption lookup for freight uses the default ship-to's customer, not the
                // customer of the ship-to the freight belongs to; lines are numbered "f1", "f2"
                // and so on across all ship-tos.
                DORRORELTaxableLine line = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = int.Parse(sKeyParts[3]),
                    BranchID = int.Parse(sKeyParts[1]),
                    CustomerTaxExemptionNo = TaxExemptNumber(General.ConvertToBool(sKeyParts[4]), int.Parse(sKeyParts[5]),
                        salesFulfillment.BillToID, salesFulfillment.ShipTos.DefaultShipTo.CustomerID, salesFulfillment.CustomerID),
                    Description = "Freight Charge " + (iLoop + 1),
                    DivisionID = int.Parse(sKeyParts[2]),
                    IsDiscounted = false,
                    IsTaxable = General.ConvertToBool(sKeyParts[4]),
                    LineItemCode = "Freight",
                    LineNumber = "f" + (iLoop + 1),
                    LineQuantity = 1,
                    LineUnitAmount = oAggregator.ItemAmount(iLoop),
                    ShipTo = AddressUtil.TaxableAddressFor(salesFulfillment.ShipTos[iShipToID]),
                    TaxCodeID = int.Parse(sKeyParts[0]),
                    TaxExemptCodeID = int.Parse(sKeyParts[5])
                };
                // Key parts 6 and 7 carry the freight flag of the ship-to that produced the
                // freight.
                PopulateTaxFlag(line, int.Parse(sKeyParts[6]), int.Parse(sKeyParts[7]));
                handler.HandleFlagNonTaxableAdjustment(line);
                handler.AddBasisLine(line);
            }
        }

        /// <summary>
        /// Service call basis: one line per included material, and unless BSABillForServices is
        /// set, one line per non-deleted labor entry plus at most one travel line and one misc
        /// line.
        /// </summary>
        internal static void InvoiceBasisesGet(CoSCQReport serviceCall, IBasisHandler handler)
        {
            // The header tax code is resolved and written back; labor, travel and misc lines all
            // use it, while a material with its own tax code uses its own.
            serviceCall.TaxCodeID = handler.GetEffectiveTaxCodeID(serviceCall.TaxCodeID);
            for (int iLoop = 0; iLoop < serviceCall.Materials.Count; iLoop++)
            {
                // Non-billable materials follow the same registry option as sales details and are
                // then sent with amount 0.
                if (serviceCall.Materials[iLoop].Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
                {
                    bool bTaxable = serviceCall.Taxable;
                    int taxCodeID = serviceCall.TaxCodeID;
                    int iTaxExemptCodeID = serviceCall.TaxExemptCodeID;
                    if (serviceCall.Materials[iLoop].TaxCodeID != Basic.IDNull)
                    {
                        serviceCall.Materials[iLoop].TaxCodeID = handler.GetEffectiveTaxCodeID(serviceCall.Materials[iLoop].TaxCodeID);
                        bTaxable = serviceCall.Materials[iLoop].Taxable;
                        taxCodeID = serviceCall.Materials[iLoop].TaxCodeID;
                        iTaxExemptCodeID = serviceCall.Materials[iLoop].TaxExemptCodeID;
                    }

                    // Only the material's line discount applies; there is no header discount rate
                    // here, for example 40 × (1 − 0.1) = 36.
                    currency priceLessDiscounts = (currency)(
                          serviceCall.Materials[iLoop].Bill ?
                         serviceCall.Materials[iLoop].Price * (1 - serviceCall.Materials[iLoop].Discount) : 0);
                    CoConnection oGlobal = CoConnection.Instance;
                    // Every service-call line uses the main division, and a balance sheet group
                    // looked up for the branch and that division.
                    DORRORELTaxableLine line = new DORRORELTaxableLine
                    {
                        BalanceSheetGroupID = oGlobal.GL.BalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(serviceCall.BranchID, oGlobal.GL.Divisions.MainDivisionID, "SCReports"),
                        BranchID = serviceCall.BranchID,
                        CustomerTaxExemptionNo = TaxExemptNumber(bTaxable, iTaxExemptCodeID, serviceCall.BillToID, serviceCall.LocationID, serviceCall.CustomerID),
                        Description = serviceCall.Materials[iLoop].Description,
                        DivisionID = oGlobal.GL.Divisions.MainDivisionID,
                        IsDiscounted = serviceCall.Materials[iLoop].Discount != 0,
                        IsTaxable = bTaxable,
                        LineItemCode = serviceCall.Materials[iLoop].Item,
                        LineNumber = "m" + (iLoop + 1).ToString(),
                        LineQuantity = serviceCall.Materials[iLoop].Quantity,
                        LineUnitAmount = priceLessDiscounts,
                        ShipFrom = AddressUtil.TaxableAddressForSalesItemDetailWarehouse(serviceCall.Materials[iLoop], handler.NeedDetailSourceAddress),
                        TaxCodeID = taxCodeID,
                        TaxExemptCodeID = iTaxExemptCodeID
                    };
                    PopulateTaxFlag(line, serviceCall.Materials[iLoop].TaxFlag, serviceCall.Materials[iLoop].TaxFlagID);
                    handler.HandleFlagNonTaxableAdjustment(line);
                    handler.AddBasisLine(line);
                }
            }
            // Travel hours and billable mileage are summed over the non-deleted labor entries and
            // priced once on the travel line.
            double dbLaborTravelHours = 0;
            double dbBillableMi = 0;
            // When BSABillForServices is set, labor, travel and misc produce no lines at all; only
            // materials are sent.
            if (!serviceCall.BSABillForServices)
            {
                for (int iLoop = 0; iLoop < serviceCall.Labors.Count; iLoop++)
                    if (!serviceCall.Labors[iLoop].Deleted)
                    {
                        // Labor amount is regular plus overtime: 3 hours × 50 + 1 hour × 75 = 225,
                        // always as one unit; lines are numbered by labor index, so a deleted
                        // entry leaves a gap (for example "l1", "l3").
                        DORRORELTaxableLine line = new DORRORELTaxableLine
                        {
                            BalanceSheetGroupID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(serviceCall.BranchID, CoConnection.Instance.GL.Divisions.MainDivisionID, "SCReports"),
                            BranchID = serviceCall.BranchID,
                            CustomerTaxExemptionNo = TaxExemptNumber(serviceCall.Taxable, serviceCall.TaxExemptCodeID, serviceCall.BillToID,
                                serviceCall.LocationID, serviceCall.CustomerID),
                            Description = "Labor Charge " + (iLoop + 1),
                            DivisionID = CoConnection.Instance.GL.Divisions.MainDivisionID,
                            IsDiscounted = false,
                            IsTaxable = serviceCall.Taxable,
                            LineItemCode = "Labor",
                            LineNumber = "l" + (iLoop + 1),
                            LineQuantity = 1,
                            LineUnitAmount = (currency)(serviceCall.Labors[iLoop].LaborHours * serviceCall.Labors[iLoop].LaborRate +
                                serviceCall.Labors[iLoop].OvertimeHours * serviceCall.Labors[iLoop].OvertimeRate),
                            TaxCodeID = serviceCall.TaxCodeID,
                            TaxExemptCodeID = serviceCall.TaxExemptCodeID
                        };
                        PopulateTaxFlag(line, serviceCall.Labors[iLoop].TaxFlag, serviceCall.Labors[iLoop].TaxFlagID);
                        handler.HandleFlagNonTaxableAdjustment(line);
                        handler.AddBasisLine(line);
                        // Accumulated only for labor entries that are kept, so deleted labor adds
                        // nothing to travel.
                        dbLaborTravelHours += serviceCall.Labors[iLoop].TravelHours;
                        dbBillableMi += serviceCall.Labors[iLoop].BillableMileage;
                    }
                // Travel amount is the base plus hours and mileage priced at the call's rates: 25
                // + 2 × 40 + 10 × 0.5 = 110.
                DORRORELTaxableLine travelLine = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(serviceCall.BranchID, CoConnection.Instance.GL.Divisions.MainDivisionID, "SCReports"),
                    BranchID = serviceCall.BranchID,
                    CustomerTaxExemptionNo = TaxExemptNumber(serviceCall.Taxable, serviceCall.TaxExemptCodeID, serviceCall.BillToID,
                        serviceCall.LocationID, serviceCall.CustomerID),
                    Description = "Travel Charge " + (1),
                    DivisionID = CoConnection.Instance.GL.Divisions.MainDivisionID,
                    IsDiscounted = false,
                    IsTaxable = serviceCall.Taxable,
                    LineItemCode = "Travel",
                    LineNumber = "t" + (1),
                    LineQuantity = 1,
                    LineUnitAmount = serviceCall.TravelBase + (currency)(dbLaborTravelHours * serviceCall.TravelRate) + (currency)(dbBillableMi * serviceCall.MileageRate),
                    TaxCodeID = serviceCall.TaxCodeID,
                    TaxExemptCodeID = serviceCall.TaxExemptCodeID
                };

                // The travel line is sent if its amount or either total is non-zero, so hours
                // priced at a zero rate still produce a line.
                if (travelLine.LineUnitAmount != 0 || dbLaborTravelHours != 0 || dbBillableMi != 0)
                {
                    PopulateTaxFlag(travelLine, serviceCall.TravelTaxFlag, serviceCall.TravelTaxFlagID);
                    handler.HandleFlagNonTaxableAdjustment(travelLine);
                    handler.AddBasisLine(travelLine);
                }
                // A single misc line "msc1" carries the call's MiscAmount.
                DORRORELTaxableLine miscLine = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(serviceCall.BranchID, CoConnection.Instance.GL.Divisions.MainDivisionID, "SCReports"),
                    BranchID = serviceCall.BranchID,
                    CustomerTaxExemptionNo = TaxExemptNumber(serviceCall.Taxable, serviceCall.TaxExemptCodeID, serviceCall.BillToID,
                        serviceCall.LocationID, serviceCall.CustomerID),
                    Description = "Miscellaneous Charge " + (1),
                    DivisionID = CoConnection.Instance.GL.Divisions.MainDivisionID,
                    IsDiscounted = false,
                    IsTaxable = serviceCall.Taxable,
                    LineItemCode = "Miscellaneous",
                    LineNumber = "msc" + (1),
                    LineQuantity = 1,
                    LineUnitAmount = serviceCall.MiscAmount,
                    TaxCodeID = serviceCall.TaxCodeID,
                    TaxExemptCodeID = serviceCall.TaxExemptCodeID
                };

                // The misc line is sent only when the amount is non-zero.
                if (miscLine.LineUnitAmount != 0)
                {
                    PopulateTaxFlag(miscLine, serviceCall.MiscTaxFlag, serviceCall.MiscTaxFlagID);
                    handler.HandleFlagNonTaxableAdjustment(miscLine);
                    handler.AddBasisLine(miscLine);
                }
            }
        }

        /// <summary>
        /// A/P voucher basis: one line per voucher detail with no customer exemption number; a
        /// detail with its own tax code overrides the voucher's taxability, tax code and exemption
        /// code.
        /// </summary>
        internal static void InvoiceBasisesGetAP(CoAPVoucher apVoucher, IBasisHandler handler)
        {
            apVoucher.TaxCodeID = handler.GetEffectiveTaxCodeID(apVoucher.TaxCodeID);
            for (int iLoop = 0; iLoop < apVoucher.Details.Count; iLoop++)
            {
                bool bTaxable = apVoucher.Taxable;
                int taxCodeID = apVoucher.TaxCodeID;
                int iTaxExemptCodeID = apVoucher.TaxExemptCodeID;
                if (apVoucher.Details[iLoop].TaxCodeID != Basic.IDNull)
                {
                    apVoucher.Details[iLoop].TaxCodeID = handler.GetEffectiveTaxCodeID(apVoucher.Details[iLoop].TaxCodeID);
                    bTaxable = apVoucher.Details[iLoop].Taxable;
                    taxCodeID = apVoucher.Details[iLoop].TaxCodeID;
                    iTaxExemptCodeID = apVoucher.Details[iLoop].TaxExemptCodeID;
                }

                // Line numbers use the detail's DetailID, for example "v57", so they follow the
                // stored detail and not its position.
                DORRORELTaxableLine line = new DORRORELTaxableLine
                {
                    BalanceSheetGroupID = apVoucher.Details[iLoop].BalanceSheetGroupID,
                    BranchID = apVoucher.Details[iLoop].BranchID,
                    CustomerTaxExemptionNo = "",
                    Description = apVoucher.Details[iLoop].Description,
                    DivisionID = apVoucher.Details[iLoop].DivisionID,
                    IsDiscounted = false,
                    IsTaxable = bTaxable,
                    LineItemCode = "AP Voucher",
                    LineNumber = "v" + apVoucher.Details[iLoop].DetailID,
                    LineQuantity = 1,
                    LineUnitAmount = apVoucher.Details[iLoop].Amount,
                    TaxCodeID = taxCodeID,
                    TaxExemptCodeID = iTaxExemptCodeID
                };
                PopulateTaxFlag(line, apVoucher.Details[iLoop].TaxFlag, apVoucher.Details[iLoop].TaxFlagID);
                handler.HandleFlagNonTaxableAdjustment(line);
                handler.AddBasisLine(line);
            }
        }

        /// <summary>
        /// P/O voucher basis: stocked details are split by the receipt branch, division and balance
        /// sheet group of their costs; other details give one line using the receipt organization
        /// when it is set, or else the purchase organization.
        /// </summary>
        internal static void InvoiceBasisesGetPO(CoAPVoucher poVoucher, IBasisHandler handler)
        {
            poVoucher.TaxCodeID = handler.GetEffectiveTaxCodeID(poVoucher.TaxCodeID);
            for (int iLoop = 0; iLoop < poVoucher.PODetails.Count; iLoop++)
            {
                // Defaults come from the voucher; a detail with its own tax code replaces all
                // three, as on A/P.
                bool bTaxable = poVoucher.Taxable;
                int taxCodeID = poVoucher.TaxCodeID;
                int iTaxExemptCodeID = poVoucher.TaxExemptCodeID;
                if (poVoucher.PODetails[iLoop].TaxCodeID != Basic.IDNull)
                {
                    poVoucher.PODetails[iLoop].TaxCodeID = handler.GetEffectiveTaxCodeID(poVoucher.PODetails[iLoop].TaxCodeID);
                    bTaxable = poVoucher.PODetails[iLoop].Taxable;
                    taxCodeID = poVoucher.PODetails[iLoop].TaxCodeID;
                    iTaxExemptCodeID = poVoucher.PODetails[iLoop].TaxExemptCodeID;
                }

                // The aggregator is created per stocked detail, so costs from different details
                // are never combined.
                if (poVoucher.PODetails[iLoop].Stocked)
                {
                    CoAggregatorCurrency oAggregator = new CoAggregatorCurrency();
                    for (int iCost = 0; iCost < poVoucher.PODetails[iLoop].Costs.Count; iCost++)
                    {
                        CoPOVoucherDetailCost cost = poVoucher.PODetails[iLoop].Costs[iCost];
                        // Key "branch-division-group", for example receipt branch 3, division 1,
                        // group 2 gives "3-1-2"; costs sharing a key share an entry.
                        oAggregator.Append(cost.ReceiptBranchID + "-" + cost.ReceiptDivisionID + "-" + cost.ReceiptBalanceSheetGroupID,
                            cost.Amount);
                    }
                    // Line numbers "v1", "v2" and so on start again for each stocked detail; all
                    // lines of one detail share its tax settings and tax flag.
                    for (int iLoop2 = 0; iLoop2 < oAggregator.Count(); iLoop2++)
                    {
                        string[] sKeyParts = oAggregator.ItemKey(iLoop2).Split('-');
                        DORRORELTaxableLine line = new DORRORELTaxableLine
                        {
                            BalanceSheetGroupID = int.Parse(sKeyParts[2]),
                            BranchID = int.Parse(sKeyParts[0]),
                            CustomerTaxExemptionNo = "",
                            Description = "AP Voucher " + (iLoop2 + 1),
                            DivisionID = int.Parse(sKeyParts[1]),
                            IsDiscounted = false,
                            IsTaxable = bTaxable,
                            LineItemCode = "AP Voucher",
                            LineNumber = "v" + (iLoop2 + 1),
                            LineQuantity = 1,
                            LineUnitAmount = oAggregator.ItemAmount(iLoop2),
                            TaxCodeID = taxCodeID,
                            TaxExemptCodeID = iTaxExemptCodeID
                        };
                        PopulateTaxFlag(line, poVoucher.PODetails[iLoop].TaxFlag, poVoucher.PODetails[iLoop].TaxFlagID);
                        handler.HandleFlagNonTaxableAdjustment(line);
                        handler.AddBasisLine(line);
                    }
                }
                else
                {
                    // Purchase organization is the default for non-stocked details.
                    int iBranchID = poVoucher.PODetails[iLoop].PurchaseBranchID;
                    int iDivisionID = poVoucher.PODetails[iLoop].PurchaseDivisionID;
                    int iBalanceSheetGroupID = poVoucher.PODetails[iLoop].PurchaseBalanceSheetGroupID;
                    // A set ReceiptBranchID switches branch, division and balance sheet group
                    // together to the receipt values.
                    if (poVoucher.PODetails[iLoop].ReceiptBranchID != Basic.IDNull)
                    {
                        iBranchID = poVoucher.PODetails[iLoop].ReceiptBranchID;
                        iDivisionID = poVoucher.PODetails[iLoop].ReceiptDivisionID;
                        iBalanceSheetGroupID = poVoucher.PODetails[iLoop].ReceiptBalanceSheetGroupID;
                    }
                    DORRORELTaxableLine line = new DORRORELTaxableLine
                    {
                        BalanceSheetGroupID = iBalanceSheetGroupID,
                        BranchID = iBranchID,
                        CustomerTaxExemptionNo = "",
                        Description = poVoucher.PODetails[iLoop].Description,
                        DivisionID = iDivisionID,
                        IsDiscounted = false,
                        IsTaxable = bTaxable,
                        LineItemCode = "AP Voucher",
                        LineNumber = poVoucher.PODetails[iLoop].LineNumber,
                        LineQuantity = 1,
                        LineUnitAmount = poVoucher.PODetails[iLoop].Amount,
                        TaxCodeID = taxCodeID,
                        TaxExemptCodeID = iTaxExemptCodeID
                    };
                    PopulateTaxFlag(line, poVoucher.PODetails[iLoop].TaxFlag, poVoucher.PODetails[iLoop].TaxFlagID);
                    handler.HandleFlagNonTaxableAdjustment(line);
                    handler.AddBasisLine(line);
                }
            }
        }

        /// <summary>
        /// Builds the document-level taxable header: module string, dates, void state, company
        /// code, the reference number, and the billing customer for A/R-type invoices.
        /// </summary>
        internal static DORRORELTaxables InvoiceHeaderDataGet(CoDGInvoiceBase oInvoice, bool bTemporaryRefNumber)
        {
            DORRORELTaxables taxables = new DORRORELTaxables
            {
                TransModule = TaxModuleString(oInvoice),
                TransDate = oInvoice.TransDate,
                VoidTransDateOrig = oInvoice.VoidTransDateOrig,
                IsVoid = oInvoice.IsVoid,

                Company = CompanyCode(oInvoice)
            };
            // With tax details present, the temporary flag chooses between the temporary engine
            // reference and the document's own reference number.
            if (oInvoice.TaxDetails != null)
            {
                taxables.TransNumber = bTemporaryRefNumber ? oInvoice.TaxDetails.TempTransReferenceNumber : oInvoice.ReferenceNumber;
            }
            else if (bTemporaryRefNumber == false)
            {
                taxables.TransNumber = oInvoice.ReferenceNumber;
            }
            else
            {
                throw new AssertionFailedException("Can't get temp number in this context.");
            }
            // For documents that are not CoARInvoiceBase the "as" cast yields null, and the
            // billing customer fields stay unset.
            PopulateBillingCutomerData(taxables, oInvoice as CoARInvoiceBase);
            return taxables;
        }

        /// <summary>
        /// Copies the bill-to customer's tax number, customer number, exemption code and address
        /// onto the header; a null invoice or a missing customer leaves the header unchanged, and
        /// the same object is returned.
        /// </summary>
        internal static DORRORELTaxables PopulateBillingCutomerData(DORRORELTaxables taxables, CoARInvoiceBase theInvoice)
        {
            if (theInvoice != null)
            {
                // The customer is found by the invoice's BillToID, not by its CustomerID.
                CoARCustomer billingCustomer = CoConnection.Instance.AR.Customers[theInvoice.BillToID];
                if (billingCustomer != null)
                {
                    taxables.BillToCustomerECN = billingCustomer.TaxNumber;
                    taxables.BillToCustomerNumber = billingCustomer.CustomerNumber;
                    taxables.BilltoCustomerTaxExemptCodeID = billingCustomer.TaxExemptCodeID;
                    taxables.BillToAddress = AddressUtil.TaxableAddressFor(billingCustomer);
                }
            }
            return taxables;
        }

        /// <summary>
        /// Returns the bill-to customer's number, or "" when no customer is found for BillToID.
        /// </summary>
        internal static string InvoiceBillingCustomerNumber(CoARInvoiceBase theInvoice)
        {
            CoARCustomer billingCustomer = CoConnection.Instance.AR.Customers[theInvoice.BillToID];
            if (null == billingCustomer)
                return "";
            return billingCustomer.CustomerNumber;
        }

        /// <summary>
        /// Returns the bill-to customer's taxable address, or null when no customer is found for
        /// BillToID.
        /// </summary>
        internal static DORRORELTaxableAddress InvoiceBillingAddress(CoARInvoiceBase theInvoice)
        {
            CoARCustomer billingCustomer = CoConnection.Instance.AR.Customers[theInvoice.BillToID];
            if (null == billingCustomer)
                return null;
            return AddressUtil.TaxableAddressFor(billingCustomer);
        }

        /// <summary>
        /// Builds the header used for tax calculation, which always uses the temporary reference
        /// number and adds discount, company location, ship-from and ship-to addresses; it fails
        /// unless a non-blank ship-to address is found.
        /// </summary>
        internal static DORRORELTaxables InvoiceHeaderTaxableDataGet(CoDGInvoiceBase oInvoice)
        {
            DORRORELTaxables taxables = InvoiceHeaderDataGet(oInvoice, true);
            // Discount defaults to 0; only sales orders and fulfillments set it below.
            taxables.DiscountAmount = 0;
            // Ship-from defaults to the address of the invoice's branch, and the branch number is
            // sent as the company location.
            CoGLBranch oCompany = CoConnection.Instance.GL.Branches.GetBranch(oInvoice.BranchID);
            taxables.CompanyLocation = oCompany.BranchNumber;
            taxables.ShipFromAddress = AddressUtil.TaxableAddressFor(oCompany);
            PopulateBillingCutomerData(taxables, oInvoice as CoARInvoiceBase);
            // The checks run in order and the first matching type wins; the plain CoARInvoiceBase
            // branch comes last and only handles A/R invoices not caught by an earlier branch.
            if (oInvoice is CoSOOrder)
            {
                CoSOOrder salesOrder = oInvoice as CoSOOrder;
                taxables.DiscountAmount = salesOrder.Discount;
                taxables.ShipToAddress = AddressUtil.TaxableAddressFor(salesOrder);
            }
            else if (oInvoice is CoSOQuote)
            {
                CoSOQuote salesQuote = oInvoice as CoSOQuote;
                taxables.ShipToAddress = AddressUtil.TaxableAddressFor(salesQuote);
            }
            else if (oInvoice is CoSOFulfill)
            {
                CoSOFulfill salesFulfillment = (CoSOFulfill)oInvoice;
                taxables.DiscountAmount = salesFulfillment.Discount;
                taxables.ShipToAddress = AddressUtil.TaxableAddressFor(salesFulfillment.ShipTos.DefaultShipTo);
            }
            else if (oInvoice is CoARInvoice && ((4 == oInvoice.TransactionTypeID) || (5 == oInvoice.TransactionTypeID) || (6 == oInvoice.TransactionTypeID)))
            {
                CoARInvoice miscChargeInvoice = oInvoice as CoARInvoice;
                taxables.ShipToAddress = AddressUtil.TaxableAddressFor(miscChargeInvoice);
            }
            else if (oInvoice is CoSCQReport)
            {
                CoSCQReport serviceCallReport = oInvoice as CoSCQReport;
                taxables.ShipToAddress = AddressUtil.TaxableAddressFor(serviceCallReport);
                // For service-call reports ship-from is set to the same address as ship-to,
                // replacing the branch address set above.
                taxables.ShipFromAddress = taxables.ShipToAddress;
            }
            else if (oInvoice is CoARInvoiceBase)
            {
                CoARInvoiceBase invoice = oInvoice as CoARInvoiceBase;
                taxables.ShipToAddress = AddressUtil.TaxableAddressFor(CoConnection.Instance.AR.Customers[invoice.CustomerID]);
            }
            else
            {
                // Any other document type is not supported here.
                throw new System.NotImplementedException();
            }
            // A null address, or one whose Address is blank after trimming, stops the calculation
            // with a user-facing message.
            if (taxables.ShipToAddress == null || taxables.ShipToAddress.Address.Trim().Length == 0)
            {
                throw new InformationalException(Strings.MessageStringGet("cyriVan", "TaxShipToAddressIsRequired"));
            }
            return taxables;
        }

        /// <summary>
        /// Looks up a ledger account ID by account number through a parameterized query; the NZ
        /// read returns the single value.
        /// </summary>
        internal static int LedgerAccountIDForNumber(string n)
        {
            SQLString sql = new SQLString("SELECT AccountID FROM GLAccounts WHERE AccountNumber = [@Number]");
            sql.addString("@Number", n);
            return Connection.GetSingleDBValueNZInt(sql.getSQLString());
        }

        /// <summary>
        /// Looks up the sales tax liability ledger account for a state code in shStates.
        /// </summary>
        internal static int LedgerAccountForState(string s)
        {
            SQLString sql = new SQLString("SELECT SalesTaxLiabilityGLID FROM shStates WHERE State = [@State]");
            sql.addString("@State", s);
            return Connection.GetSingleDBValueNZInt(sql.getSQLString());
        }

        /// <summary>
        /// Finds a tax authority whose name equals the first 15 characters of the given name and
        /// loads it; an ID of 0 or less gives null.
        /// </summary>
        internal static CoShTaxAuthority TaxAuthorityForName(string name)
        {
            SQLString sql = new SQLString("SELECT TaxAuthorityID FROM SHTaxAuthorities WHERE TaxAuthority=[@Name]");
            // Example: "AB-STATE SALES TAX" (18 characters) is searched as "AB-STATE SALES "; a
            // name of 15 characters or fewer is used as is.
            string sTaxAuthority = name.Substring(0, Math.Min(15, name.Length));
            sql.addString("@Name", sTaxAuthority);
            int iTaxAuthorityID = Connection.GetSingleDBValueNZInt(sql.getSQLString());
            return iTaxAuthorityID <= 0 ? null : new CoShTaxAuthority().Load(iTaxAuthorityID);
        }

        /// <summary>
        /// Creates, saves and reloads an active tax authority named after the engine's authority,
        /// posting to the given liability account; the optional state abbreviation defaults to "".
        /// </summary>
        internal static CoShTaxAuthority TaxAuthorityForState_Create(string name, int glAccountID, string stateAbbrev = "")
        {
            // Turns a null abbreviation into "" so that State is never null.
            if (string.IsNullOrEmpty(stateAbbrev))
                stateAbbrev = "";

            // Authority type 4 and consumption type 1 are fixed; the rate is stored as 0 because
            // the engine supplies a rate on each item.
            CoShTaxAuthority taxAuthority = new CoShTaxAuthority
            {
                Description = name,
                LiabilityGLID = glAccountID,
                State = stateAbbrev,
                TaxAuthority = name,
                Active = true,
                AuthorityTypeID = 4, // 4="State Tax" (DB default)
                Rate = 0, // We don't determine a rate for the actual aggregated authority. Each item has a rate.
                TaxConsumptionTypeID = 1, // 1="Sales Use" (DB default)
                TaxFlags = 0
            };
            // Save returns the new ID, and the authority is reloaded by it so the caller gets the
            // stored record.
            int taxAuthorityID = taxAuthority.Save();
            return taxAuthority.Load(taxAuthorityID);
        }

        /// <summary>
        /// Returns the customer tax exemption number for a line: "" for taxable lines, otherwise a
        /// number looked up in ARCustomers among bill-to, ship-to and customer and cached per
        /// combination.
        /// </summary>
        internal static string TaxExemptNumber(bool bTaxable, int iExemptCodeID, int iBillToID, int iShipToID, int iCustomerID)
        {
            // Taxable lines return "" at once; nothing is cached or queried for them.
            if (bTaxable)
                return "";

            // Example key: exemption code 7, bill-to 10, ship-to 11, customer 10 gives
            // "7-10-11-10"; a different exemption code for the same customers is a different key.
            string sKey = iExemptCodeID + "-" + iBillToID + "-" + iShipToID + "-" + iCustomerID;
            if (!_dctExemptNumbers.ContainsKey(sKey))
            {
                // The search runs in two passes over non-taxable customers. With an exemption code
                // above 0 it tries the bill-to, then the ship-to if it differs, then the customer
                // if it differs from both, requiring a matching exemption code; if nothing is
                // found it repeats the same order without the code match. A null exemption code
                // counts as 0 through COALESCE and skips the first pass.
                SQLString sql = new SQLString(
                @"
DECLARE @ls_TaxNumber VARCHAR(255)
IF COALESCE([@ExemptCodeID], 0) > 0
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@BillToID] AND cu.TaxExemptCodeID = [@ExemptCodeID])
    IF LEN(@ls_TaxNumber) > 0
        SELECT @ls_TaxNumber AS TaxNumber

    IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@BillToID] <> [@ShipToID]
    BEGIN
        SELECT @ls_TaxNumber=cu.TaxNumber
        FROM ARCustomers cu
        WHERE cu.Taxable = 0 AND (cu.CustomerID = [@ShipToID] AND cu.TaxExemptCodeID = [@ExemptCodeID])
        IF LEN(@ls_TaxNumber) > 0
            SELECT @ls_TaxNumber AS TaxNumber
    END

    IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@ShipToID] <> [@CustomerID] AND [@CustomerID] <> [@BillToID]
    BEGIN
        SELECT @ls_TaxNumber=cu.TaxNumber
        FROM ARCustomers cu
        WHERE cu.Taxable = 0 AND (cu.CustomerID = [@CustomerID] AND cu.TaxExemptCodeID = [@ExemptCodeID])
        IF LEN(@ls_TaxNumber) > 0
            SELECT @ls_TaxNumber AS TaxNumber
    END
END

IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@BillToID])
    IF LEN(@ls_TaxNumber) > 0
        SELECT @ls_TaxNumber AS TaxNumber
END

IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@BillToID] <> [@ShipToID]
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@ShipToID])
    IF LEN(@ls_TaxNumber) > 0
        SELECT @ls_TaxNumber AS TaxNumber
END

IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@ShipToID] <> [@CustomerID] AND [@CustomerID] <> [@BillToID]
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@CustomerID])
    IF LEN(@ls_TaxNumber) > 0
        SELECT @ls_TaxNumber AS TaxNumber
END

SELECT @ls_TaxNumber

"
                    );
                sql.addInt("@BillToID", iBillToID);
                sql.addInt("@ShipToID", iShipToID);
                sql.addInt("@CustomerID", iCustomerID);
                sql.addZNInt("@ExemptCodeID", iExemptCodeID);
                // Whatever the query yields, including an empty string, is cached, so later lines
                // with the same key do not query again until the cache is cleared.
                _dctExemptNumbers.Add(sKey, Connection.GetSingleDBValueNZString(sql.getSQLString()));
            }
            return _dctExemptNumbers[sKey];
        }

        /// <summary>
        /// Merges engine tax details into one detail per tax flag, summing Amount, CalcBasis,
        /// NonTaxed and Taxed; each summary also gets, in Distributions, one summed copy per
        /// partition key within that flag.
        /// </summary>
        internal static List<CoShTaxDetail> AggregateDetails(IEnumerable<CoShTaxDetail> ds)
        {
            // Pairwise reducer: it shallow-copies the left detail and adds the right detail's four
            // amounts, so the non-summed fields come from the first detail of the group.
            Func<CoShTaxDetail, CoShTaxDetail, CoShTaxDetail> fnReduceTaxAmounts = (a, b) =>
              {
                  var cloned = a.ShallowCopyOf();
                  cloned.Amount = cloned.Amount + b.Amount;
                  cloned.CalcBasis = cloned.CalcBasis + b.CalcBasis;
                  cloned.NonTaxed = cloned.NonTaxed + b.NonTaxed;
                  cloned.Taxed = cloned.Taxed + b.Taxed;
                  return cloned;
              };

            // For one tax-flag group it builds the flag total and then adds a sub-total for each
            // partition key to that total's Distributions.
            Func<IGrouping<int, CoShTaxDetail>, CoShTaxDetail> fnSummarizeDetailsByTaxFlag =
                (p) =>
                {
                    // Aggregate without a seed starts from the group's first element; with a
                    // single element the reducer never runs and the original detail itself is
                    // returned. Example: flag 5 with amounts 10, 20 and 30 gives one detail of 60.
                    var taxesByTaxFlag = p.Aggregate(fnReduceTaxAmounts);
                    // Sub-totals use the same reducer, grouped by GetPartionKey; each is
                    // shallow-copied again before it is added.
                    p.GroupBy(d => d.GetPartionKey()).Select(d => d.Aggregate(fnReduceTaxAmounts)).ToList().ForEach(
                        d => taxesByTaxFlag.Distributions.Add(d.ShallowCopyOf()));
                    return taxesByTaxFlag;
                };

            // Output has one element per distinct TaxFlagID, in the order in which each flag first
            // appears.
            return ds.GroupBy(d => d.TaxFlagID).Select(fnSummarizeDetailsByTaxFlag).ToList();
        }

        /// <summary>
        /// Prefers the state's sales tax liability account; an ID below 1 falls back to the account
        /// looked up by number.
        /// </summary>
        internal static int LedgerAccountID(string stateName, string ledgerAccountNumber)
        {
            int iLedgerAccountID = LedgerAccountForState(stateName);
            if (iLedgerAccountID < 1)
                iLedgerAccountID = LedgerAccountIDForNumber(ledgerAccountNumber);
            return iLedgerAccountID;
        }

        /// <summary>
        /// Maps an engine tax category onto a local tax flag: first by name, then by the line's
        /// original flag ID, then by the default item tax flag ID from the registry.
        /// </summary>
        internal static CoSHTaxFlag MapTaxCategoryOntoTaxFlag(string taxCategory, int orgTaxFlagID)
        {
            var foundByName = CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByName(taxCategory);
            if (foundByName != null)
            {
                return foundByName;
            }
            else
            {
                try
                {
                    // The ?? chain tries the original flag ID first and falls back to the registry
                    // default only when that lookup returns null.
                    var taxFlag =
                        CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(orgTaxFlagID)
                        ??
                        CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(Core.GetRegValueEZInt(Core.REG_SUBKEY_ENUM.Ins2_DefaultTaxFlags, "DefaultTaxFlagItem"))
                        ;
                    // Reading BitValue dereferences the flag, so a null from both lookups throws
                    // here; the catch rethrows the exception unchanged.
                    var hasFlagValue = taxFlag.BitValue;
                    return taxFlag;
                }
                catch (Exception) // Should never happen. Means client registry is messed up.
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Converts one engine tax detail into a local CoShTaxDetail, resolving or creating the tax
        /// authority and mapping the tax category back onto a tax flag.
        /// </summary>
        internal static CoShTaxDetail MapTaxDetail(DORRORELTaxDetail src, int taxCodeID, string ledgerAccountNumber)
        {
            // The authority is resolved first because its liability account, description and ID
            // are copied onto the detail.
            CoShTaxAuthority srcTaxAuthority = TaxAuthorityFromTaxDetail(src, ledgerAccountNumber);
            {
                // The calculation basis is taxable plus non-taxable, for example 80 + 20 = 100.
                currency CalcBasisComputed = currency.ConvertTo(src.Taxable + src.NonTaxable);
                var taxFlag =
                    MapTaxCategoryOntoTaxFlag(src.TaxCode, src.OriginalTaxFlagID);
                // DetailType is 1 when the line is taxable, its taxable amount is 0 and its basis
                // is non-zero; example: IsTaxable true, Taxable 0, NonTaxable 50 gives basis 50
                // and type 1, while any other combination gives 2. SaveMe is always set on the new
                // detail.
                return new CoShTaxDetail
                {
                    Amount = currency.ConvertTo(src.TaxCalculated),
                    BalanceSheetGroupID = src.BalanceSheetGroupID,
                    BranchID = src.BranchID,
                    CalcBasis = CalcBasisComputed,
                    DivisionID = src.DivisionID,
                    LiabilityGLID = srcTaxAuthority.LiabilityGLID,
                    NonTaxed = currency.ConvertTo(src.NonTaxable),
                    Rate = src.Rate,
                    SaveMe = true,
                    TaxAuthorityDescription = srcTaxAuthority.Description,
                    TaxAuthorityID = srcTaxAuthority.TaxAuthorityID,
                    TaxCodeID = taxCodeID,
                    TaxExemptCodeID = src.TaxExemptCodeID,
                    TaxFlagCode = taxFlag.TaxFlag,
                    TaxFlagID = taxFlag.TaxFlagID,
                    TaxFlags = taxFlag.BitValue,
                    Taxable = src.IsTaxable,
                    Taxed = currency.ConvertTo(src.Taxable),
                    DetailType = (src.IsTaxable && 0 == src.Taxable && 0 != CalcBasisComputed) ? 1 : 2,
                };
            }
        }

        /// <summary>
        /// Contract for mapping one engine tax detail onto a local detail.
        /// </summary>
        internal interface IResultHandler
        {
            CoShTaxDetail MapTaxDetail(DORRORELTaxDetail taxResult);
        }

        /// <summary>
        /// Sets the flag bit value and ID on a line and derives the flag name from the ID through
        /// the tax-flag cache; the name is "" when the ID is not cached.
        /// </summary>
        internal static void PopulateTaxFlag(DORRORELTaxableLine l, int bitValue, int id)
        {
            l.TaxFlagBitValue = bitValue;
            l.TaxFlagID = id;
            l.TaxFlagName = TaxFlagNameFromID(l.TaxFlagID);
        }

        /// <summary>
        /// Returns the cached flag's name, or "" when no flag has that ID.
        /// </summary>
        internal static string TaxFlagNameFromID(int iTaxFlagID)
        {
            CoSHTaxFlag oTaxFlag = CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(iTaxFlagID);
            if (null == oTaxFlag)
                return "";
            return oTaxFlag.TaxFlag;
        }

        /// <summary>
        /// Like TaxFlagNameFromID, except that an unknown ID throws NotSupportedException instead
        /// of returning "".
        /// </summary>
        internal static string MapTaxFlagOntoTaxCategory(int iTaxFlagID)
        {
            CoSHTaxFlag taxFlag = CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(iTaxFlagID);
            if (null != taxFlag)
            {
                return taxFlag.TaxFlag;
            }
            throw new NotSupportedException("Unsupported Tax Flag ID: " + iTaxFlagID);
        }

        /// <summary>
        /// Maps an engine result into a local detail collection: each engine detail goes through
        /// MapTaxDetail, then the details are merged per tax flag by AggregateDetails before being
        /// added.
        /// </summary>
        internal static CoShTaxDetails MapTaxResultOntoTaxDetails(DORRORELTaxResult taxResult, int taxCodeID, string ledgerAccountName)
        {
            // Select is lazy; the mapping, including any authority creation, runs when
            // AggregateDetails enumerates the details.
            IEnumerable<CoShTaxDetail> theDetails = taxResult.TaxDetails.Select(d => MapTaxDetail(d, taxCodeID, ledgerAccountName));
            CoShTaxDetails details = new CoShTaxDetails();
            // The engine transaction ID is stored as the temporary reference number, which
            // InvoiceHeaderDataGet reads back when asked for a temporary number.
            details.TempTransReferenceNumber = taxResult.TransactionID;
            AggregateDetails(theDetails).ForEach(d => details.Add(d));
            return details;
        }

        /// <summary>
        /// Builds the authority name from the jurisdiction code and tax name joined with "-",
        /// leaving out empty parts, finds that authority by name, or creates one whose ledger
        /// account comes from the detail's Region.
        /// </summary>
        internal static CoShTaxAuthority TaxAuthorityFromTaxDetail(DORRORELTaxDetail srcDetail, string ledgerAccountNumber)
        {
            string srcAuthorityName = ShareMe.JoinNonEmptyStrings("-", new List<string> { srcDetail.JurisCode, srcDetail.TaxName });
            CoShTaxAuthority theTaxAuthority = TaxAuthorityForName(srcAuthorityName);
            if (null == theTaxAuthority)
            {
                // Region serves both as the state for the liability account lookup and as the new
                // authority's state abbreviation.
                theTaxAuthority = TaxAuthorityForState_Create(
                    srcAuthorityName,
                    LedgerAccountID(srcDetail.Region, ledgerAccountNumber),
                    stateAbbrev: srcDetail.Region
                    );
            }
            return theTaxAuthority;
        }

        /// <summary>
        /// Module-to-string map; the strings must match the case labels in
        /// InvoiceBasisesGet(object, ...), or a module could not be dispatched.
        /// </summary>
        static Dictionary<TaxEngine.TaxModule, string> TaxModuleStringMap = new Dictionary<TaxEngine.TaxModule, string>
        {
            { TaxEngine.TaxModule.eSOFulfill, "SOF" },
            { TaxEngine.TaxModule.eAR, "A/R" },
            { TaxEngine.TaxModule.eSO, "S/O" },
            { TaxEngine.TaxModule.eSC, "S/C" },
            { TaxEngine.TaxModule.eSCBill, "S/C I" },
            { TaxEngine.TaxModule.eAP, "A/P" },
            { TaxEngine.TaxModule.ePO, "P/O" }
        };

        /// <summary>
        /// Returns the module string for an invoice's tax module and throws ApplicationException
        /// when the module is not in the map.
        /// </summary>
        internal static string TaxModuleString(CoDGInvoiceBase theInvoice)
        {
            if (TaxModuleStringMap.TryGetValue(TaxEngine.InvoiceTaxModuleGet(theInvoice), out var sModuleString)) return sModuleString;
            throw new ApplicationException("Unknown tax module.");
        }

        /// <summary>
        /// Translation layer between the local tax model and one engine's request and response
        /// objects: model-to-request mapping, response-to-model mapping, transaction operations and
        /// request wrappers, all typed as object.
        /// </summary>
        public interface ITaxEngineMapper
        {
            // Evaluate Service responses
            bool ContainsError(object o);

            #region model to RPC

            object MapTaxableAddress(DORRORELTaxableAddress a);
            object MapTaxableLine(DORRORELTaxableLine l);
            object MapTaxables(DORRORELTaxables ts);

            #endregion

            #region RPC to model

            DORRORELTaxDetail MapOntoTaxDetail(object o);
            DORRORELTaxResult MapOntoTaxResult(object o);
            DORRORELTaxableAddress MapOntoTaxableAddress(object o);

            #endregion

            object Delete(object o);
            object Invoice(object o);
            object Post(object o);
            object Refund(object o);

            #region Service Call Wrappers

            object MapOntoCommitRequest(string exactorCalcuationRequestID, string invoiceNumber, DateTime commitDate);
            object MapOntoDeleteRequest(string exactorCalcuationRequestID);
            object MapOntoInvoiceRequest(DORRORELTaxables ts);
            object GetResponseFromEnvelope(object o);

            #endregion

            Dictionary<string, object> InvoiceLineMap(object o);

            object Service(TaxEnginePropertiesBase ps, object o);
        }
    }
}
