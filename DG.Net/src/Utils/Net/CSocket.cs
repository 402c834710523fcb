/*
 * Wraps one IPv4 TCP socket so it can connect, with or without a timeout, listen and accept, and
 * exchange bytes or decoded text. Accept hands back a new wrapper whose socket field is replaced
 * by the accepted connection. The string readers poll Available and sleep in 50 ms steps. They
 * feed received bytes through one Decoder per call, so a multibyte character split across two
 * receives is still joined.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using System.Data;
using System.Threading;

namespace DG.Utils.Net {
    public class CSocket {
        Socket _this = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        /// <summary>
        /// Returns the first resolved address whose text contains a dot, i.e. a dotted IPv4 form,
        /// to match the InterNetwork socket. If none matches, i ends at AddressList.Length and the
        /// indexing throws.
        /// </summary>
        public IPAddress GetHostIP( string sHostName ) {
            IPHostEntry ipHost = Dns.GetHostEntry( sHostName );
            int i;
            for ( i = 0; i < ipHost.AddressList.Length; ++i ) {
                if ( ipHost.AddressList[i].ToString().Contains( "." ) ) break;
            }
            return ipHost.AddressList[i];
        }
        public void ConnectTo( string sHostName, int iPort ) {
            ConnectTo( sHostName, iPort, 5000 );
        }
        public void BlockConnectTo( string sHostName, int iPort ) {
            IPEndPoint ep = new IPEndPoint( GetHostIP( sHostName ), iPort );
            _this.Connect( ep );
        }

        /// <summary>
        /// The connect is started in non-blocking mode so the wait can be bounded by Poll.
        /// </summary>
        public void ConnectTo( string sHostName, int iPort, int timeout ) {
            _this.Blocking = false;
            IPEndPoint ep = new IPEndPoint( GetHostIP( sHostName ), iPort );
            try {
                _this.Connect( ep );
            } catch ( SocketException se ) {
                if ( se.ErrorCode == 10035 ) // still trying to connect
                {
                    // Poll takes microseconds, so the millisecond timeout is scaled; the default
                    // 5000 waits 5,000,000 µs, which is 5 seconds.
                    // Off Windows a refused connect also polls writable; only Connected tells it apart.
                    if ( !_this.Poll( timeout * 1000, SelectMode.SelectWrite ) || !_this.Connected ) {
                        //client not connecting
                        throw ( new Exception( "Unable to connect to host before timeout period." ) );
                    }
                } else throw;
            } finally {
                // Blocking is restored on every path, so later Receive and Send calls block as
                // usual.
                _this.Blocking = true;
            }
        }
        /// <summary>
        /// A socket whose peer has closed polls readable with zero bytes available, so h1 true and
        /// h2 false gives false. Idle (false, false) or pending data (true, true) gives true when
        /// the socket is connected.
        /// </summary>
        public bool Connected {
            get {
                bool h1 = _this.Poll( 10, SelectMode.SelectRead );
                bool h2 = ( _this.Available > 0 );
                return ( _this.Connected && ( h1 == h2 ) );
            }
        }
        public void ListenOn( int iPort ) {
            IPEndPoint ep = new IPEndPoint( IPAddress.Any, iPort );
            _this.Bind( ep );
            // Up to 100 connections may queue before Accept takes them.
            _this.Listen( 100 );
        }
        /// <summary>
        /// On a listening socket, readable within 10 µs means a connection is waiting, so Accept
        /// will not block.
        /// </summary>
        public bool Pending() {
            return _this.Poll( 10, SelectMode.SelectRead );
        }
        public CSocket Accept() {
            CSocket ret = new CSocket();
            ret._this = _this.Accept();
            return ret;
        }
        public IPEndPoint RemoteEndPoint {
            get {
                return (IPEndPoint)_this.RemoteEndPoint;
            }
        }
        public IPEndPoint LocalEndPoint {
            get {
                return (IPEndPoint)_this.LocalEndPoint;
            }
        }
        /// <summary>
        /// Shutdown is only called while connected. Close(1) then allows up to one second for
        /// queued data to be sent.
        /// </summary>
        public void Close() {
            if ( _this.Connected ) _this.Shutdown( SocketShutdown.Both );
            _this.Close( 1 );
        }

        public int Read( byte[] buffer, int offset, int size ) {
            return _this.Receive( buffer, offset, size, SocketFlags.None );
        }
        public string ReadString() {
            return ReadString( 100 );
        }
        /// <summary>
        /// An empty sequence never ends the loop early, so this returns whatever arrives until no
        /// data is left and the wait has run out.
        /// </summary>
        public string ReadString( int iMSMaxWait ) {
            return ReadStringUntil( "", System.Text.Encoding.ASCII, 512, iMSMaxWait ); 
        }
        public string ReadStringSize( int iSize, Encoding enc, int bufsize, int iMSMaxWait ) {
            byte[] bArr;
            int n;
            int slept = 0;
            string sRet = "";
            bArr = new byte[iSize];
            Decoder dec = enc.GetDecoder();
            // slept counts only idle sleeps and is never reset. For iMSMaxWait 100, two empty 50
            // ms sleeps end the loop even if data came in between.
            while ( iSize > 0 && ( _this.Available > 0 || slept < iMSMaxWait ) ) {
                if ( _this.Available > 0 ) {
                    // Reads at most the bytes still owed. For iSize 10, a 4-byte receive leaves
                    // iSize 6.
                    n = Read( bArr, 0, iSize );
                    char[] cArr = new char[enc.GetMaxCharCount( n )];
                    int c = dec.GetChars( bArr, 0, n, cArr, 0 );
                    string s = new string( cArr, 0, c );
                    sRet += s;
                    iSize -= n;
                } else {
                    Thread.Sleep( 50 );
                    slept += 50;
                }
            }
            return sRet;
        }
        public string ReadStringUntil( string sSequence, Encoding enc, int bufsize, int iMSMaxWait ) {
            byte[] bArr;
            int n;
            int slept = 0;
            string sRet = "";
            bArr = new byte[bufsize];
            Decoder dec = enc.GetDecoder();
            while ( _this.Available > 0 || slept < iMSMaxWait ) {
                if ( _this.Available > 0 ) {
                    n = Read( bArr, 0, bArr.Length );
                    char[] cArr = new char[enc.GetMaxCharCount( n )];
                    int c = dec.GetChars( bArr, 0, n, cArr, 0 );
                    string s = new string( cArr, 0, c );
                    sRet += s;
                    // The whole accumulated text is searched, so a sequence split across two
                    // receives is still found. Bytes received after the sequence stay in the
                    // result.
                    if ( ( !string.IsNullOrEmpty( sSequence ) ) && sRet.Contains( sSequence ) ) break;
                } else {
                    Thread.Sleep( 50 );
                    slept += 50;
                }
            }
            return sRet;
        }
        public int Available {
            get {
                return _this.Available;
            }
        }
        public int Write( byte[] buffer, int offset, int size ) {
            return _this.Send( buffer, offset, size, SocketFlags.None );
        }
    }
}
