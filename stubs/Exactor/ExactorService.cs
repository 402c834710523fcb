// Stand-in for the Exactor sales-tax web service, used by the tests in tests/quateMex and the
// example through the engine's own WCF client (the endpoint comes from the caller's config). It is
// no tax service: an invoice request gets, per line, the gross amount times the Rate set, rounded to
// cents; commit and delete answer with the invoice they name. Unknown transactions and lines
// without a destination address are answered with an error element.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ExactorStandIn
{
    public class ExactorService : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ws = "http://ws.server.exactor.com/";
        private static readonly XNamespace Ns = "http://www.exactor.com/ns";
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, XElement> _invoices = new Dictionary<string, XElement>();
        private int _iNextID;

        /// <summary>
        /// Tax rate applied to each line's gross amount; a test or the example sets it.
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// Listens on the given prefix, e.g. "http://127.0.0.1:18261/exactor/".
        /// </summary>
        public ExactorService(string sUrl)
        {
            _listener.Prefixes.Add(sUrl);
            _listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                XElement request;
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream))
                    request = XElement.Parse(reader.ReadToEnd()).Element(Soap + "Body").Elements().First();
                XElement item = request.Elements().First().Elements().Last();
                XElement answer = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(Ws + (request.Name.LocalName + "Response"), new XElement(item.Parent.Name.Namespace + "TaxResponse", Answer(item)))));
                byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        private XElement Answer(XElement item)
        {
            lock (_invoices)
            {
                string sPrior = (string)item.Element(Ns + "PriorTransactionId");
                switch (item.Name.LocalName)
                {
                    case "InvoiceRequest":
                        return Invoice(item);
                    case "CommitRequest":
                        return _invoices.ContainsKey(sPrior) ? _invoices[sPrior] : Error("Unknown transaction " + sPrior);
                    default:
                        XElement deleted;
                        if (!_invoices.TryGetValue(sPrior, out deleted))
                            return Error("Unknown transaction " + sPrior);
                        _invoices.Remove(sPrior);
                        return deleted;
                }
            }
        }

        private XElement Invoice(XElement request)
        {
            bool bShipTo = request.Element(Ns + "ShipTo") != null;
            List<XElement> lines = request.Elements(Ns + "LineItem").ToList();
            if (lines.Any(l => !bShipTo && l.Element(Ns + "ShipTo") == null))
                return Error("A destination address is required");
            string sID = "T" + (++_iNextID);
            XElement response = new XElement(Ns + "InvoiceResponse", new XElement(Ns + "TransactionId", sID));
            decimal dGross = 0, dTax = 0;
            foreach (XElement line in lines)
            {
                decimal dLineGross = (decimal)line.Element(Ns + "GrossAmount");
                decimal dLineTax = Math.Round(dLineGross * Rate, 2);
                dGross += dLineGross;
                dTax += dLineTax;
                response.Add(new XElement(Ns + "LineItem", new XAttribute("id", (string)line.Attribute("id")),
                    new XElement(Ns + "GrossAmount", dLineGross), new XElement(Ns + "TotalTaxAmount", dLineTax)));
            }
            response.Element(Ns + "TransactionId").AddAfterSelf(new XElement(Ns + "GrossAmount", dGross), new XElement(Ns + "TotalTaxAmount", dTax));
            _invoices[sID] = response;
            return response;
        }

        private static XElement Error(string sDescription)
        {
            return new XElement(Ns + "ErrorResponse", new XElement(Ns + "ErrorDescription", sDescription));
        }
    }
}
