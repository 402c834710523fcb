// Stand-in for the card gateways' web services (Element, ProPay, Sage), used by the tests in
// tests/CCPInterface. It is no gateway: it answers each request on 127.0.0.1 with a decline,
// or with an approval when the test that owns it has set Approve, and keeps the names of the
// operations it was asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace CardGateways
{
    public abstract class StandInGateway : IDisposable
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _operations = new List<string>();
        private int _iNextID = 1000;

        /// <summary>
        /// Address to give the processor as the gateway's URL.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// False (the default) declines every request; only a test's own call sets it.
        /// </summary>
        public bool Approve { get; set; }

        protected StandInGateway()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int iPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + iPort + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Operations received so far, in order.
        /// </summary>
        public string[] Operations
        {
            get { lock (_operations) return _operations.ToArray(); }
        }

        protected string ResultCode
        {
            get { return Approve ? "0" : "20"; }
        }

        protected string ResultMessage
        {
            get { return Approve ? "Approved" : "Declined"; }
        }

        protected string NewID()
        {
            return Interlocked.Increment(ref _iNextID).ToString();
        }

        /// <summary>
        /// Writes the content of the operation's result element.
        /// </summary>
        protected abstract void WriteResult(XmlWriter w, string sOperation, string sNamespace);

        /// <summary>
        /// Answers a request that is not a SOAP envelope; null refuses it.
        /// </summary>
        protected virtual string AnswerPlain(XElement request)
        {
            return null;
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception) { ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            XElement root = XDocument.Load(ctx.Request.InputStream).Root;
            XElement request = root.Name == XName.Get("Envelope", SoapNamespace)
                ? root.Element(XName.Get("Body", SoapNamespace)).Elements().First()
                : root;
            lock (_operations) _operations.Add(request.Name.LocalName);

            MemoryStream ms = new MemoryStream();
            if (request == root)
            {
                string sAnswer = AnswerPlain(request);
                if (sAnswer == null) { ctx.Response.StatusCode = 400; return; }
                byte[] b = Encoding.UTF8.GetBytes(sAnswer);
                ms.Write(b, 0, b.Length);
            }
            else
            {
                string sOperation = request.Name.LocalName, sNamespace = request.Name.NamespaceName;
                using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    w.WriteStartElement("soap", "Envelope", SoapNamespace);
                    w.WriteStartElement("soap", "Body", SoapNamespace);
                    w.WriteStartElement(sOperation + "Response", sNamespace);
                    w.WriteStartElement(sOperation + "Result", sNamespace);
                    WriteResult(w, sOperation, sNamespace);
                    w.WriteEndDocument();
                }
            }
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = ms.Length;
            ms.WriteTo(ctx.Response.OutputStream);
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
