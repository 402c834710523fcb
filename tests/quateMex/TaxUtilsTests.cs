/*
 * Feeds the same documents to both TaxUtils.InvoiceBasisesGet versions and checks the taxable
 * lines each one hands to its IBasisHandler. The handlers only collect lines and pass tax codes,
 * flags and locations through unchanged, and they ask for destination addresses but not source
 * addresses. The quateMex handler also records the info-only flag. Invoice gives a 10% discount
 * over three details, one of them with its own tax code, so the expected amounts and freight lines
 * can be traced by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.EA.BL;
using Xunit;
using CLine = cyriVan.DORRORELTaxableLine;
using CTaxUtils = cyriVan.TaxUtils;
using QLine = quateMex.DORRORELTaxableLine;
using QTaxUtils = quateMex.TaxUtils;

namespace Backend.Tests.quateMex
{
    /// <summary>
    /// How both TaxUtils turn a document into taxable lines, with a handler that keeps the lines
    /// and leaves tax codes and flags as they are. Only taxable lines are used: an exemption
    /// number is looked up in the company database.
    /// </summary>
    public class TaxUtilsTests
    {
        /// <summary>
        /// This is an identity handler for the cyriVan version: returning the IDs unchanged keeps
        /// the expected tax codes and flags equal to the document's own.
        /// </summary>
        private class CyriVanLines : CTaxUtils.IBasisHandler
        {
            public List<CLine> Lines = new List<CLine>();
            public void AddBasisLine(CLine line) { Lines.Add(line); }
            public bool NeedDetailSourceAddress { get { return false; } }
            public bool NeedDetailDestinationAddress { get { return true; } }
            public int GetEffectiveTaxFlagID(int iLineTaxFlagID) { return iLineTaxFlagID; }
            public int GetEffectiveTaxCodeID(int iTaxCodeID) { return iTaxCodeID; }
            public void HandleFlagNonTaxableAdjustment(CLine line) { }
            public int GetSCBillingAggregationLocation(int iDistributionLocationID) { return iDistributionLocationID; }
            public void SetInfoOnly(bool bInfoOnly) { }
        }

        /// <summary>
        /// Same for quateMex, with InfoOnly added so that a test can see whether the call marked
        /// the result as information only.
        /// </summary>
        private class QuateMexLines : QTaxUtils.IBasisHandler
        {
            public List<QLine> Lines = new List<QLine>();
            public bool InfoOnly;
            public void AddBasisLine(QLine line) { Lines.Add(line); }
            public bool NeedDetailSourceAddress { get { return false; } }
            public bool NeedDetailDestinationAddress { get { return true; } }
            public int GetEffectiveTaxFlagID(int iLineTaxFlagID) { return iLineTaxFlagID; }
            public int GetEffectiveTaxCodeID(int iTaxCodeID) { return iTaxCodeID; }
            public void HandleFlagNonTaxableAdjustment(QLine line) { }
            public int GetSCBillingAggregationLocation(int iDistributionLocationID) { return iDistributionLocationID; }
            public void SetInfoOnly(bool bInfoOnly) { InfoOnly = bInfoOnly; }
        }

        /// <summary>
        /// Two discounted details, the second with its own tax code; freight goes per tax code.
        /// </summary>
        private static CoARInvoice Invoice()
        {
            // The invoice-level tax code 3 applies to details without their own code, and freight
            // is taxed under flag 8 with ID 80.
            CoARInvoice invoice = new CoARInvoice { TaxCodeID = 3, Taxable = true, DiscountRate = 0.1, FreightTaxFlag = 8, FreightTaxFlagID = 80 };
            invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "1", Description = "Paper", Amount = 100, Freight = 10, BranchID = 1, DivisionID = 2, BalanceSheetGroupID = 5, TaxFlag = 1, TaxFlagID = 10 });
            // Only this detail carries TaxCodeID 4, which splits the freight into two groups.
            invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "2", Description = "Toner", Amount = 50, Freight = 5, BranchID = 1, DivisionID = 2, BalanceSheetGroupID = 5, TaxCodeID = 4, Taxable = true, TaxFlag = 1, TaxFlagID = 10 });
            invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "3", Description = "Staples", Amount = 20, Freight = 2, BranchID = 1, DivisionID = 2, BalanceSheetGroupID = 5, TaxFlag = 1, TaxFlagID = 10 });
            return invoice;
        }

        [Fact]
        public void CyriVanSendsDiscountedARLinesAndFreightPerTaxCode()
        {
            CyriVanLines handler = new CyriVanLines();
            CTaxUtils.InvoiceBasisesGet(Invoice(), "A/R", handler);

            Assert.Equal(new[] { "1", "2", "3", "f1", "f2" }, handler.Lines.Select(l => l.LineNumber));
            // Trace: details of 100, 50 and 20 less 10% give 90, 45 and 18. Freight under code 3
            // is 10 + 2 = 12 and under code 4 is 5, and it is not discounted.
            Assert.Equal(new[] { 90.0, 45.0, 18.0, 12.0, 5.0 }, handler.Lines.Select(l => (double)l.LineAmount));
            Assert.Equal(new[] { 3, 4, 3, 3, 4 }, handler.Lines.Select(l => l.TaxCodeID));
            Assert.All(handler.Lines.Take(3), l => Assert.True(l.IsDiscounted));
            CLine freight = handler.Lines[3];
            // The first freight line takes the invoice's freight flag and the details' branch,
            // division and balance-sheet group; it is taxable and has no exemption number.
            Assert.Equal(new object[] { "Freight", 8, 80, 1, 2, 5, true, "" }, new object[] { freight.LineItemCode, freight.TaxFlag, freight.TaxFlagID, freight.BranchID, freight.DivisionID, freight.BalanceSheetGroupID, freight.IsTaxable, freight.CustomerTaxExemptionNo });

            // A sales-order quote is not an accepted invoice type for A/R, so the call throws a
            // plain Exception.
            Assert.Throws<Exception>(() => CTaxUtils.InvoiceBasisesGet(new CoSOQuote(), "A/R", handler));
        }

        [Fact]
        public void QuateMexSendsDiscountedARLinesAndFreightPerTaxCode()
        {
            // The quateMex version takes the freight flag's name from the client registry's tax
            // flag cache, so ID 80 is added first; flag 10 is not added here, and the detail lines
            // get an empty name.
            CoDBUtilities.ClientRegistry.TaxFlagsCache.Add(new CoSHTaxFlag { TaxFlagID = 80, TaxFlag = "FREIGHT", BitValue = 8 });
            QuateMexLines handler = new QuateMexLines();
            QTaxUtils.InvoiceBasisesGet(Invoice(), "A/R", handler);

            Assert.Equal(new[] { "1", "2", "3", "f1", "f2" }, handler.Lines.Select(l => l.LineNumber));
            Assert.Equal(new[] { 90.0, 45.0, 18.0, 12.0, 5.0 }, handler.Lines.Select(l => (double)l.LineAmount));
            Assert.Equal(new[] { 3, 4, 3, 3, 4 }, handler.Lines.Select(l => l.TaxCodeID));
            Assert.Equal(new[] { "", "", "", "FREIGHT", "FREIGHT" }, handler.Lines.Select(l => l.TaxFlagName));
            Assert.True(handler.Lines[3].IsTaxable);

            Exception ex = Assert.Throws<Exception>(() => QTaxUtils.InvoiceBasisesGet(new CoSOQuote(), "A/R", handler));
            Assert.Equal("sModule (A/R) does not accept invoice type (CoSOQuote)", ex.Message);
        }

        /// <summary>
        /// Distributions alike in every key part become one line per contract and charge kind;
        /// base groups that net to zero are left out; each line goes to its location's address.
        /// </summary>
        [Fact]
        public void QuateMexAggregatesContractBillingCharges()
        {
            CoSCQBilling billing = new CoSCQBilling { FinalTax = false };
            CoSCBillingContract contract = new CoSCBillingContract();
            // charge builds one distribution at a given location; every key part other than the
            // location and the amounts is the same for all of them.
            Func<int, double, double, CoSCBillingDistribution> charge = (location, amount, discount) => new CoSCBillingDistribution
            {
                LocationID = location, Address = location + " Elm St", City = "Peoria", State = "IL", Country = "US", Zip = "61602",
                Amount = amount, DiscAmount = discount, TaxCodeID = 3, Taxable = true, TaxFlag = 1, TaxFlagID = 10, BranchID = 1, DivisionID = 2, BalanceSheetGroupID = 5
            };
            // Location 11 nets (100 − 10) + (50 − 0) = 140, while location 12 nets 30 − 30 = 0 and
            // is dropped, leaving the single base line b1.
            contract.BaseDistributions.AddRange(new[] { charge(11, 100, 10), charge(11, 50, 0), charge(12, 30, 30) });
            contract.LeaseDistributions.Add(charge(12, 75, 0));
            billing.Contracts.Add(contract);

            QuateMexLines handler = new QuateMexLines();
            // The call sets InfoOnly on the handler; here FinalTax is false.
            QTaxUtils.InvoiceBasisesGet(billing, "S/C I", handler);

            Assert.True(handler.InfoOnly);
            Assert.Equal(new[] { "b1", "l1" }, handler.Lines.Select(l => l.LineNumber));
            Assert.Equal(new[] { 140.0, 75.0 }, handler.Lines.Select(l => (double)l.LineAmount));
            // Each aggregated line ships to the address of its distributions' location, and the
            // lease line keeps location 12 even though its base group was dropped.
            Assert.Equal(new[] { "11 Elm St", "12 Elm St" }, handler.Lines.Select(l => l.ShipTo.Address));
        }
    }
}
