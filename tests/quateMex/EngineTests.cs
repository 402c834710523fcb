using System;
using System.Linq;
using Avalara.AvaTax.Adapter.TaxService;
using DG.DB;
using DG.EA.BL;
using DG.Exceptions;
using DG.Utils.LBI;
using quateMex;
using Xunit;

namespace Backend.Tests.quateMex
{
    /// <summary>
    /// The Avalara and built-in engines, created by class name as the ERP does, on the paths that
    /// need no company database. Avalara answers through the adapter stand-in.
    /// </summary>
    public class EngineTests
    {
        private static ITaxEngine Load(string sClassName)
        {
            return (ITaxEngine)AssemblyLoader.GetAssemblyObject("quateMex", sClassName);
        }

        /// <summary>
        /// The connection test uses the settings it is given, not the saved ones.
        /// </summary>
        [Fact]
        public void AvalaraTestsTheGivenSettingsAndReportsAFailedCancel()
        {
            ITaxEngine engine = Load("AvaTaxEngine");
            ITaxEngineProperties unsaved = engine.Properties;
            unsaved.SetValue("Account", "");
            Assert.Equal("An account and a licence key are required.", engine.OnVerb("TestConnection", unsaved));

            ApplicationException ex = Assert.Throws<ApplicationException>(() => engine.CancelTax("TMP1", "CO1"));
            Assert.Contains("Document TMP1 was not found.", ex.Message);
        }

        [Fact]
        public void MappedTaxResultsKeepEveryDetailOfEachLineWithItsTaxCode()
        {
            TaxLine line = new TaxLine { TaxCode = "P1" };
            line.TaxDetails.Add(new TaxDetail { JurisName = "STATE" });
            line.TaxDetails.Add(new TaxDetail { JurisName = "CITY" });
            GetTaxResult res = new GetTaxResult();
            res.TaxLines.Add(line);

            DORRORELTaxResult mapped = new AvalaraTaxEngine().MapOntoTaxResult(res);
            Assert.Equal(new[] { "STATE", "CITY" }, mapped.TaxDetails.Select(d => d.JurisName));
            Assert.All(mapped.TaxDetails, d => Assert.Equal("P1", d.TaxCode));
        }

        [Fact]
        public void BuiltInEngineLeavesDocumentsWithoutDetailsAndVoidsAlone()
        {
            ITaxEngine engine = Load("DORRORELTaxEngine");
            Assert.Equal((currency)0, (currency)engine.CalcTax(new CoARInvoice()));

            CoARInvoice invoice = new CoARInvoice { IsVoid = true };
            invoice.TaxDetails.Add(new CoShTaxDetail { Amount = 4.5 }, "1");
            Assert.Equal((currency)4.5, (currency)engine.CalcTax(invoice));

            invoice.IsVoid = false;
            Assert.Throws<InformationalException>(() => engine.CalcTax(invoice));
        }

        /// <summary>
        /// The A/R invoice's tax details, as loaded, are split by the lines' tax states and keep
        /// their rate.
        /// </summary>
        [Fact]
        public void BuiltInEngineTaxesARLinesAtTheLoadedRate()
        {
            ITaxEngine engine = Load("DORRORELTaxEngine");
            ITaxEngineProperties props = engine.Properties;
            props.SetValue("Enabled", true);
            // Without the company database the settings write fails and says so; the engine
            // still runs on the given settings.
            Assert.ThrowsAny<GeneralException>(() => engine.PropertiesSave(props));
            CoDBUtilities.ClientRegistry.TaxFlagsCache.Add(new CoSHTaxFlag { TaxFlagID = 11, TaxFlag = "GOODS", BitValue = 1 });

            CoARInvoice invoice = new CoARInvoice { TaxCodeID = 3, Taxable = true };
            invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "1", Amount = 100, BranchID = 1, DivisionID = 1, TaxFlag = 1, TaxFlagID = 11 });
            invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "2", Amount = 40, BranchID = 1, DivisionID = 1, TaxFlag = 1, TaxFlagID = 11 });
            CoShTaxDetail loaded = new CoShTaxDetail { DetailType = 1, TaxCodeID = 3, TaxAuthorityID = 1, TaxFlagID = 11, TaxFlags = 1, Taxable = true, Rate = 0.05 };
            invoice.TaxDetails.Add(loaded, loaded.GetKey);

            Assert.Equal((currency)7, (currency)engine.CalcTax(invoice));
        }
    }
}
