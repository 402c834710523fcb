/*
 * Manages a client's session with a SOAP licensing and session service. Init records the host,
 * port and local identity. Connect or ControlLease then registers a primary feature with the
 * server, ConnectSubFeature adds further features under it, and Disconnect releases them. Each
 * feature's state lives in a ConnectionInfo record in a dictionary keyed by feature id. Requests
 * are usually built by MessageCreate, which creates the SOAP proxy on first use and obtains a
 * credential token through Init2, and are sent through ServerCall, which runs them under a shared
 * lock and retries once with a new token after a credential error. A background CHeartBeat,
 * started after a successful connect, pings every connected feature, while subscription checks
 * fall back to an encrypted local record that allows a 15-day grace period.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using DG.Exceptions;
using DG.Utils.Net.DGServer;
using DG.Utils.Net.DGClient.DGService;
using DG.Environment;
using DG.Common.Bases;
using DG.Common.Utils;
using DG.Common.Utils.Encryption;
using System.ServiceModel;
using System.Net;

namespace DG.Utils.Net.DGClient
{
    /// <summary>
    /// An instance holds one server context: host, port, SQL server name and identity strings from
    /// Init, plus the credential token from Init2. The heartbeat thread reads the same dictionary
    /// and identity fields. Per-connection status and error fields are copied in and out under
    /// _threadLock.
    /// </summary>
    public class DGClient : IDisposable
    {
        /// <summary>
        /// Created on the first successful Connect or ControlLease by StartupHeartBeat, and set
        /// back to null when the primary feature is disconnected.
        /// </summary>
        private DGClient.CHeartBeat _HeartBeat;

        private int _iPort;
        /// <summary>
        /// Paired with _sLastError. Server codes come from the reply's "errcode" value. The connect
        /// methods set -3 when Init has not run, -4 when host or port is missing and -5 when there
        /// is no primary feature. Exceptions caught by the public methods reset the code to 0.
        /// </summary>
        private int _iLastErrorCode;

        /// <summary>
        /// Outcome codes read from a subscription response's Value element or from the local
        /// record's Result attribute. Enum.Parse accepts a name or a number, so "Success" and "1"
        /// both map to Success.
        /// </summary>
        public enum SubscriptionReturnValues
        {
            NotSupported = 0,
            Success = 1,
            Reject = -1,
            Terminate = -2,
            CantConnect = -3
        }

        /// <summary>
        /// Pinger run by DGSleeperBase through RunThreadCycle. It keeps one failure counter for all
        /// features of the owning client.
        /// </summary>
        internal class CHeartBeat : DGSleeperBase
        {
            /// <summary>
            /// Counts failed heartbeat calls since the last successful one, across every feature
            /// checked, not per feature.
            /// </summary>
            private int _RetryCount;
            /// <summary>
            /// With the limit of 3, a feature's first and second failed pings leave it marked
            /// connected and the third marks it lost. Any successful ping in between resets the
            /// count to 0.
            /// </summary>
            private int _MaxConnectionFailures = 3;
            private DGClient _DGClient;

            /// <summary>
            /// Must run before Start, because RunThreadCycle reads the owning client through
            /// _DGClient on every cycle.
            /// </summary>
            public void Init(DGClient DGClient)
            {
                    _DGClient = DGClient;
                    _RetryCount = 0;
            }

            /// <summary>
            /// Only features whose bState is still true are pinged. A feature set to false is never
            /// pinged again and stays false until Connect, ConnectSubFeature or ControlLease writes
            /// its record anew.
            /// </summary>
            protected override int RunThreadCycle()
            {
                try
                { 
                    foreach (int iFeature in _DGClient._dctActiveConnections.Keys)
                    {
                        bool bState = false;
                        string sLastError = "";
                        int iLastErrorCode = 0;
                        ConnectionInfo connInfo = _DGClient._dctActiveConnections[iFeature];
                        // Status and error are copied under the lock that ServerCall and the
                        // connect paths also use. They are written back together at the end of the
                        // iteration.
                        lock (_DGClient._threadLock)
                        {
                            bState = connInfo.bState;
                            sLastError = connInfo.sLastError;
                            iLastErrorCode = connInfo.iLastErrorCode;
                        }
                        if (bState)
                        {
                            // MessageCreate adds the current credential token. The identity values
                            // match those that Connect sends for the same feature, so the server
                            // can tie the ping to that connection.
                            DGXMLMessage Msg = _DGClient.MessageCreate();
                            Msg.AddValue("feature", iFeature);
                            Msg.AddValue("user", _DGClient._sUser);
                            Msg.AddValue("processid", _DGClient._sProcessID);
                            Msg.AddValue("machinename", _DGClient._sMachineName);
                            Msg.AddValue("ipaddress", _DGClient._sIPAddress);
                            bool bWCFFailed = false;
                            DGXMLMessage Reply = null;
                            try
                            {
                               // ServerCall holds _threadLock while the delegate runs and retries
                               // once with a new token after a credential error. Any exception
                               // that still escapes counts as a failed ping.
                               _DGClient.ServerCall(Msg, delegate
                                    {
                                        Reply = new DGXMLMessage(_DGClient.DGSvc.HeartBeat(Msg.ToStream()));
                                        // ExtractLastErrorInfo stores the reply's error only when
                                        // none is held yet. The values copied here are therefore
                                        // the client's current last error, which need not come
                                        // from this reply.
                                        _DGClient.ExtractLastErrorInfo(Reply);
                                        sLastError = _DGClient.__sLastError;
                                        iLastErrorCode = _DGClient._iLastErrorCode;
                                    });
                            }
                            catch(Exception)
                            {
                                bWCFFailed = true;
                            }

                            if (bWCFFailed)
                            {
                                _RetryCount++;
                            }
                            else
                            {
                                // Reply has been assigned here, since the delegate ran to
                                // completion without throwing.
                                bState = Reply.GetValueBool("retval");
                                _RetryCount = 0;
                            }
                            // A refusal (retval false) drops the feature at once. A failed call
                            // keeps the snapshot value, true, until the failure count reaches the
                            // limit.
                            if (!bState ||
                                _RetryCount >= _MaxConnectionFailures)
                            {
                                bState = false;
                            }

                            // Status and error are written back in one locked step, so other code
                            // that takes the lock never sees one updated without the other.
                            lock (_DGClient._threadLock)
                            {
                                connInfo.bState = bState;
                                connInfo.sLastError = sLastError;
                                connInfo.iLastErrorCode = iLastErrorCode;
                            }
                        }
                    }
                    // Returned after a full pass over all features. The exception path below
                    // returns 0 instead, after stopping the thread.
                    return 105000; //1.75 minutes * 1000
                }
                catch (Exception x)
                {
                    // Any unexpected error stops the heartbeat. CheckHeartBeat calls
                    // StartupHeartBeat again when IsDead reports the thread as dead.
                    Stop();
                    Trace.WriteLine(x.ToString());
                    return 0;
                }
            }
        }

        /// <summary>
        /// Taken by ServerCall, the heartbeat, ExtractLastErrorInfo and the _sLastError setter.
        /// Monitor locks are re-entrant, so nested use on one thread does not block. Examples are
        /// the setter running inside ExtractLastErrorInfo's lock, and Init2's own ServerCall
        /// running inside an outer delegate when the proxy is first created.
        /// </summary>
        private object _threadLock = new object();

        /// <summary>
        /// One record per feature. Failed connect attempts are stored as well, with bState false,
        /// so having an entry does not mean being connected.
        /// </summary>
        private class ConnectionInfo
        {
            public int iFeature;
            public string sFeatureData;
            /// <summary>
            /// True only after the server accepted the connect or lease, and only until a heartbeat
            /// refusal or repeated ping failures clear it.
            /// </summary>
            public bool bState;
            public string sLastError;
            public int iLastErrorCode;
            public string sSessionHash;
            /// <summary>
            /// Filled only when a connect attempt fails with error code -2; otherwise it stays
            /// empty.
            /// </summary>
            public string sSessionList;
            public int iLeaseID;
            public int iLicenseType;
        }

        /// <summary>
        /// Keyed by feature id. The entry for _iPrimaryFeature is what GetSessionHash,
        /// GetSessionList, GetFeatureData, GetLeaseID and LeaseType read.
        /// </summary>
        Dictionary<int, ConnectionInfo> _dctActiveConnections = new Dictionary<int, ConnectionInfo>();

        private string _sHost = "";
        private string _sSqlServer = "";

        /// <summary>
        /// These two constants serve as message keys when changing SQL passwords and as reply keys
        /// for the encoded passwords returned by Connect and ControlLease.
        /// </summary>
        private const string EXECPWDKY = "executivepwd";
        private const string RDPWDKY = "readonlypwd";
        private string _sCompany = "";
        private string _sUser = "";
        private string _sProcessID = "";
        private string _sMachineName = "";
        private string _sIPAddress = "";


        private string _sClientRef = "";
        /// <summary>
        /// Warning-day values taken from the reply of a successful Connect. They stay 0 before
        /// that.
        /// </summary>
        private int _iUserWarnBackupDays;
        private int _iUserWarnLicenseDays;
        private bool _bInit = false;
        private int _iMajor = 0;
        private int _iMinor = 0;
        private DateTime _dtExpDate;
        private bool _bExpires;
        /// <summary>
        /// Set by LoadKey and LoadKeyFromString only.
        /// </summary>
        private int _iGetNumberOfUserLicense = 0;
        private string __sLastError = "";
        private string _executivepwdenc = "";
        private string _readonlypwdenc = "";
        /// <summary>
        /// -1 means there is no primary feature. A successful Connect sets it, ControlLease sets it
        /// when none is set, and disconnecting the primary feature resets it to -1.
        /// </summary>
        private int _iPrimaryFeature = -1;
        /// <summary>
        /// Stays at this default text until LoadKey or LoadKeyFromString succeeds.
        /// </summary>
        private string _sLicenseVersion = "Invalid Version";
        /// <summary>
        /// The setter normalises SOAP fault text. It removes the SoapException type prefix and cuts
        /// at the first " ---&gt;" inner-exception marker, so
        /// "System.Web.Services.Protocols.SoapException: Bad key ---&gt; X" is stored as "Bad key".
        /// A null or empty value is stored unchanged, under the lock.
        /// </summary>
        private string _sLastError
        {
            get { return __sLastError;}
            set
            {
                lock (_threadLock)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        __sLastError = value.Replace("System.Web.Services.Protocols.SoapException: ", "");
                        int icontext = __sLastError.IndexOf(" --->");
                        if (icontext > -1)
                            __sLastError = __sLastError.Substring(0, icontext);
                    }
                    else
                        __sLastError = value;
                }
            }
        }


        /// <summary>
        /// The current process id as text; Connect and the heartbeat send it so the server can tell
        /// processes on the same machine apart.
        /// </summary>
        private string GetProcessID()
        {
            return Process.GetCurrentProcess().Id.ToString();
        }

        /// <summary>
        /// In a terminal server session, the remote client's address is returned. If reading it
        /// throws, the error is traced and the method falls back to the local address.
        /// </summary>
        private string GetUniqueIP()
        {
            if (TerminalServices.TerminalServerSession)
            {
                try
                {
                    return TerminalServices.GetRemoteIPAddress();
                }
                catch (Exception x)
                {
                    Trace.WriteLine(x.ToString());
                }
            }
            return GetLocalIP();
        }

        /// <summary>
        /// Picks the first host address whose text contains a dot, that is the first IPv4 address,
        /// passing over IPv6 entries, which use colons.
        /// </summary>
        private string GetLocalIP()
        {
            System.Net.IPHostEntry hostInfo = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            int i;
            for (i = 0; i < hostInfo.AddressList.Length; i++)
            {
                if (hostInfo.AddressList[i].ToString().Contains("."))
                    break;
            }
            return hostInfo.AddressList[i].ToString();
        }

        private string GetMachineName()
        {
            return System.Net.Dns.GetHostName();
        }

        /// <summary>
        /// Most requests call this first, so that ExtractLastErrorInfo and the catch blocks record
        /// only the errors of the current call.
        /// </summary>
        private void ClearLastErrorInfo()
        {
            _sLastError = "";
            _iLastErrorCode = 0;
        }

        /// <summary>
        /// Keeps the first error seen. It copies the reply's "err" and "errcode" only while no
        /// error message is stored, so a caller must clear before the call to capture a fresh
        /// reply's error.
        /// </summary>
        private void ExtractLastErrorInfo(DGXMLMessage reply)
        {
            if (string.IsNullOrEmpty(__sLastError))
            {
                lock (_threadLock)
                {
                    _sLastError = reply.GetValue("err");
                    _iLastErrorCode = reply.GetValueInt("errcode");
                }
            }
        }

        /// <summary>
        /// Creates and initialises the heartbeat only once, then starts it if it is not running. It
        /// runs after a successful Connect or ControlLease, and from CheckHeartBeat to restart a
        /// dead thread.
        /// </summary>
        private void StartupHeartBeat()
        {
            if (_HeartBeat == null)
            {
                _HeartBeat = new CHeartBeat();
                _HeartBeat.Init(this);
            }
            if (!_HeartBeat.Running())
            {
                _HeartBeat.Start();
            }
        }


        #region misc methods

        public int GetLastErrorCode()
        {
            return _iLastErrorCode;
        }

        public string GetLastError()
        {
            return _sLastError;
        }

        /// <summary>
        /// Hands the stored message, already stripped of the SOAP prefix and the inner-exception
        /// tail by the setter, to Exceptions.Utils.ParseThrowByTypeName.
        /// </summary>
        public void ThrowLastError()
        {
            Exceptions.Utils.ParseThrowByTypeName(_sLastError);
        }

        /// <summary>
        /// Scans only the direct children of the feature XML's root element and takes the first
        /// whose name equals sKey. It returns that element's "val" attribute when present, else its
        /// inner text. For example, "&lt;f&gt;&lt;max
        /// val="5"/&gt;&lt;min&gt;2&lt;/min&gt;&lt;/f&gt;" gives "5" for "max" and "2" for "min".
        /// Empty input or no match returns null.
        /// </summary>
        public string ExtractFeatureDataValue(string sFeatureData, string sKey)
        {
            if (!string.IsNullOrEmpty(sFeatureData))
            {
                XmlDocument xdoc = new XmlDocument();
                // A null resolver stops the parser from loading external DTDs or entities named in
                // the feature data.
                xdoc.XmlResolver = null;
                xdoc.LoadXml(sFeatureData);
                foreach (XmlNode xn in xdoc.DocumentElement.ChildNodes)
                {
                    if (xn.Name == sKey)
                    {
                        if (xn.Attributes["val"] != null)
                        {
                            return xn.Attributes["val"].Value;
                        }
                        return xn.InnerText;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns "" when the primary feature has no entry, which includes the time after
        /// Disconnect and the time before any Connect.
        /// </summary>
        public string GetSessionHash()
        {
            if (_dctActiveConnections.ContainsKey(_iPrimaryFeature))
            {
                return _dctActiveConnections[_iPrimaryFeature].sSessionHash;
            }
            return "";
        }

        public string GetSessionList()
        {
            if (_dctActiveConnections.ContainsKey(_iPrimaryFeature))
            {
                return _dctActiveConnections[_iPrimaryFeature].sSessionList;
            }
            return "";
        }

        /// <summary>
        /// The shorter overloads fill in an empty client reference and application id 0, then
        /// forward to the full overload.
        /// </summary>
        public bool Init(string sDGServerHostName, int iPort, string sSqlServer, string sUser, string sCompany)
        {
            return Init("", sDGServerHostName, iPort, sSqlServer, sUser, sCompany);
        }

        public bool Init(string sClientRef, string sDGServerHostName, int iPort, string sSqlServer, string sUser, string sCompany)
        {
            return Init(0, sClientRef, sDGServerHostName, iPort, sSqlServer, sUser, sCompany);
        }

        public bool Init(int iApplicationID, string sDGServerHostName, int iPort, string sSqlServer, string sUser, string sCompany)
        {
            return Init(iApplicationID, "", sDGServerHostName, iPort, sSqlServer, sUser, sCompany);
        }

        /// <summary>
        /// Only records settings and local identity; the server is not contacted. _bInit is cleared
        /// first, so if the address, process or machine-name lookup throws, Init returns false with
        /// the message and Connect later refuses with code -3.
        /// </summary>
        public bool Init(int iApplicationID, string sClientRef, string sDGServerHostName, int iPort,
                string sSqlServer, string sUser, string sCompany)
        {
            try
            {
                _bInit = false;
                _sHost = sDGServerHostName;
                _iPort = iPort;
                _sSqlServer = sSqlServer;
                _sUser = sUser;
                _sClientRef = sClientRef;
                _sIPAddress = GetUniqueIP();   // this could be the IP address to a server if .. we are running in terminalserver env.
                _sProcessID = GetProcessID();
                _sMachineName = GetMachineName();
                _sCompany = sCompany;
                _bInit = true;
                return true;
            }
            catch (Exception x)
            {
                _sLastError = x.Message;
                return false;
            }
        }

        /// <summary>
        /// Calls the proxy directly rather than through ServerCall, so there is no lock and no
        /// retry after a credential error. Success means only that the call did not throw.
        /// </summary>
        public bool SendTraceMsg(string sMsg)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("tracemsg", sMsg);
                Msg.AddValue("ipaddress", this._sIPAddress);
                DGSvc.TraceMessage(Msg.ToStream());
                bResponse = true;
            }
            catch (Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        public bool CheckHeartBeat()
        {
            return CheckHeartBeat(_iPrimaryFeature);
        }

        /// <summary>
        /// If the heartbeat reports itself dead, it is restarted and checked again after one
        /// second. That second adds a delay for any caller, Disconnect included.
        /// </summary>
        public bool CheckHeartBeat(int iFeature)
        {
            if (_HeartBeat != null)
            {
                bool bStateIsGood = false;
                    bStateIsGood = !_HeartBeat.IsDead(0);
                    if (!bStateIsGood)
                    {
                        StartupHeartBeat(); // jump start the heartbeat if it is dying
                        Thread.Sleep(1000);    // one sec is enough to see if the heart beat is kicking
                        bStateIsGood = !_HeartBeat.IsDead(0);
                    }
                // The result is the feature's stored state combined with a live heartbeat. It is
                // false when no heartbeat exists (before a successful connect, or after the
                // primary was disconnected) or when the feature has no entry.
                if (_dctActiveConnections.ContainsKey(iFeature))
                    return _dctActiveConnections[iFeature].bState && bStateIsGood;
            }
            return false;
        }

        public string GetFeatureData()
        {
            if (_dctActiveConnections.ContainsKey(_iPrimaryFeature))
            {
                return _dctActiveConnections[_iPrimaryFeature].sFeatureData;
            }
            return "";
        }

        /// <summary>
        /// Uses a separate dgls web service proxy, independent of DGSvc and its credential token,
        /// with a 5-second timeout. Any exception, a timeout included, yields false.
        /// </summary>
        public bool BugMailForwarder(string sTo, string sCC, string sSubject, string sBody,
                                     string sAttachmentFilename, byte[] arAttachmentBuffer)
        {
            bool bSent = false;
            try
            {
                dgls.Service svcls2 = new DG.Utils.Net.DGClient.dgls.Service();
                svcls2.Timeout = 5000;  // only wait for 5 seconds and then forget it
                bSent = svcls2.BugMailForwarder(sTo, sCC, sSubject, sBody, sAttachmentFilename, arAttachmentBuffer);
                svcls2.Dispose();
            }
            catch { bSent = false; }
            return bSent;
        }

        /// <summary>
        /// This method is called during the login process to notify the dls server that a client successfully
        /// logged in so usage information can be tracked.  The main criteria for the call is that it should never
        /// throw Application exceptions of any type.
        /// </summary>
        public void DORRORELLoginNotify()
        {
            // Builds <notify><app name id version><action>login</action><data>CDATA client
            // info</data></app></notify> and posts it to the dgls service. Any exception along the
            // way is swallowed.
            try
            {
                StringBuilder bldr = new StringBuilder();
                XmlWriter Writer = XmlWriter.Create(bldr);
                Writer.WriteStartElement("notify");
                Writer.WriteStartElement("app");
                Writer.WriteStartAttribute("name");
                Writer.WriteValue(DG.Environment.Common.ExecutingAppName);
                Writer.WriteEndAttribute();
                Writer.WriteStartAttribute("id");
                Writer.WriteValue(DG.Environment.Common.ApplicationID);
                Writer.WriteEndAttribute();
                Writer.WriteStartAttribute("version");
                Writer.WriteValue(DG.Environment.Common.ExecutingAppVersionString(4));
                Writer.WriteEndAttribute();
                Writer.WriteStartElement("action");
                Writer.WriteValue("login");
                Writer.WriteEndElement();
                Writer.WriteStartElement("data");
                Dictionary<string, string> kvpAdditionalData = new Dictionary<string, string>();
                // The company value passed as IDNumber comes from Instance.Connection.GetCompany()
                // and is added to the client info XML that becomes the CDATA content.
                kvpAdditionalData.Add("IDNumber", Instance.Connection.GetCompany());
                Writer.WriteCData(DG.Environment.Common.GetClientInfoXML(true, kvpAdditionalData));
                Writer.WriteEndElement();
                Writer.WriteEndElement();
                Writer.WriteEndElement();
                Writer.Close();
                dgls.Service svcls2 = new DG.Utils.Net.DGClient.dgls.Service();
                svcls2.Notify(bldr.ToString());
                svcls2.Dispose();
            }
            catch { ; }
        }

        /// <summary>
        /// Decides whether a subscription feature may be used. It combines the server's response,
        /// if any, with a per-feature record of the last result and date, kept in an encrypted
        /// file, and always rewrites that record. Any exception returns true and prefixes the
        /// display message with the error.
        /// </summary>
        private bool PerformDefaultSubscriptionFailover(int iFeatureID, string sXMLResponse, out string sOptionalXMLResponseData, out string sDisplayMessage)
        {
            bool bValidated = false;
            sDisplayMessage = "";
            sOptionalXMLResponseData = "";
            try
            {
                bool cantConnectToSubServer = false;
                SubscriptionReturnValues returned = SubscriptionReturnValues.CantConnect;
                // An empty response, from a failed Hello or a retval of false, takes the same path
                // as a CantConnect result.
                if (!string.IsNullOrEmpty(sXMLResponse))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.XmlResolver = null;
                    xdoc.LoadXml(sXMLResponse);
                    // The response needs Value, Timestamp, Message and Data elements. A missing
                    // element or an unparsable value throws, which ends in the catch below and
                    // allows use.
                    returned = (SubscriptionReturnValues)System.Enum.Parse(typeof(SubscriptionReturnValues), xdoc.DocumentElement.GetElementsByTagName("Value")[0].InnerText);
                    DateTime timestamp = DateTime.Parse(xdoc.DocumentElement.GetElementsByTagName("Timestamp")[0].InnerText);
                    sDisplayMessage = xdoc.DocumentElement.GetElementsByTagName("Message")[0].InnerText;
                    sOptionalXMLResponseData = xdoc.DocumentElement.GetElementsByTagName("Data")[0].InnerText;
                    // Set only when a response was parsed. The branches below read true as meaning
                    // the server answered.
                    cantConnectToSubServer = true;
                }
                else
                {
                    returned = SubscriptionReturnValues.CantConnect;
                }

                // The record file sits in the executing application's folder and is decrypted and
                // encrypted by a RijndaelHelper built from a fixed string.
                string sXMLFilePath = DG.Environment.Common.ExecutingAppPath + "\\svcrc.dll";
                RijndaelHelper helper = new RijndaelHelper("svcrc");
                XmlDocument xmldocFile = new XmlDocument();
                xmldocFile.XmlResolver = null;
                XmlElement xmlFeature = null;
                DateTime lastTimeValidatedSuccessfully = DateTime.MinValue;
                SubscriptionReturnValues previousResult = SubscriptionReturnValues.CantConnect;
                if (File.Exists(sXMLFilePath))
                {
                    string encXML = File.ReadAllText(sXMLFilePath);
                    string decXml = helper.Decrypt(encXML);
                    xmldocFile.LoadXml(decXml);
                    // Layout: /root/ServerContact/Feature elements with ID, Date and Result
                    // attributes. If several entries share an ID, the last one read wins.
                    XmlNodeList featureNodes = xmldocFile.SelectNodes("/root/ServerContact/Feature");
                    foreach (XmlNode xn in featureNodes)
                    {
                        if (xn.Attributes.GetNamedItem("ID").InnerText == iFeatureID.ToString())
                        {
                            xmlFeature = (XmlElement)xn;
                            // Date holds the start of the current grace window or the last time
                            // the server returned Success, depending on which branch last wrote
                            // it.
                            lastTimeValidatedSuccessfully = DateTime.Parse(xmlFeature.Attributes.GetNamedItem("Date").InnerText);
                            previousResult = (SubscriptionReturnValues)System.Enum.Parse(typeof(SubscriptionReturnValues), xmlFeature.Attributes.GetNamedItem("Result").InnerText);
                        }
                    }
                }
                else
                {
                    //no file - create a basic one
                    StringBuilder bldr = new StringBuilder();
                    // A missing file starts as an empty root/ServerContact document. The feature
                    // entry is added further down, and the whole file is written at the end.
                    XmlTextWriter xtWriter = new XmlTextWriter(new StringWriter(bldr));
                    xtWriter.WriteStartElement("root");
                    xtWriter.WriteStartElement("ServerContact");
                    xtWriter.WriteEndElement();
                    xtWriter.WriteEndElement();
                    //save the raw xml so we can work with it later
                    xmldocFile.LoadXml(bldr.ToString());
                }
                
                //return the actual response
                if (cantConnectToSubServer && returned == SubscriptionReturnValues.Success)
                {
                    //clear any course of action
                    sDisplayMessage = "";
                    // The server returned Success, so use is allowed, the message is cleared and
                    // the date is reset to now.
                    bValidated = true;
                    lastTimeValidatedSuccessfully = DateTime.Now;
                }
                else if (cantConnectToSubServer && returned == SubscriptionReturnValues.Terminate)
                {
                    //if the subscription has expired then unless we have an entry for this product already, do not let it be used.
                    if (xmlFeature == null && previousResult == SubscriptionReturnValues.Success)
                    {
                        lastTimeValidatedSuccessfully = DateTime.Now;
                    }
                    // Terminate always denies use, and the record's Result becomes Terminate. On a
                    // new feature the Date written is DateTime.MinValue, so a later check without
                    // a server answer is far past 15 days and also denies.
                    bValidated = false;
                }
                else
                {
                    // Reached with no response at all, or with a parsed Reject, NotSupported or
                    // CantConnect value. A server-supplied message is kept, and otherwise a
                    // default text is used.
                    if (string.IsNullOrEmpty(sDisplayMessage))
                        sDisplayMessage = "Unable to validate use of subscription service due to technical communication issues.";
                    
                    //was product connected to the sub service website at some point
                    if (xmlFeature != null && previousResult != SubscriptionReturnValues.Success)
                    {
                        // Grace check. With a stored Date 10 days old and a Result of CantConnect,
                        // 10 < 15 allows use with a warning. At 15 days or more use is denied. The
                        // Date is not changed here, so repeated failures do not extend the window.
                        if (DateTime.Now.Subtract(lastTimeValidatedSuccessfully).TotalDays < 15)
                        {
                            //extra 15 days to let user fix the issue gracefully. If they are in contract it should not cause an issue ...
                            sDisplayMessage += "  Please contact FenraRa immediately to avoid losing access to this service.";
                            bValidated = true;
                        }
                        else
                        {
                            sDisplayMessage += "  Please contact FenraRa immediately to regain access to this service.";
                            bValidated = false;
                        }
                    }
                    else
                    {
                        // No record, or the last Result was Success. Use is allowed and the date
                        // set to now opens the window. A first failure on day 0 writes Result
                        // CantConnect, so later checks on days 0 to 14 pass and day 15 fails.
                        sDisplayMessage += "  Please contact FenraRa immediately to avoid losing access to this service.";
                        //for 15 days more - after the server is back online we should get a value...
                        lastTimeValidatedSuccessfully = DateTime.Now;
                        bValidated = true;
                    }
                }

                //write the update ..
                if (xmlFeature == null)
                {
                    xmlFeature = xmldocFile.CreateElement("Feature");
                    xmldocFile.DocumentElement.SelectSingleNode("ServerContact").AppendChild(xmlFeature);
                }
                // Result stores the parsed value, or CantConnect when there was no response. The
                // next call's grace test reads it back.
                xmlFeature.SetAttribute("ID", iFeatureID.ToString());
                if (cantConnectToSubServer)
                    xmlFeature.SetAttribute("Result", returned.ToString());
                else
                    xmlFeature.SetAttribute("Result", SubscriptionReturnValues.CantConnect.ToString()); //unknown result
                xmlFeature.SetAttribute("Date", lastTimeValidatedSuccessfully.ToString());

                // The whole document is encrypted and overwritten at once, so entries for other
                // features are rewritten unchanged.
                string sEncFile = helper.Encrypt(xmldocFile.InnerXml);
                File.WriteAllText(sXMLFilePath, sEncFile);
            }
            catch(Exception x)
            {
                // The exception text is put before any display message built so far, which is kept
                // in parentheses.
                sDisplayMessage = x.Message + " (" + sDisplayMessage + ")";
                return true;   //in case of failure let them use the software
            }
            return bValidated;
        }

        public bool ValidateSubscriptionEz(int iFeatureID, string sApplicationVersion, out string sDisplayMessage, out string sXMLResponse)
        {
            return ValidateSubscriptionEz(iFeatureID, sApplicationVersion, "", out sDisplayMessage, out sXMLResponse);
        }

        /// <summary>
        /// Sends the request through Hello directly, not through ServerCall. Any failure leaves
        /// sXMLResponse empty, and the failover step decides the return value in every case.
        /// </summary>
        public bool ValidateSubscriptionEz(int iFeatureID, string sApplicationVersion, string sXMLRequest,
            out string sDisplayMessage, out string sXMLResponse)
        {
            sXMLResponse = "";
            string sOptionalXMLResponseData = "";
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("feature", iFeatureID);
                Msg.AddValue("version", sApplicationVersion);
                Msg.AddValue("requestdata", sXMLRequest);
                DGXMLMessage Reply = new DGXMLMessage(DGSvc.Hello(Msg.ToStream()));
                if (Reply.GetValueBool("retval"))
                {
                    sXMLResponse = Reply.GetValue("responsedata");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            // Only the bool, sDisplayMessage and the raw sXMLResponse reach the caller.
            return PerformDefaultSubscriptionFailover(iFeatureID, sXMLResponse, out sOptionalXMLResponseData, out sDisplayMessage);
        }

        /// <summary>
        /// Returns -1 when no primary feature entry exists.
        /// </summary>
        public int GetLeaseID()
        {
            if (_dctActiveConnections.ContainsKey(_iPrimaryFeature))
            {
                return _dctActiveConnections[_iPrimaryFeature].iLeaseID;
            }
            return -1;
        }

        public int UserWarnBackupDays()
        {
            return _iUserWarnBackupDays;
        }

        public int UserWarnLicenseDays()
        {
            return _iUserWarnLicenseDays;
        }

        public int LeaseType
        {
            get { return LicenseTypeForFeature(_iPrimaryFeature); }
        }

        /// <summary>
        /// Uses the stored connect result when the feature has an entry; otherwise it asks the
        /// server through KeyFeatureDataGet. A failed query returns 0 and sets the last error.
        /// </summary>
        public int LicenseTypeForFeature(int iFeature)
        {
            if (_dctActiveConnections.ContainsKey(iFeature))
            {
                return _dctActiveConnections[iFeature].iLicenseType;
            }
            int iType, iUserLicenses;
            this.KeyFeatureDataGet(iFeature, out iType, out iUserLicenses);
            return iType;
        }

        /// <summary>
        /// Returns the encoded password strings from the last successful Connect or ControlLease.
        /// They are empty before that.
        /// </summary>
        public void GetInfo(ref string sOutput1, ref string sOutput2)
        {
            sOutput1 = _executivepwdenc;
            sOutput2 = _readonlypwdenc;
        }

        /// <summary>
        /// Written by Connect, ControlLease, LoadKey and LoadKeyFromString; the value from
        /// whichever ran last is returned.
        /// </summary>
        public DateTime ExpDate()
        {
            return _dtExpDate;
        }

        public int GetNumberOfUserLicense()
        {
            return _iGetNumberOfUserLicense;
        }

        public bool Expires()
        {
            return _bExpires;
        }

        public string LicenseVersion()
        {
            return _sLicenseVersion;
        }

        #endregion  // misc methods

        #region server communication
        private string _SvcCred = "";
        public string DGServiceURL
        {
            get { return "http://" + _sHost + ":" + _iPort + "/web"; }
        }
        public string DGServiceCred { get { return _SvcCred; } }
        private DGService.DGServiceSoapClient _DGSoapSvc;
        /// <summary>
        /// Creates the proxy on first access, then fetches a credential token. Every later access
        /// returns the same proxy.
        /// </summary>
        private DGService.DGServiceSoapClient DGSvc
        {
            get
            {
                if (_DGSoapSvc == null)
                {
                    // A process-wide ServicePointManager setting that stops HTTP requests from
                    // sending an Expect: 100-continue header.
                    ServicePointManager.Expect100Continue = false;//workaround for .Net 4
                    EndpointAddress address = new EndpointAddress(DGServiceURL + "/DGService.asmx");
                    BasicHttpBinding basicBind = new BasicHttpBinding();
                    // The binding ignores the system's default web proxy and connects to the host
                    // directly.
                    basicBind.UseDefaultWebProxy = false;
                    // The field is assigned before Init2 runs, because Init2 reads DGSvc again. If
                    // the field were still null, that read would re-enter this getter.
                    _DGSoapSvc = new DGService.DGServiceSoapClient(basicBind, address);
                    Init2();
                }
                return _DGSoapSvc;
            }
        }

        /// <summary>
        /// Forces proxy creation, and with it Init2, before reading _SvcCred, so even the first
        /// message carries a token rather than an empty string.
        /// </summary>
        private DGXMLMessage MessageCreate()
        {
            if (_DGSoapSvc == null)
            {
                DGSvc.ToString();   // instantiate the service
            }
            return new DGXMLMessage("cred", _SvcCred);
        }

        /// <summary>
        /// Runs the call under _threadLock. If the error text contains
        /// {InvalidCredentialException}, Init2 fetches a new token, msg gets it again, and the
        /// delegate runs once more outside the lock with no further retry. Other errors are
        /// rethrown as they are, or, when bParseThrowType is set, raised through
        /// ParseThrowByTypeName from the cleaned SOAP text.
        /// </summary>
        private void ServerCall(DGXMLMessage msg, ThreadStart workProcedure, bool bParseThrowType = false)
        {
            try
            {
                lock (_threadLock)
                {
                    workProcedure();
                }
            }
            catch (Exception x)
            {
                if (x.Message.Contains("{InvalidCredentialException}"))
                {
                    Init2(); // get new token and try again...
                    msg.AddValue("cred", _SvcCred);
                    workProcedure();
                }
                else
                {
                    if (bParseThrowType)
                    {
                        Exceptions.Utils.ParseThrowByTypeName(Exceptions.Utils.CleanupSoapProtocolMessage(x));
                    }
                    else throw;
                }
            }
        }
        #endregion

        #region server app control

        /// <summary>
        /// Passing true for bParseThrowType makes server faults reach the caller as exceptions
        /// instead of being recorded as a last error.
        /// </summary>
        public string CheckSystemReleaseID(string sRequestor, string s3DAppVersion, string sCompanyID)
        {
            string sCurrentSystemRelease = "";
            DGXMLMessage msg = MessageCreate();
            msg.AddValue("requestor", sRequestor);
            msg.AddValue("version", s3DAppVersion);
            msg.AddValue("companyid", sCompanyID);
            ServerCall(msg, delegate
            {
                sCurrentSystemRelease = DGSvc.CheckSystemReleaseID(msg.ToStream());
                return;
            }, true);
            return sCurrentSystemRelease;
        }

        public void SetSystemReleaseID(string sRequestor, string sReleaseIdentifier)
        {
            DGXMLMessage msg = MessageCreate();
            msg.AddValue("requestor", sRequestor);
            msg.AddValue("releaseid", sReleaseIdentifier);
            ServerCall(msg, delegate
            {
                DGSvc.SetSystemReleaseID(msg.ToStream());
                return;
            }, true);
        }

        /// <summary>
        /// The message carries only the credential. The requestor and release id travel as direct
        /// arguments, so msg matters only for the token refresh in ServerCall.
        /// </summary>
        public void GetUpdateLocation(string sRequestor, string sReleaseIdentifier, out string installer, out string installargs)
        {
            DGXMLMessage msg = MessageCreate();
            DGXMLMessage reply = null;
            ServerCall(msg, delegate
            {
                reply = new DGXMLMessage(DGSvc.GetUpdateLocation(sRequestor, sReleaseIdentifier));
                return;
            }, true);
            // reply is set whenever ServerCall returns normally, because failures in this call are
            // rethrown.
            installargs = reply.GetValue("args");
            installer = reply.GetValue("location");
        }
        #endregion // server app control


        #region methods that do NOT require prior connection

        //used primarily by the DGSetup utility
        public bool InitPwds(string sExecPwd, string sReadOnlyPwd)
        {
            // Needs no prior Connect, only the token that MessageCreate obtains. Both passwords go
            // in one ChangeSQLPWDS request, and any error returns false with its message.
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage msg = MessageCreate();
                msg.AddValue(EXECPWDKY, sExecPwd);
                msg.AddValue(RDPWDKY, sReadOnlyPwd);
                DGXMLMessage reply = null;
                ServerCall(msg, delegate
                {
                    reply = new DGXMLMessage(DGSvc.ChangeSQLPWDS(msg.ToStream()));
                    return;
                });
                bResponse = reply.GetValueBool("retval");
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
                bResponse = false;
            }
            return bResponse;
        }

        //used to update individual user SQL passwords
        public bool SetUserPwd(string sUser, string sPwd)
        {
            bool bResponse = false;
            try
            {
                // Only the two default SQL accounts are accepted, matched after lowercasing the
                // input. Any other name throws, and the catch below turns that into false with the
                // message. Only the matching key is sent, so the other password is left out of the
                // request.
                sUser = sUser.ToLower();
                if (sUser == DG.Environment.Common.DEFAULTSQLEXECUSERNAME)
                    sUser = EXECPWDKY;
                else if (sUser == DG.Environment.Common.DEFAULTSQLREADUSERNAME)
                    sUser = RDPWDKY;
                else
                    throw new Exception("Can't change password for this user.");

                ClearLastErrorInfo();
                DGXMLMessage msg = MessageCreate();
                msg.AddValue(sUser, sPwd);
                DGXMLMessage reply = null;
                ServerCall(msg, delegate
                {
                    reply = new DGXMLMessage(DGSvc.ChangeSQLPWDS(msg.ToStream()));
                    return;
                });
                bResponse = reply.GetValueBool("retval");
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
                bResponse = false;
            }
            return bResponse;
        }

        //used primarily by the DGSetup utility
        public bool ChangeServerPort(int iPort)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage msg = MessageCreate();
                // The port is sent as text, and retval reports whether the server accepted it.
                msg.AddValue("port", iPort.ToString());
                DGXMLMessage reply = null;
                ServerCall(msg, delegate
                {
                    reply = new DGXMLMessage(DGSvc.SetPort(msg.ToStream()));
                    return;
                });
                bResponse = reply.GetValueBool("retval");
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
                bResponse = false;
            }
            return bResponse;
        }

        /// <summary>
        /// Fetches the credential token with a message that holds only the SQL server name and no
        /// token. When retval is false, _SvcCred keeps its previous value. It runs from the DGSvc
        /// getter on first use and from ServerCall after a credential error.
        /// </summary>
        public void Init2()
        {
            DGXMLMessage msg = new DGXMLMessage("sqlserver", _sSqlServer);
            DGXMLMessage reply = null;
            ServerCall(msg, delegate
            {
                reply = new DGXMLMessage(DGSvc.Init2(msg.ToStream()));
                return;
            });
            if (reply.GetValueBool("retval"))
            {
                _SvcCred = reply.GetValue("cred");
            }
        }

        public bool Hello()
        {
            bool bInitialized = false;
            return Hello(ref bInitialized);
        }

        /// <summary>
        /// Contacts the server without a prior Connect. The result is the server's retval, and it
        /// is false on any error.
        /// </summary>
        public bool Hello(ref bool bInitialized)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("sqlserver", _sSqlServer);
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.Hello(Msg.ToStream()));
                    return;
                });
                bResponse = Reply.GetValueBool("retval");
                if (bResponse)
                {
                    // bInitialized is left unchanged when the server answers false or the call
                    // fails.
                    bInitialized = Reply.GetValueBool("init");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
                bResponse = false;
            }
            return bResponse;
        }
        #endregion // methods that do not require prior connection
        #region methods that require prior connection

        public string SessionVal(string Key)
        {
            return SessionVal(Key, null);
        }

        /// <summary>
        /// With Value null or empty, the message carries only Key. The reply's Value is returned
        /// when retval is true; otherwise "" is returned, errors included.
        /// </summary>
        public string SessionVal(string Key, string Value)
        {
            string sValueReturn = "";
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("Key", Key);
                if (!string.IsNullOrEmpty(Value))
                {
                    Msg.AddValue("Value", Value);
                }
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.SessionVal(Msg.ToStream()));
                    return;
                });

                if (Reply.GetValueBool("retval"))
                {
                    sValueReturn = Reply.GetValue("Value");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return sValueReturn;
        }

        public bool SessionVals(string[] vals)
        {
            // An odd length is rejected before the try, so that ArgumentException reaches the
            // caller. A null key found in the loop is caught below and reported as false with the
            // message.
            if (vals.Length % 2 != 0)
                throw new ArgumentException("Invalid argument: vals ");

            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                string keyList = "";
                for (int i = 0; i < vals.Length; i += 2)
                {
                    string key = vals[i];
                    // Values may be null; only keys are checked and trimmed.
                    object val = vals[i + 1];
                    if (key != null)
                    {
                        key = key.Trim();
                        Msg.AddValue(key, val);
                        keyList = keyList + key + ",";
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument: vals ");
                    }
                }
                // For example, {"a","1"," b ","2"} sends a=1 and b=2 with Keys "a,b", once the
                // trailing comma is trimmed.
                Msg.AddValue("Keys", keyList.Trim(new char[] { ',' }));
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.SessionVal(Msg.ToStream()));
                    return;
                });
                bResponse = Reply.GetValueBool("retval");
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        /// <summary>
        /// Returns "" when the server answers false or the call fails.
        /// </summary>
        public string GetServerIdent()
        {
            string s = "";
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.ServerIdent(Msg.ToStream()));
                    return;
                });

                if (Reply.GetValueBool("retval"))
                {
                    s = Reply.GetValue("serverident");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return s;
        }

        public string GetCompany()
        {
            string s = "";
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.Company(Msg.ToStream()));
                    return;
                });

                if (Reply.GetValueBool("retval"))
                {
                    s = Reply.GetValue("company");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return s;
        }

        /// <summary>
        /// Returns DateTime.MinValue when the server answers false or the call fails.
        /// </summary>
        public DateTime GetSqlServerTime()
        {
            DateTime dt = DateTime.MinValue;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.SQLServerTime(Msg.ToStream()));
                    return;
                });

                if (Reply.GetValueBool("retval"))
                {
                    dt = Reply.GetValueDateTime("sqlservertime");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return dt;
        }

        /// <summary>
        /// Registers the primary feature. It checks Init and the host and port, drops any existing
        /// primary and this feature, sends the identity and version, then records the reply.
        /// Success makes this feature primary, saves session and licence data and starts the
        /// heartbeat.
        /// </summary>
        public bool Connect(int iFeature, int iMajor, int iMinor)
        {
            try
            {
                ClearLastErrorInfo();

                if (!_bInit)
                {
                    _sLastError = "Need to call Init before connect.";
                    _iLastErrorCode = -3;
                    return false;
                }
                if (_sHost.Length == 0 || _iPort == 0)
                {
                    _sLastError = "Server host name and port are not set.";
                    _iLastErrorCode = -4;
                    return false;
                }
                // Disconnecting the old primary also drops its sub-features and stops the
                // heartbeat, so the new connection starts without leftover entries.
                if (_iPrimaryFeature != -1)
                {
                    this.Disconnect(_iPrimaryFeature);  //just in case there was a failed login prior to this new one, dump it - we are outta here!
                }
                this.Disconnect(iFeature);   // just in case you were already connected to this product - update dict (or make it)

                DGXMLMessage Msg = MessageCreate();
                ConnectionInfo connInfo = new ConnectionInfo();
                connInfo.iFeature = iFeature;

                Msg.AddValue("feature", iFeature);
                Msg.AddValue("user", _sUser);
                Msg.AddValue("processid", _sProcessID);
                Msg.AddValue("machinename", _sMachineName);
                Msg.AddValue("major", iMajor);
                Msg.AddValue("minor", iMinor);
                Msg.AddValue("ipaddress", this._sIPAddress);
                Msg.AddValue("clientref", _sClientRef);
                Msg.AddValue("company", _sCompany);
                connInfo.bState = false;
                DGXMLMessage Reply = null;
                // The reply's error is copied into the new record inside the locked delegate,
                // before other calls can change the client's last error.
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.ConnectUser(Msg.ToStream()));
                    ExtractLastErrorInfo(Reply);
                    connInfo.iLastErrorCode = _iLastErrorCode;
                    connInfo.sLastError = _sLastError;
                    return;
                });

                connInfo.bState = Reply.GetValueBool("retval");
                connInfo.sSessionList = "";
                connInfo.sFeatureData = Reply.GetValue("featuredata");
                // Saved even on failure; ConnectSubFeature reuses these numbers.
                _iMajor = iMajor;
                _iMinor = iMinor;

                if (connInfo.bState)
                {
                    _iPrimaryFeature = iFeature;
                    connInfo.sSessionHash = Reply.GetValue("sessionhash");
                    connInfo.iLeaseID = Reply.GetValueInt("LeaseID");
                    connInfo.iLicenseType = Reply.GetValueInt("licensetype");
                    _dtExpDate = Reply.GetValueDateTime("expdate");
                    _executivepwdenc = Reply.GetValue(EXECPWDKY);
                    _readonlypwdenc = Reply.GetValue(RDPWDKY);
                    _iUserWarnBackupDays = Reply.GetValueInt("UserWarnBackupDays");
                    _iUserWarnLicenseDays = Reply.GetValueInt("UserWarnLicenseDays");
                    StartupHeartBeat();
                }
                else if (_iLastErrorCode == -2)  //locked..
                {
                    // Error code -2 comes with a session list from the server. The list is stored
                    // on the record and thrown inside MaxClientConnectionsException, so this
                    // record is never added to the dictionary.
                    connInfo.sSessionList = Reply.GetValue("sessionlist");
                    throw new MaxClientConnectionsException(_sLastError, connInfo.sSessionList);
                }

                // Replaces any record for the feature. Failed attempts are stored too, with bState
                // false.
                if (_dctActiveConnections.ContainsKey(iFeature))
                {
                    _dctActiveConnections.Remove(iFeature);
                }
                _dctActiveConnections.Add(iFeature, connInfo);
                return connInfo.bState;
            }
            catch (GeneralException x)
            {
                // Exceptions of type GeneralException reach the caller through ReissuedException.
                // Any other exception becomes the last error with code 0 and a false result.
                throw Exceptions.Utils.ReissuedException(x);
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
                return false;
            }
        }

        /// <summary>
        /// Adds a feature under an existing primary. It returns true at once if the feature is
        /// already connected, and otherwise sends the same request as Connect with the saved
        /// version numbers.
        /// </summary>
        public bool ConnectSubFeature(int iFeature)
        {
            try
            {
                if (_dctActiveConnections.ContainsKey(iFeature))
                {
                    if (_dctActiveConnections[iFeature].bState)
                        return true;
                }
                ClearLastErrorInfo();

                if (!_bInit)
                {
                    _sLastError = "Need to call Init before using this method.";
                    _iLastErrorCode = -3;
                    return false;
                }
                if (_sHost.Length == 0 || _iPort == 0)
                {
                    _sLastError = "Server host name and port are not set.";
                    _iLastErrorCode = -4;
                    return false;
                }
                if (_iPrimaryFeature == -1)
                {
                    _sLastError = "Must be connected to a primary feature first.";
                    _iLastErrorCode = -5;
                    return false;
                }

                DGXMLMessage Msg = MessageCreate();
                ConnectionInfo connInfo = new ConnectionInfo();
                connInfo.iFeature = iFeature;
                Msg.AddValue("feature", iFeature);
                Msg.AddValue("user", _sUser);
                Msg.AddValue("processid", _sProcessID);
                Msg.AddValue("machinename", _sMachineName);
                // Reuses the version numbers saved by the last Connect, or 0 if Connect never ran.
                Msg.AddValue("major", _iMajor);
                Msg.AddValue("minor", _iMinor);
                Msg.AddValue("ipaddress", _sIPAddress);
                Msg.AddValue("clientref", _sClientRef);
                Msg.AddValue("company", _sCompany);
                connInfo.bState = false;
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.ConnectUser(Msg.ToStream()));
                    ExtractLastErrorInfo(Reply);
                    return;
                });

                connInfo.bState = Reply.GetValueBool("retval");
                connInfo.sSessionList = "";
                connInfo.sFeatureData = Reply.GetValue("featuredata");

                // The primary feature and the heartbeat are left unchanged, so this feature is
                // pinged by the heartbeat that Connect started.
                if (connInfo.bState)
                {
                    connInfo.sSessionHash = Reply.GetValue("sessionhash");
                    connInfo.iLeaseID = Reply.GetValueInt("LeaseID");
                    connInfo.iLicenseType = Reply.GetValueInt("licensetype");
                }
                else if (_iLastErrorCode == -2)  //locked..
                {
                    connInfo.sSessionList = Reply.GetValue("sessionlist");
                    throw new MaxClientConnectionsException(_sLastError, connInfo.sSessionList);
                }

                if (_dctActiveConnections.ContainsKey(iFeature))
                {
                    _dctActiveConnections.Remove(iFeature);
                }
                _dctActiveConnections.Add(iFeature, connInfo);
                return connInfo.bState;
            }
            catch (GeneralException x)
            {
                throw Exceptions.Utils.ReissuedException(x);
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
                return false;
            }
        }

        /// <summary>
        /// Takes over a lease by id. The record is created, or reset to bState false, before the
        /// request, so a failed call leaves a disconnected entry in the dictionary.
        /// </summary>
        public bool ControlLease(int iFeature, int iLeaseID)
        {
            try
            {
                ClearLastErrorInfo();
                ConnectionInfo connInfo;
                if (_dctActiveConnections.ContainsKey(iFeature))
                {
                    connInfo = _dctActiveConnections[iFeature];
                }
                else
                {
                    connInfo = new ConnectionInfo();
                    _dctActiveConnections.Add(iFeature, connInfo);
                }
                connInfo.iFeature = iFeature;
                connInfo.bState = false;
                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("feature", connInfo.iFeature);
                Msg.AddValue("leaseid", iLeaseID);
                Msg.AddValue("user", _sUser);
                Msg.AddValue("processid", _sProcessID);
                Msg.AddValue("machinename", _sMachineName);
                Msg.AddValue("company", _sCompany );
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.ControlLease(Msg.ToStream()));
                    return;
                });

                connInfo.bState = Reply.GetValueBool("retval");
                if (connInfo.bState)
                {
                    // The primary is set only when none exists, so leasing a further feature does
                    // not replace it.
                    if (_iPrimaryFeature == -1)
                    {
                        _iPrimaryFeature = iFeature;
                    }
                    connInfo.sSessionHash = Reply.GetValue("sessionhash");
                    connInfo.iLeaseID = Reply.GetValueInt("LeaseID");
                    connInfo.iLicenseType = Reply.GetValueInt("licensetype");
                    _dtExpDate = Reply.GetValueDateTime("expdate");
                    _executivepwdenc = Reply.GetValue(EXECPWDKY); 
                    _readonlypwdenc = Reply.GetValue(RDPWDKY);
                    StartupHeartBeat();
                }
                return connInfo.bState;
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return false;
        }

        /// <summary>
        /// Sends the level, target, password and feature to the server. The result is the server's
        /// retval, and false on any error.
        /// </summary>
        public bool TerminateLease(int iLevel, string sVictim, string sPassword, int iFeatureID)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("level", iLevel);
                Msg.AddValue("victim", sVictim);
                Msg.AddValue("password", sPassword);
                Msg.AddValue("feature", iFeatureID);
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.TerminateLease(Msg.ToStream()));
                    return;
                });
                bResponse = Reply.GetValueBool("retval");
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        public bool Disconnect()
        {
            return Disconnect(_iPrimaryFeature);
        }

        /// <summary>
        /// Disconnect from a feature. If this method is currently called on the primary feature, it will disconnect any other active 
        /// subfeatures as well.
        /// </summary>
        /// <param name="iFeature">ID of the feature to disconnect from.</param>
        public bool Disconnect(int iFeature)
        {
            bool bResult = true;
            try
            {
                bool bMainFeature = false;
                if (!_dctActiveConnections.ContainsKey(iFeature))
                {
                    return bResult;
                }
                if (iFeature == _iPrimaryFeature)
                {
                    // Keys are copied to an array first, because each recursive Disconnect removes
                    // its entry, and changing a Dictionary while enumerating its live key
                    // collection throws.
                    Dictionary<int, ConnectionInfo>.KeyCollection keys = _dctActiveConnections.Keys;
                    int[] keyList = new int[keys.Count];
                    keys.CopyTo(keyList, 0);
                    foreach (int k in keyList)
                    {
                        if (k != _iPrimaryFeature)
                        {
                            this.Disconnect(k);   //recursive call to ourselves
                        }
                    }
                    bMainFeature = true;
                }
                
                ClearLastErrorInfo();

                ConnectionInfo ci = _dctActiveConnections[iFeature];
                // The server is told only when CheckHeartBeat reports this feature live. A lost
                // feature is just removed locally and returns true.
                if (CheckHeartBeat(iFeature))
                {
                    // Stays false if the notification throws; the local cleanup below still runs.
                    bResult = false;
                    try
                    {
                        DGXMLMessage Reply = null;
                        DGXMLMessage Msg = MessageCreate();
                        Msg.AddValue("feature", iFeature);
                        Msg.AddValue("user", _sUser);
                        Msg.AddValue("processid", _sProcessID);
                        Msg.AddValue("machinename", this._sMachineName);

                        ServerCall(Msg, delegate
                        {
                            Reply = new DGXMLMessage(DGSvc.DisconnectUser(Msg.ToStream()));
                            return;
                        });

                        bResult = Reply.GetValueBool("retval");
                    }
                    catch (System.Exception x)
                    {
                        //trying to clean up gracefully. Possibly the server rudely shut off and the purge routine has cleaned up for us...
                        Trace.WriteLine(x.ToString());
                    }
                }
                // Tearing down the primary stops the heartbeat and resets the primary marker, and
                // the sub-features are already gone by then.
                if (bMainFeature)
                {
                    if (_HeartBeat != null)
                    {
                        this._HeartBeat.Stop();
                        this._HeartBeat = null;
                    }
                    this._iPrimaryFeature = -1;
                }

                if (_dctActiveConnections.ContainsKey(iFeature))
                {
                    _dctActiveConnections.Remove(iFeature);
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResult;
        }

        /// <summary>
        /// Returns 0 when the server answers false or the call fails.
        /// </summary>
        public int GetNumberOfCurrentUsers(int iFeature)
        {
            int iNumberOfCurrentUsers = 0;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("feature", iFeature);
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.NumberOfCurrentUsers(Msg.ToStream()));
                    return;
                });
                ClearLastErrorInfo();
                if (Reply.GetValueBool("retval"))
                {
                    iNumberOfCurrentUsers = Reply.GetValueInt("numberofcurrentusers");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return iNumberOfCurrentUsers;
        }


        /// <summary>
        /// Returns the reply's licensekey value, or "" on refusal or error.
        /// </summary>
        public string GetLicenseKey()
        {
            string sEncryptedLicenseKey = "";
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage Msg = MessageCreate();
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.KeyString(Msg.ToStream()));
                    return;
                });
                if (Reply.GetValueBool("retval"))
                {
                    sEncryptedLicenseKey = Reply.GetValue("licensekey");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return sEncryptedLicenseKey;
        }

        public string GetCompanyList()
        {
            string sCommaSeparatedCompanies = "";
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage Msg = MessageCreate();
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.CompanyList(Msg.ToStream()));
                    return;
                });
                if (Reply.GetValueBool("retval"))
                {
                    sCommaSeparatedCompanies = Reply.GetValue("list");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return sCommaSeparatedCompanies;
        }

        /// <summary>
        /// Returns the reply's list value as sent, or "" on refusal or error.
        /// </summary>
        public string GetBranchList(string sCompany, string sUser)
        {
            string sCommaSeparatedBranches = "";
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("user", sUser);
                Msg.AddValue("company", sCompany);
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.BranchList(Msg.ToStream()));
                    return;
                });
                if (Reply.GetValueBool("retval"))
                {
                    sCommaSeparatedBranches = Reply.GetValue("list");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return sCommaSeparatedBranches;
        }

        /// <summary>
        /// Both outputs are 0 unless the server answers retval true; LicenseTypeForFeature falls
        /// back on this call.
        /// </summary>
        public bool KeyFeatureDataGet(int iFeature, out int iLicenseType, out int iUserLicenses)
        {
            bool bRes = false;
            iLicenseType = (int)0;
            iUserLicenses = (int)0;
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("feature", iFeature);
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.KeyFeatureDataGet(Msg.ToStream()));
                    return;
                });
                bRes = Reply.GetValueBool("retval");
                if (bRes == true)
                {
                    iLicenseType = Reply.GetValueInt("licensetype");
                    iUserLicenses = Reply.GetValueInt("getnumberofuserlicense");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bRes;
        }

        public string GetProductLicenses()
        {
            string sProductLicenses = "";
            try
            {
                ClearLastErrorInfo();
                DGXMLMessage Msg = MessageCreate();
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.GetProductLicenses(Msg.ToStream()));
                    return;
                });
                if (Reply.GetValueBool("retval"))
                {
                    sProductLicenses = Reply.GetValue("list");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return sProductLicenses;
        }

        /// <summary>
        /// Sends a licence key string for checking. On success the expiry, user licence count,
        /// expiry flag and licence version are cached for ExpDate, GetNumberOfUserLicense, Expires
        /// and LicenseVersion.
        /// </summary>
        public bool LoadKeyFromString(string sLicenseKey, bool bValidateClientVersion, int iClientMajor, int iClientMinor, int iFeature)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("licensekey", sLicenseKey);
                Msg.AddValue("validateclientversion", bValidateClientVersion);
                Msg.AddValue("clientmajor", iClientMajor);
                Msg.AddValue("clientminor", iClientMinor);
                Msg.AddValue("feature", iFeature);

                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.KeyDataFromStringGet(Msg.ToStream()));
                    return;
                });
                bResponse = Reply.GetValueBool("retval");
                if (bResponse)
                {
                    this._dtExpDate = Reply.GetValueDateTime("expdate");
                    this._iGetNumberOfUserLicense = Reply.GetValueInt("getnumberofuserlicense");
                    this._bExpires = Reply.GetValueBool("expires");
                    this._sLicenseVersion = Reply.GetValue("licenseversion");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        /// <summary>
        /// Same as LoadKeyFromString but without a key in the request, and it fills the same cached
        /// values on success.
        /// </summary>
        public bool LoadKey(bool bValidateClientVersion, int iClientMajor, int iClientMinor, int iFeature)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("validateclientversion", bValidateClientVersion);
                Msg.AddValue("clientmajor", iClientMajor);
                Msg.AddValue("clientminor", iClientMinor);
                Msg.AddValue("feature", iFeature);

                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                    Reply = new DGXMLMessage(DGSvc.KeyDataGet(Msg.ToStream()));
                    return;
                });
                bResponse = Reply.GetValueBool("retval");
                if (bResponse)
                {
                    this._dtExpDate = Reply.GetValueDateTime("expdate");
                    this._iGetNumberOfUserLicense = Reply.GetValueInt("getnumberofuserlicense");
                    this._bExpires = Reply.GetValueBool("expires");
                    this._sLicenseVersion = Reply.GetValue("licenseversion");
                }
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        /// <summary>
        /// Result is the server's retval for the installation, or false on any error.
        /// </summary>
        public bool InstallKey(string sKey)
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                Msg.AddValue("key", sKey);
                DGXMLMessage Reply = null;
                ServerCall(Msg, delegate
                {
                     Reply = new DGXMLMessage(DGSvc.KeyInstall(Msg.ToStream()));
                    return;
                });
                bResponse = Reply.GetValueBool("retval");
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        /// <summary>
        /// True means the call returned without an exception; no reply value is read.
        /// </summary>
        public bool TestEmail()
        {
            bool bResponse = false;
            try
            {
                ClearLastErrorInfo();

                DGXMLMessage Msg = MessageCreate();
                ServerCall(Msg, delegate
                {
                    DGSvc.TestEmail(Msg.ToStream());
                    return;
                });
                bResponse = true;
            }
            catch (System.Exception x)
            {
                _iLastErrorCode = 0;
                _sLastError = x.Message;
            }
            return bResponse;
        }

        #endregion // methods that require prior connection

        /// <summary>
        /// Runs Dispose(true) and removes the object from the finalizer queue.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer runs Dispose(false), which is the path that calls Disconnect for the
        /// primary feature.
        /// </summary>
        ~DGClient()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                this.Disconnect();
            }
        }
    }
}
