using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using DG.Common.Utils.Encryption;
using PriviLix.GARBERO.ESNService;
using Backend.Tests.PriviLix.InetPipeline;
using Xunit;

namespace Backend.Tests.ESNService
{
    public class HostingTests
    {
        [Fact]
        public void TheHostServesTheShippedConfigAndADatabaseCallComesBackWithTheDatabaseError()
        {
            // The shipped config with the database settings pointing at this machine, where nothing
            // listens on port 1. The password is encrypted with SolmeNo.DBUtils's key, which the
            // service decrypts with; ESNConfigurator encrypts with its own placeholder key, so the
            // service cannot read what the configurator writes.
            var dir = FormsTests.CopyHost(out var port, config =>
            {
                var settings = config.Root.Element("appSettings").Elements("add").ToDictionary(e => (string)e.Attribute("key"));
                settings["DatabaseServer"].SetAttributeValue("value", "127.0.0.1,1;Connect Timeout=2");
                settings["DatabasePassword"].SetAttributeValue("value", new RijndaelHelper("enmParameterType.passwordenc").Encrypt("secret"));
            });

            var host = Process.Start(new ProcessStartInfo("mono-service", $"-l:{dir}/lock -d:{dir} --no-daemon PriviLix.InetPipeline.exe") { UseShellExecute = false, WorkingDirectory = dir });
            var factory = new ChannelFactory<ISerializedContract>(new BasicHttpBinding(), new EndpointAddress($"http://127.0.0.1:{port}/ESNService"));
            try
            {
                GetServiceTypesList answer = null;
                for (var tries = 0; answer == null; tries++)
                    try { answer = factory.CreateChannel().GetServiceTypesList("pgm", "admin", "pw", "", DateTime.Now, new List<string> { "Call" }, null); }
                    catch (CommunicationException) when (tries < 120) { Thread.Sleep(500); }

                // The rights check opened CoSystem with the settings copied into the host's config,
                // and the open failed.
                Assert.Equal("Failure", answer.Single()._Status);
                Assert.StartsWith("PriviLix.InetPipeline:  ", answer.Single()._StatusDescription);
                Assert.DoesNotContain("not properly configured", answer.Single()._StatusDescription);

                // Mono takes over a minute to export this WSDL, near the 100 s that WebClient waits.
                var request = WebRequest.Create($"http://127.0.0.1:{port}/?wsdl");
                request.Timeout = 600000;
                XNamespace wsdl = "http://schemas.xmlsoap.org/wsdl/", xs = "http://www.w3.org/2001/XMLSchema";
                XDocument served;
                using (var response = request.GetResponse())
                    served = XDocument.Load(response.GetResponseStream());
                var operations = served.Root.Element(wsdl + "portType").Elements(wsdl + "operation").Select(o => (string)o.Attribute("name")).ToList();
                Assert.Equal(261, operations.Count);
                // The WSDL holds its schemas, so a client needs no ?xsd= address.
                var types = served.Root.Element(wsdl + "types");
                Assert.Empty(types.Descendants(xs + "import"));
                Assert.Empty(operations.Except(types.Elements(xs + "schema").Elements(xs + "element").Select(e => (string)e.Attribute("name"))));
            }
            finally
            {
                factory.Abort();
                host.Kill();
                host.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
