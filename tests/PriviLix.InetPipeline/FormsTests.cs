using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using PriviLix.InetPipeline;
using Xunit;

namespace Backend.Tests.PriviLix.InetPipeline
{
    // The forms run as Program.Main starts them, each in an application domain of its own whose
    // folder and config are a copy of the host's build, with ESNService on a free port.
    public class FormsTests
    {
        // run hands its findings back as the domain's "result". It runs on a thread of its own, as
        // Main does: the Emulator tells its own lines by the UI thread's id, and the test runner's
        // threads are named.
        private static T RunInHostFolder<T>(string dir, CrossAppDomainDelegate run)
        {
            var domain = AppDomain.CreateDomain(dir, null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, "PriviLix.InetPipeline.exe.config") });
            Exception error = null;
            var thread = new Thread(() => { try { domain.DoCallBack(run); } catch (Exception e) { error = e; } });
            thread.Start();
            thread.Join();
            try { return error == null ? (T)domain.GetData("result") : throw error; }
            finally { AppDomain.Unload(domain); }
        }

        // A copy of the host's build folder with ESNService moved to a free port; edit changes its
        // config first.
        internal static string CopyHost(out int port, Action<XDocument> edit = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            foreach (var file in Directory.GetFiles(bin, "*.dll").Concat(new[] { "PriviLix.InetPipeline.exe", "PriviLix.InetPipeline.exe.config" }))
                File.Copy(Path.Combine(bin, file), Path.Combine(dir, Path.GetFileName(file)));
            var config = XDocument.Load(Path.Combine(bin, "ESNService.dll.config"));
            config.Descendants("services").Elements("add").Single().SetAttributeValue("port", port);
            edit?.Invoke(config);
            config.Save(Path.Combine(dir, "ESNService.dll.config"));
            return dir;
        }

        private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; !condition() && i < 600; i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void TheEmulatorInvokesAnOperationAndShowsTheResponseAndTheServiceLog()
        {
            var dir = CopyHost(out _);
            string[] panes;
            try
            {
                panes = RunInHostFolder<string[]>(dir, () =>
                {
                    var emulator = new Emulator(string.Empty);
                    emulator.InitializeServices();
                    emulator.Show();
                    TextBox client = Field<TextBox>(emulator, "_clientTextBox"), server = Field<TextBox>(emulator, "_serverTextBox");
                    Field<Button>(emulator, "_startButton").PerformClick();
                    WaitFor(() => server.Text.Contains("endpoint open"));

                    var tree = Field<TreeView>(emulator, "_methodTreeView");
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("GetCustomerEquip("));
                    typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.SelectedNode, MouseButtons.Left, 1, 0, 0) });
                    Field<Button>(emulator, "_invokeMethodButton").PerformClick();
                    // The service logs its error on a thread of its own, so the line reaches the
                    // server pane through the message loop.
                    WaitFor(() => server.Text.Contains("SerializedContract - "));
                    AppDomain.CurrentDomain.SetData("result", new[] { client.Text, server.Text });
                    emulator.Close();
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
            Assert.Matches("<_Error>.*Application is not properly configured", panes[0]);
            Assert.Matches("ESNService.SerializedContract - .*Application is not properly configured", panes[1]);
        }

        // Stop clicked at once after Start reaches the host thread before its services are up.
        [Fact]
        public void TheEmulatorHostStopsWhenTheStopComesBeforeItsServicesAreUp()
        {
            var dir = CopyHost(out _);
            try
            {
                Assert.True(RunInHostFolder<bool>(dir, () =>
                {
                    var type = typeof(Emulator).GetNestedType("ServicesHostProxy", BindingFlags.NonPublic);
                    var proxy = Activator.CreateInstance(type, new ServicesAssemblies());
                    type.GetMethod("RequestStop").Invoke(proxy, null);
                    var host = new Thread(() => type.GetMethod("Start").Invoke(proxy, null)) { IsBackground = true };
                    host.Start();
                    AppDomain.CurrentDomain.SetData("result", host.Join(10000));
                }));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheSetupFormSavesTheExternalIPWhereTheHostReadsItOnItsNextStart()
        {
            var dir = CopyHost(out _);
            try
            {
                RunInHostFolder<object>(dir, () =>
                {
                    var setup = new Configuration();
                    setup.Show();
                    Field<TextBox>(setup, "_externalIPTextBox").Text = "127.0.0.2";
                    ((Button)setup.Controls["_saveButton"]).PerformClick();
                });
                Assert.Equal("127.0.0.2", RunInHostFolder<string>(dir, () =>
                    AppDomain.CurrentDomain.SetData("result", new ServicesHost(new ServicesAssemblies()).ExternalIP)));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
