/*
 * Tests for the licence client: a connection pointed at a loopback port with no listener, a client
 * used before Init, and reading feature values out of XML data. The connection test creates the
 * shared instance with first argument 1 and kills it with the same argument in finally, so
 * Instance.Connection is null again afterwards.
 */
using System.Net;
using System.Net.Sockets;
using DG.Exceptions;
using DG.Utils.Net.DGClient;
using Xunit;

namespace Backend.Tests.DG.Net
{
    public class DGClientTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS pick a free loopback port, and stopping the listener
        /// releases it, so a later connect to that port finds nothing listening.
        /// </summary>
        private static int PortWhereNothingListens()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int iPort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return iPort;
        }

        [Fact]
        public void ConnectWithNoLicenceServerGetsNoLeaseAndRaisesTheError()
        {
            Instance.CreateConnectionInstance(1, "", "127.0.0.1", PortWhereNothingListens(), "sqlhost", "user", "co");
            try
            {
                DGClient client = Instance.Connection;
                // With no server, Connect fails and leaves error text behind, the lease id stays
                // at -1, the exec info stays empty, there is no heartbeat, and ThrowLastError
                // raises that same text as a GeneralException.
                Assert.False(client.Connect(1, 1, 0));
                Assert.NotEqual("", client.GetLastError());
                Assert.Equal(-1, client.GetLeaseID());
                string sExec = "", sRead = "";
                client.GetInfo(ref sExec, ref sRead);
                Assert.Equal("", sExec);
                Assert.False(client.CheckHeartBeat());
                GeneralException x = Assert.Throws<GeneralException>(() => client.ThrowLastError());
                Assert.Equal(client.GetLastError(), x.Message);
            }
            finally
            {
                Instance.KillConnectionInstance(1);
            }
            // This is checked after finally, so it shows that KillConnectionInstance cleared the
            // shared connection.
            Assert.Null(Instance.Connection);
        }

        [Fact]
        public void ConnectBeforeInitIsRefusedWithCodeMinus3()
        {
            DGClient client = new DGClient();
            // A client that was never initialised refuses at once, with code -3 and a fixed
            // message.
            Assert.False(client.Connect(1, 1, 0));
            Assert.Equal(-3, client.GetLastErrorCode());
            Assert.Equal("Need to call Init before connect.", client.GetLastError());
        }

        [Fact]
        public void ExtractFeatureDataValueReadsTheValAttributeElseTheText()
        {
            DGClient client = new DGClient();
            string sData = "<f><seats val=\"5\">9</seats><region>west</region></f>";
            // The val attribute wins over the element text: seats has val 5 and text 9, so 5 comes
            // back. Region has no attribute, so its text is used. A missing element or empty data
            // gives null.
            Assert.Equal("5", client.ExtractFeatureDataValue(sData, "seats"));
            Assert.Equal("west", client.ExtractFeatureDataValue(sData, "region"));
            Assert.Null(client.ExtractFeatureDataValue(sData, "missing"));
            Assert.Null(client.ExtractFeatureDataValue("", "seats"));
        }
    }
}
