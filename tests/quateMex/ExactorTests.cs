/*
 * Runs CommonTaxEngine and ExactorTaxMapper against an ExactorService that listens on a free
 * loopback port. The static constructor picks that port, writes a config naming it as the WCF
 * client endpoint, and creates a second AppDomain that reads this config. Each networked test
 * starts the service and then hands a static body to InClientDomain, which runs the body in that
 * domain and fails if RunBody recorded an error. The commit-date test needs no service and runs in
 * the test's own domain.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using cyriVan.Exactor.Tax;
using DG.DB;
using DG.Utils.LBI;
using ExactorStandIn;
using quateMex;
using Xunit;

namespace Backend.Tests.quateMex
{
    /// <summary>
    /// The Exactor engine (CommonTaxEngine) and its mapper against the Exactor stand-in.
    /// Calculating a whole document needs the ERP's ledger, so the request is built from taxables.
    /// </summary>
    public class ExactorTests
    {
        private static readonly string Url;
        private static readonly AppDomain ClientDomain;

        /// <summary>
        /// The engine's WCF client takes its endpoint from the config, as in the host. The calls run
        /// in a domain whose config names the stand-in, apart from the config other tests reload.
        /// </summary>
        static ExactorTests()
        {
            // Port 0 lets the operating system choose a free port, and stopping the listener right
            // after lets the service bind the same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/exactor/";
            probe.Stop();
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><system.serviceModel><client><endpoint address=\"" + Url
                + "\" binding=\"basicHttpBinding\" contract=\"Exactor.Tax.ExactorTax\" /></client></system.serviceModel></configuration>");
            // Left to the end of the run: unloading a domain under Mono can crash the host.
            ClientDomain = AppDomain.CreateDomain("ExactorClient", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
        }

        private static void InClientDomain(CrossAppDomainDelegate body)
        {
            // The body travels through the domain's data slot, and only static methods are passed
            // so that the delegate can cross into the other domain.
            ClientDomain.SetData("body", body);
            ClientDomain.DoCallBack(RunBody);
            // A non-null error slot means the body threw, and its text is shown by this assertion
            // in the test's domain.
            Assert.Null(ClientDomain.GetData("error"));
        }

        // Failures come back as text: the assertion exceptions do not cross domains.
        private static void RunBody()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            try
            {
                // The slot is cleared first so that a failure from an earlier body is not reported
                // again.
                domain.SetData("error", null);
                ((CrossAppDomainDelegate)domain.GetData("body"))();
            }
            catch (Exception ex)
            {
                domain.SetData("error", ex.ToString());
            }
        }

        private static DORRORELTaxables Taxables(params decimal[] unitAmounts)
        {
            // The street holds two lines separated by CRLF, and the mapper splits them so that the
            // second becomes Street2, as InvoiceThenCancel asserts.
            DORRORELTaxables ts = new DORRORELTaxables
            {
                TransDate = DateTime.Today,
                ShipToAddress = new DORRORELTaxableAddress { Address = "1 Main St\r\nSuite 2", City = "Springfield", Region = "IL", Zip = "62701", Country = "US" }
            };
            // Line numbers start at 1 and each line has quantity 2, so a unit amount of 10.20
            // gives a 20.40 line.
            for (int i = 0; i < unitAmounts.Length; i++)
                ts.Lines.Add(new DORRORELTaxableLine { LineNumber = (i + 1).ToString(), LineUnitAmount = unitAmounts[i], LineQuantity = 2, Description = "Line " + (i + 1) });
            return ts;
        }

        [Fact]
        public void InvoiceIsTaxedPerLineThenCancelledThroughTheEngine()
        {
            // The service is disposed only after the body has run in the client domain.
            using (new ExactorService(Url) { Rate = 0.05m })
                InClientDomain(InvoiceThenCancel);
        }

        private static void InvoiceThenCancel()
        {
            ITaxEngine engine = (ITaxEngine)AssemblyLoader.GetAssemblyObject("quateMex", "CommonTaxEngine");
            ExactorTaxMapper mapper = new ExactorTaxMapper();
            object request = mapper.MapOntoInvoiceRequest(Taxables(10.20m, 3m));
            InvoiceRequestType invoice = (InvoiceRequestType)((taxRequest)request).Items[0];
            Assert.Equal("Suite 2", invoice.ShipTo.Street2);
            // Line ids sent to Exactor are the line numbers with a leading underscore.
            Assert.Equal("_2", invoice.LineItem[1].id);

            object response = mapper.Service((TaxEnginePropertiesBase)engine.Properties, request);
            Assert.False(mapper.ContainsError(response));
            DORRORELTaxResult result = mapper.MapOntoTaxResult(response);
            // Trace: 10.20 × 2 = 20.40 and 3 × 2 = 6.00 give 26.40, and at the 0.05 rate the tax
            // is 1.02 + 0.30 = 1.32.
            Assert.Equal(26.40m, currency.ToDecimal(result.TotalAmount));
            Assert.Equal(1.32m, result.TotalTaxCalculated);
            Assert.Equal("_1", result.TaxDetails[0].LineNumber);
            Assert.Equal(1.02m, result.TaxDetails[0].Tax);
            Assert.Equal(20.40m, result.TaxDetails[0].Taxable);

            // Cancelling through the engine uses the transaction id that the calculation returned.
            engine.CancelTax(result.TransactionID, "");
        }

        [Fact]
        public void ServiceErrorsAreReported()
        {
            using (new ExactorService(Url))
                InClientDomain(ReportErrors);
        }

        private static void ReportErrors()
        {
            ITaxEngine engine = (ITaxEngine)AssemblyLoader.GetAssemblyObject("quateMex", "CommonTaxEngine");
            ExactorTaxMapper mapper = new ExactorTaxMapper();
            // The service does not know this id, so the engine raises ApplicationException.
            Assert.Throws<ApplicationException>(() => engine.CancelTax("NO-SUCH-TRANSACTION", ""));

            DORRORELTaxables noAddress = Taxables(5m);
            noAddress.ShipToAddress = null;
            // Without a ship-to address the request is still built and sent, and ContainsError
            // finds the error in the response.
            Assert.True(mapper.ContainsError(mapper.Service((TaxEnginePropertiesBase)engine.Properties, mapper.MapOntoInvoiceRequest(noAddress))));
        }

        [Fact]
        public void CommitDateStaysInAnOpenMonthAndOldSaleDatesBecomeNow()
        {
            ExactorTaxMapper mapper = new ExactorTaxMapper();
            // commit reads CommitDate from the first item of the mapped commit request.
            Func<DateTime, DateTime> commit = d => ((CommitRequestType)((taxRequest)mapper.MapOntoCommitRequest("T1", "INV-1", d)).Items[0]).CommitDate;
            DateTime now = DateTime.Now;
            DateTime monthStart = new DateTime(now.Year, now.Month, 1);
            // Dates in the current month or later are kept as they are.
            Assert.Equal(monthStart, commit(monthStart));
            Assert.Equal(now.Date.AddDays(40), commit(now.Date.AddDays(40)));
            DateTime lastMonth = monthStart.AddDays(-1);
            // Last month stays open only during the first five days of the current month; after
            // that its dates move to now or later.
            if (now.Day <= 5)
                Assert.Equal(lastMonth, commit(lastMonth));
            else
                Assert.True(commit(lastMonth) >= now);
            // Two months back is always closed, so the date is moved forward.
            Assert.True(commit(monthStart.AddMonths(-2)) >= now);

            Func<DORRORELTaxables, DateTime> saleDate = ts => ((InvoiceRequestType)mapper.MapTaxables(ts)).SaleDate;
            DORRORELTaxables taxables = Taxables(1m);
            // A sale date six years back is replaced by a time no earlier than now.
            taxables.TransDate = now.AddYears(-6);
            Assert.True(saleDate(taxables) >= now);
            // A void uses the original transaction date instead, even when that date is a year
            // back.
            taxables.IsVoid = true;
            taxables.VoidTransDateOrig = now.Date.AddYears(-1);
            Assert.Equal(taxables.VoidTransDateOrig, saleDate(taxables));
        }
    }
}
