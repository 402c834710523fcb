// Example of the ERP's part with the tax plug-ins of quateMex (quateMex.dll), as the ERP does it: load
// AvaTaxEngine and CommonTaxEngine by class name, load and save their settings, then calculate,
// commit and cancel the tax of a two-line A/R invoice, and cancel once more. Avalara answers
// through the adapter stand-in, Exactor through the stand-in responder that this example starts
// on 127.0.0.1; both tax at the rate set here. Run it from the build output beside quateMex.dll
// (README, "Tax example"). Each step prints its result or the engine's error.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Avalara.AvaTax.Adapter.TaxService;
using DG.EA.BL;
using DG.Utils.LBI;
using ExactorStandIn;

static class TaxExample
{
    const decimal Rate = 0.0625m;

    static int Main()
    {
        // The engine's Exactor client takes its endpoint from the host's config: the example
        // writes one and runs as the host in a domain that reads it.
        if (AppDomain.CurrentDomain.FriendlyName != "ERP")
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/exactor/";
            probe.Stop();
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><system.serviceModel><client><endpoint address=\"" + url
                + "\" binding=\"basicHttpBinding\" contract=\"Exactor.Tax.ExactorTax\" /></client></system.serviceModel></configuration>");
            AppDomain host = AppDomain.CreateDomain("ERP", null, new AppDomainSetup { ApplicationBase = Environment.CurrentDirectory, ConfigurationFile = config });
            host.SetData("url", url);
            return host.ExecuteAssembly(Assembly.GetExecutingAssembly().Location);
        }

        // What the ERP has loaded for the invoice: its branch, its customer and its lines' tax flag.
        CoConnection.Instance.GL.Branches.Add(new CoGLBranch { BranchID = 1, BranchNumber = "MAIN", BranchName = "Main office", Address = "100 Market St", City = "Springfield", State = "IL", Zip = "62701", Country = "US" });
        CoConnection.Instance.AR.Customers.Add(new CoARCustomer { CustomerID = 7, CustomerNumber = "C-7", CustomerName = "Acme", Address = "1 Main St", City = "Peoria", State = "IL", Zip = "61602", Country = "US", Taxable = true });
        CoDBUtilities.ClientRegistry.TaxFlagsCache.Add(new CoSHTaxFlag { TaxFlagID = 10, TaxFlag = "P0000000", BitValue = 1 });

        TaxSvc.Rate = Rate;
        using (new ExactorService((string)AppDomain.CurrentDomain.GetData("url")) { Rate = Rate })
        {
            Run("AvaTaxEngine", p => { p.SetValue("Account", "1100000000"); p.SetValue("License", "EXAMPLE"); });
            Run("CommonTaxEngine", p => { p.SetValue("MerchantID", "10000"); p.SetValue("UserID", "example"); });
        }
        return 0;
    }

    static void Run(string sClassName, Action<ITaxEngineProperties> settings)
    {
        Console.WriteLine(sClassName + ", tax at " + Rate + ":");
        ITaxEngine engine = (ITaxEngine)AssemblyLoader.GetAssemblyObject("quateMex", sClassName);
        engine.PropertiesLoad();
        ITaxEngineProperties props = engine.Properties;
        props.SetValue("Enabled", true);
        settings(props);
        Step("PropertiesSave", () => { engine.PropertiesSave(props); return "saved"; });

        CoARInvoice invoice = new CoARInvoice { ReferenceNumber = "INV-1001", TransDate = DateTime.Today, BranchID = 1, CustomerID = 7, BillToID = 7, Taxable = true };
        invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "1", Description = "Toner", Amount = 100, BranchID = 1, DivisionID = 1, TaxFlag = 1, TaxFlagID = 10 });
        invoice.Details.Add(new CoARInvoiceDetail { LineNumber = "2", Description = "Service", Amount = 40, BranchID = 1, DivisionID = 1, TaxFlag = 1, TaxFlagID = 10 });

        Step("CalcTax on 100.00 and 40.00", () => engine.CalcTax(invoice));
        Step("CommitTax", () => { engine.CommitTax(invoice, false); return "committed"; });
        Func<object> cancel = () => { engine.CancelTax(invoice.TaxDetails.TempTransReferenceNumber, engine.TaxCompanyCode(invoice)); return "cancelled"; };
        Step("CancelTax", cancel);
        Step("CancelTax again", cancel);
    }

    static void Step(string sWhat, Func<object> call)
    {
        try { Console.WriteLine("  " + sWhat + ": " + call()); }
        catch (Exception ex) { Console.WriteLine("  " + sWhat + ": " + ex.GetType().Name + ": " + ex.Message.Replace("\n", " ").Trim()); }
    }
}
