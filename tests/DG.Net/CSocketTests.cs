/*
 * These tests run CSocket over loopback. A listener on port 0 gets a free port from the system, a
 * client connects to it, and data goes both ways through reads bounded by size, by delimiter and
 * by timeout. The peer closing must show as a disconnect. A second test checks that connecting to
 * a port no longer listened on fails with a timeout message.
 */
using System;
using System.Text;
using DG.Utils.Net;
using Xunit;

namespace Backend.Tests.DG.Net
{
    public class CSocketTests
    {
        [Fact]
        public void SendAndReceiveOverLoopback()
        {
            CSocket server = new CSocket();
            server.ListenOn(0);
            CSocket client = new CSocket();
            // The connection is made before Accept is called, so Accept picks up the connection
            // already waiting.
            client.ConnectTo("127.0.0.1", server.LocalEndPoint.Port, 2000);
            CSocket peer = server.Accept();
            try
            {
                Assert.True(client.Connected);
                byte[] arHello = Encoding.ASCII.GetBytes("hello|world");
                client.Write(arHello, 0, arHello.Length);
                // Exactly six bytes are read, which leaves world for the next read.
                Assert.Equal("hello|", peer.ReadStringSize(6, Encoding.ASCII, 512, 1000));
                // Reading stops at the ld delimiter, and the delimiter is kept in the result.
                Assert.Equal("world", peer.ReadStringUntil("ld", Encoding.ASCII, 2, 1000));

                byte[] arReply = Encoding.ASCII.GetBytes("ok");
                peer.Write(arReply, 0, arReply.Length);
                Assert.Equal("ok", client.ReadString(200));

                peer.Close();
                // The short pause lets the client see the peer's close before Connected is
                // checked.
                System.Threading.Thread.Sleep(100);
                Assert.False(client.Connected);
            }
            finally
            {
                client.Close();
                server.Close();
            }
        }

        [Fact]
        public void ConnectToAClosedPortFails()
        {
            CSocket server = new CSocket();
            server.ListenOn(0);
            int iPort = server.LocalEndPoint.Port;
            // Closing the listener frees the port, so the connect attempt below must fail.
            server.Close();
            Exception x = Assert.Throws<Exception>(() => new CSocket().ConnectTo("127.0.0.1", iPort, 1000));
            Assert.Equal("Unable to connect to host before timeout period.", x.Message);
        }
    }
}
