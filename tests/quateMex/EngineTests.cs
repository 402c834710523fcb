using System;
using DG.DB;
using DG.EA.BL;
using DG.Exceptions;
using DG.Utils.LBI;
using Xunit;

namespace Backend.Tests.quateMex
{
    /// <summary>
    /// The Avalara and built-in engines, created by class name as the ERP's TaxEngine does, on
    /// the paths that need no company database. Avalara answers through the adapter stand-in.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void AvalaraTestsTheConnectionAndReportsAFailedCancel()
        {
            ITaxEngine engine = TaxEngine.Load("AvaTaxEngine");
            Assert.Equal(new[] { "TestConnection", "OpenAdminConsole" }, engine.Verbs);
            Assert.StartsWith("Successfully contacted Avalara servers.", engine.OnVerb("TestConnection", engine.Properties));

            ApplicationException ex = Assert.Throws<ApplicationException>(() => engine.CancelTax("TMP1", "CO1"));
            Assert.Contains("Document TMP1 was not found.", ex.Message);
        }

        [Fact]
        public void BuiltInEngineLeavesDocumentsWithoutDetailsAndVoidsAlone()
        {
            ITaxEngine engine = TaxEngine.Load("DORRORELTaxEngine");
            Assert.Equal((currency)0, (currency)engine.CalcTax(new CoARInvoice()));

            CoARInvoice invoice = new CoARInvoice { IsVoid = true };
            invoice.TaxDetails.Add(new CoShTaxDetail { Amount = 4.5 }, "1");
            Assert.Equal((currency)4.5, (currency)engine.CalcTax(invoice));

            invoice.IsVoid = false;
            Assert.Throws<InformationalException>(() => engine.CalcTax(invoice));
        }
    }
}
