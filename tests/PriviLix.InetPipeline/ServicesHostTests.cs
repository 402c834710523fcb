using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using PriviLix.InetPipeline.Encoder;
using Xunit;

namespace Backend.Tests.PriviLix.InetPipeline
{
    [ServiceContract]
    public interface IEchoService
    {
        [OperationContract]
        string Echo(string text);
    }

    // Answers with a setting that the host copies from this assembly's config into its own.
    public class EchoService : IEchoService
    {
        public string Echo(string text) => text + " " + ConfigurationManager.AppSettings["Greeting"];
    }

    // The host keys its services by type, so the second protocol needs a second type.
    public class PriviLixEchoService : EchoService
    {
    }

    public class ServicesHostTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Call(Binding binding, int port)
        {
            var factory = new ChannelFactory<IEchoService>(binding, new EndpointAddress($"http://127.0.0.1:{port}/echo"));
            try { return factory.CreateChannel().Echo("hi"); }
            finally { factory.Abort(); }
        }

        [Fact]
        public void ServiceModeHostsEachServiceThatAConfigBesideTheExeLists()
        {
            int soapPort = FreePort(), priviLixPort = FreePort();
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            foreach (var file in new[] { "PriviLix.InetPipeline.exe", "PriviLix.InetPipeline.exe.config", "log4net.dll", "Backend.Tests.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(dir, file));
            // Not a services config: were it taken, loading Other.dll would fail the whole start.
            File.WriteAllText(Path.Combine(dir, "Other.dll.config"), "<configuration />");
            // System.Object implements no service contract, so its entry is skipped.
            File.WriteAllText(Path.Combine(dir, "Backend.Tests.dll.config"), $@"<configuration>
  <configSections><section name=""privilixInetPipeline"" type=""PriviLix.InetPipeline.InetPipelineSettings, PriviLix.InetPipeline"" /></configSections>
  <privilixInetPipeline><services>
    <add type=""System.Object, mscorlib"" port=""{FreePort()}"" protocol=""SOAP"" />
    <add type=""{typeof(PriviLixEchoService).FullName}, Backend.Tests"" port=""{priviLixPort}"" protocol=""privilix"" portAddress=""echo"" />
    <add type=""{typeof(EchoService).FullName}, Backend.Tests"" port=""{soapPort}"" protocol=""SOAP"" portAddress=""echo"" />
  </services></privilixInetPipeline>
  <appSettings><add key=""Greeting"" value=""hello"" /></appSettings>
</configuration>");

            var host = Process.Start(new ProcessStartInfo("mono-service", $"-l:{dir}/lock -d:{dir} --no-daemon PriviLix.InetPipeline.exe") { UseShellExecute = false, WorkingDirectory = dir });
            try
            {
                // The services open in the listed order, so once SOAP answers both are up. The calls
                // come before any WSDL request, which on Mono also rereads the host's config.
                string answer = null;
                for (var tries = 0; answer == null; tries++)
                    try { answer = Call(new BasicHttpBinding(), soapPort); }
                    catch (CommunicationException) when (tries < 60) { Thread.Sleep(500); }
                Assert.Equal("hi hello", answer);
                Assert.Equal("hi hello", Call(new CustomBinding(new PriviLixMessageEncodingBindingElement(), new HttpTransportBindingElement()), priviLixPort));
                // The SOAP binding's WSDL is checked through ESNService's host (HostingTests).
                using (var web = new WebClient())
                    Assert.Contains("IEchoService", web.DownloadString($"http://127.0.0.1:{priviLixPort}/?wsdl"));
            }
            finally
            {
                host.Kill();
                host.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
