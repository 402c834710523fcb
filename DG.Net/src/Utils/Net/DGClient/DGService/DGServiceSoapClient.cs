// The client half of the DGServer licence-server web reference (DGService.asmx, SOAP over basicHttp):
// the contract DGServiceSoap stands in DGServiceSoap.cs. Each operation takes and returns one
// DGXMLMessage text. Written from the calls in DGClient.cs; the operations it never calls carry no members.
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DG.Utils.Net.DGClient.DGService
{
    /// <summary>
    /// Typed client for the SOAP service. Each public method copies its arguments into that
    /// operation's request contract, sends it through the DGServiceSoap channel that ClientBase
    /// provides, and hands back the single string field of the response contract. The channel is
    /// opened on the first call, so constructing the client sends nothing. Calls are synchronous
    /// and block until the reply arrives or the binding's send timeout runs out. A SOAP fault or
    /// transport failure comes back as an exception from the method that made the call. Dispose the
    /// client when finished, as with any ClientBase.
    /// </summary>
    public class DGServiceSoapClient : ClientBase<DGServiceSoap>
    {
        /// <summary>
        /// XML namespace used for every wrapper element and every body member below. The service
        /// matches elements by local name and namespace together, so this text must equal the
        /// service's namespace character for character; if it drifts, the elements sent no longer
        /// match what the service expects.
        /// </summary>
        internal const string Ns = "http://dgserver.fenrara.com/";

        /// <summary>
        /// Binding and address come only from the caller, so no endpoint is read from the
        /// configuration file. The binding has to match the service's SOAP version and transport
        /// for any call to get through.
        /// </summary>
        public DGServiceSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Pattern of every string-returning method here: wrap the text in the request contract,
        /// call the channel, then read the Result field of the reply. The text goes out exactly as
        /// given and the reply comes back unparsed, so composing and reading the message content is
        /// left to the caller.
        /// </summary>
        public string Init2(string sMsg) { return Channel.Init2(new Init2Request { sMsg = sMsg }).Init2Result; }
        /// <summary>
        /// Like Init2, this passes sMsg through unchanged; a null sMsg is not rejected here.
        /// </summary>
        public string Hello(string sMsg) { return Channel.Hello(new HelloRequest { sMsg = sMsg }).HelloResult; }
        public string SessionVal(string sMsg) { return Channel.SessionVal(new SessionValRequest { sMsg = sMsg }).SessionValResult; }
        public string ServerIdent(string sMsg) { return Channel.ServerIdent(new ServerIdentRequest { sMsg = sMsg }).ServerIdentResult; }
        public string Company(string sMsg) { return Channel.Company(new CompanyRequest { sMsg = sMsg }).CompanyResult; }
        public string KeyString(string sMsg) { return Channel.KeyString(new KeyStringRequest { sMsg = sMsg }).KeyStringResult; }
        /// <summary>
        /// KeyDataGet and KeyDataFromStringGet differ only in the operation they call; both send
        /// one text and return one text.
        /// </summary>
        public string KeyDataGet(string sMsg) { return Channel.KeyDataGet(new KeyDataGetRequest { sMsg = sMsg }).KeyDataGetResult; }
        public string KeyDataFromStringGet(string sMsg) { return Channel.KeyDataFromStringGet(new KeyDataFromStringGetRequest { sMsg = sMsg }).KeyDataFromStringGetResult; }
        public string KeyFeatureDataGet(string sMsg) { return Channel.KeyFeatureDataGet(new KeyFeatureDataGetRequest { sMsg = sMsg }).KeyFeatureDataGetResult; }
        public string GetProductLicenses(string sMsg) { return Channel.GetProductLicenses(new GetProductLicensesRequest { sMsg = sMsg }).GetProductLicensesResult; }
        public string KeyInstall(string sMsg) { return Channel.KeyInstall(new KeyInstallRequest { sMsg = sMsg }).KeyInstallResult; }
        /// <summary>
        /// Each call builds a fresh request object, so these methods keep no state between calls
        /// beyond the channel itself.
        /// </summary>
        public string NumberOfCurrentUsers(string sMsg) { return Channel.NumberOfCurrentUsers(new NumberOfCurrentUsersRequest { sMsg = sMsg }).NumberOfCurrentUsersResult; }
        /// <summary>
        /// ConnectUser through DisconnectUser all return the reply text as-is; any status it holds
        /// has to be parsed by the caller.
        /// </summary>
        public string ConnectUser(string sMsg) { return Channel.ConnectUser(new ConnectUserRequest { sMsg = sMsg }).ConnectUserResult; }
        public string ControlLease(string sMsg) { return Channel.ControlLease(new ControlLeaseRequest { sMsg = sMsg }).ControlLeaseResult; }
        public string HeartBeat(string sMsg) { return Channel.HeartBeat(new HeartBeatRequest { sMsg = sMsg }).HeartBeatResult; }
        public string TerminateLease(string sMsg) { return Channel.TerminateLease(new TerminateLeaseRequest { sMsg = sMsg }).TerminateLeaseResult; }
        public string DisconnectUser(string sMsg) { return Channel.DisconnectUser(new DisconnectUserRequest { sMsg = sMsg }).DisconnectUserResult; }
        /// <summary>
        /// CompanyList and BranchList return their lists as a single text, not as typed
        /// collections.
        /// </summary>
        public string CompanyList(string sMsg) { return Channel.CompanyList(new CompanyListRequest { sMsg = sMsg }).CompanyListResult; }
        public string BranchList(string sMsg) { return Channel.BranchList(new BranchListRequest { sMsg = sMsg }).BranchListResult; }
        /// <summary>
        /// SQLServerTime returns its answer as text too; no date parsing happens here.
        /// </summary>
        public string SQLServerTime(string sMsg) { return Channel.SQLServerTime(new SQLServerTimeRequest { sMsg = sMsg }).SQLServerTimeResult; }
        public string ChangeSQLPWDS(string sMsg) { return Channel.ChangeSQLPWDS(new ChangeSQLPWDSRequest { sMsg = sMsg }).ChangeSQLPWDSResult; }
        public string SetPort(string sMsg) { return Channel.SetPort(new SetPortRequest { sMsg = sMsg }).SetPortResult; }
        /// <summary>
        /// The response contract for this operation has no body members, so there is no value to
        /// hand back and the method returns void.
        /// </summary>
        public void TraceMessage(string sMsg) { Channel.TraceMessage(new TraceMessageRequest { sMsg = sMsg }); }
        /// <summary>
        /// Same void shape as TraceMessage: the reply contract is empty.
        /// </summary>
        public void TestEmail(string sMsg) { Channel.TestEmail(new TestEmailRequest { sMsg = sMsg }); }
        /// <summary>
        /// Returns a string, unlike SetSystemReleaseID just below, which sends the same way but
        /// returns nothing.
        /// </summary>
        public string CheckSystemReleaseID(string sMsg) { return Channel.CheckSystemReleaseID(new CheckSystemReleaseIDRequest { sMsg = sMsg }).CheckSystemReleaseIDResult; }
        public void SetSystemReleaseID(string sMsg) { Channel.SetSystemReleaseID(new SetSystemReleaseIDRequest { sMsg = sMsg }); }
        /// <summary>
        /// The only method with two arguments. They fill separate body members in a fixed order, so
        /// passing them the wrong way round sends each value under the other's element name.
        /// </summary>
        public string GetUpdateLocation(string sRequestor, string sReleaseIdentifier) { return Channel.GetUpdateLocation(new GetUpdateLocationRequest { sRequestor = sRequestor, sReleaseIdentifier = sReleaseIdentifier }).GetUpdateLocationResult; }
    }

    /// <summary>
    /// One wrapped request and response contract per operation. IsWrapped puts the body members
    /// inside a single element named by WrapperName. Because no member sets its own Name, each
    /// inner element takes its field's name, so renaming sMsg or any ...Result field changes the
    /// XML the service sees.
    /// </summary>
    [MessageContract(WrapperName = "Init2", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class Init2Request { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    /// <summary>
    /// Responses wrap under the operation name plus Response, and the returned text sits in a field
    /// named for the operation plus Result, which Init2 reads back.
    /// </summary>
    [MessageContract(WrapperName = "Init2Response", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class Init2Response { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string Init2Result; }
    /// <summary>
    /// Order = 0 is the element's position inside the wrapper; with a single member it has no
    /// visible effect, but it matters where there are two.
    /// </summary>
    [MessageContract(WrapperName = "Hello", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class HelloRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "HelloResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class HelloResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string HelloResult; }
    /// <summary>
    /// SessionVal pair, same shape as Init2 and Hello.
    /// </summary>
    [MessageContract(WrapperName = "SessionVal", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SessionValRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "SessionValResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SessionValResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string SessionValResult; }
    [MessageContract(WrapperName = "ServerIdent", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ServerIdentRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "ServerIdentResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ServerIdentResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string ServerIdentResult; }
    [MessageContract(WrapperName = "Company", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class CompanyRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "CompanyResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class CompanyResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string CompanyResult; }
    /// <summary>
    /// KeyString and the Key contracts below each carry the request text in sMsg and the reply in
    /// their own Result field.
    /// </summary>
    [MessageContract(WrapperName = "KeyString", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyStringRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "KeyStringResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyStringResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string KeyStringResult; }
    [MessageContract(WrapperName = "KeyDataGet", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyDataGetRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "KeyDataGetResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyDataGetResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string KeyDataGetResult; }
    /// <summary>
    /// Wrapper names are case-sensitive XML names, so KeyDataFromStringGet must be spelled exactly
    /// as the service spells it.
    /// </summary>
    [MessageContract(WrapperName = "KeyDataFromStringGet", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyDataFromStringGetRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "KeyDataFromStringGetResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyDataFromStringGetResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string KeyDataFromStringGetResult; }
    [MessageContract(WrapperName = "KeyFeatureDataGet", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyFeatureDataGetRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "KeyFeatureDataGetResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyFeatureDataGetResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string KeyFeatureDataGetResult; }
    /// <summary>
    /// GetProductLicenses keeps the Get prefix in its wrapper and Result names, matching the client
    /// method.
    /// </summary>
    [MessageContract(WrapperName = "GetProductLicenses", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetProductLicensesRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "GetProductLicensesResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetProductLicensesResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string GetProductLicensesResult; }
    [MessageContract(WrapperName = "KeyInstall", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyInstallRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "KeyInstallResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class KeyInstallResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string KeyInstallResult; }
    /// <summary>
    /// NumberOfCurrentUsers returns a count only as text; nothing here converts it to a number.
    /// </summary>
    [MessageContract(WrapperName = "NumberOfCurrentUsers", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class NumberOfCurrentUsersRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "NumberOfCurrentUsersResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class NumberOfCurrentUsersResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string NumberOfCurrentUsersResult; }
    /// <summary>
    /// ConnectUser and the lease contracts after it use the same one-field layout in both
    /// directions.
    /// </summary>
    [MessageContract(WrapperName = "ConnectUser", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ConnectUserRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "ConnectUserResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ConnectUserResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string ConnectUserResult; }
    [MessageContract(WrapperName = "ControlLease", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ControlLeaseRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "ControlLeaseResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ControlLeaseResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string ControlLeaseResult; }
    [MessageContract(WrapperName = "HeartBeat", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class HeartBeatRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "HeartBeatResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class HeartBeatResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string HeartBeatResult; }
    [MessageContract(WrapperName = "TerminateLease", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TerminateLeaseRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "TerminateLeaseResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TerminateLeaseResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string TerminateLeaseResult; }
    [MessageContract(WrapperName = "DisconnectUser", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class DisconnectUserRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "DisconnectUserResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class DisconnectUserResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string DisconnectUserResult; }
    /// <summary>
    /// CompanyList and BranchList pairs: the whole list travels as the one Result string.
    /// </summary>
    [MessageContract(WrapperName = "CompanyList", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class CompanyListRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "CompanyListResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class CompanyListResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string CompanyListResult; }
    [MessageContract(WrapperName = "BranchList", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class BranchListRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "BranchListResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class BranchListResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string BranchListResult; }
    /// <summary>
    /// SQLServerTimeResult is a string field, so the time reaches the caller as text.
    /// </summary>
    [MessageContract(WrapperName = "SQLServerTime", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SQLServerTimeRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "SQLServerTimeResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SQLServerTimeResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string SQLServerTimeResult; }
    /// <summary>
    /// ChangeSQLPWDS keeps the service's exact spelling and capitals in both the wrapper and the
    /// Result field name.
    /// </summary>
    [MessageContract(WrapperName = "ChangeSQLPWDS", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ChangeSQLPWDSRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "ChangeSQLPWDSResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ChangeSQLPWDSResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string ChangeSQLPWDSResult; }
    [MessageContract(WrapperName = "SetPort", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SetPortRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    [MessageContract(WrapperName = "SetPortResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SetPortResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string SetPortResult; }
    [MessageContract(WrapperName = "TraceMessage", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TraceMessageRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    /// <summary>
    /// Empty response body: TraceMessage returns nothing, so there is no Result field to read.
    /// </summary>
    [MessageContract(WrapperName = "TraceMessageResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TraceMessageResponse { }
    [MessageContract(WrapperName = "TestEmail", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TestEmailRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    /// <summary>
    /// Empty response body, matching the void TestEmail method.
    /// </summary>
    [MessageContract(WrapperName = "TestEmailResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TestEmailResponse { }
    [MessageContract(WrapperName = "CheckSystemReleaseID", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class CheckSystemReleaseIDRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    /// <summary>
    /// CheckSystemReleaseID, unlike its Set counterpart, returns text in
    /// CheckSystemReleaseIDResult.
    /// </summary>
    [MessageContract(WrapperName = "CheckSystemReleaseIDResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class CheckSystemReleaseIDResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string CheckSystemReleaseIDResult; }
    [MessageContract(WrapperName = "SetSystemReleaseID", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SetSystemReleaseIDRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sMsg; }
    /// <summary>
    /// Empty response body, matching the void SetSystemReleaseID method.
    /// </summary>
    [MessageContract(WrapperName = "SetSystemReleaseIDResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class SetSystemReleaseIDResponse { }
    /// <summary>
    /// Order 0 and 1 make the wrapper list sRequestor before sReleaseIdentifier; changing either
    /// Order value reorders them on the wire.
    /// </summary>
    [MessageContract(WrapperName = "GetUpdateLocation", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetUpdateLocationRequest { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string sRequestor; [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 1)] public string sReleaseIdentifier; }
    /// <summary>
    /// The reply still carries one text, read back through GetUpdateLocationResult.
    /// </summary>
    [MessageContract(WrapperName = "GetUpdateLocationResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetUpdateLocationResponse { [MessageBodyMember(Namespace = DGServiceSoapClient.Ns, Order = 0)] public string GetUpdateLocationResult; }
    /// <summary>
    /// Contracts with no body members at all: a request built from one would go out as an empty
    /// wrapper element with no message text, and its reply would yield no value.
    /// </summary>
    [MessageContract(WrapperName = "GetServerStatus", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetServerStatusRequest { }
    [MessageContract(WrapperName = "GetServerStatusResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetServerStatusResponse { }
    /// <summary>
    /// Init has the same empty shape; the client class calls Init2, not Init.
    /// </summary>
    [MessageContract(WrapperName = "Init", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class InitRequest { }
    [MessageContract(WrapperName = "InitResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class InitResponse { }
    /// <summary>
    /// Empty pair for GetUpdateLocationPath; GetUpdateLocation above is the one with arguments.
    /// </summary>
    [MessageContract(WrapperName = "GetUpdateLocationPath", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetUpdateLocationPathRequest { }
    [MessageContract(WrapperName = "GetUpdateLocationPathResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class GetUpdateLocationPathResponse { }
    /// <summary>
    /// Empty pair for ValidateSubscription, with no request or result field.
    /// </summary>
    [MessageContract(WrapperName = "ValidateSubscription", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ValidateSubscriptionRequest { }
    [MessageContract(WrapperName = "ValidateSubscriptionResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class ValidateSubscriptionResponse { }
    /// <summary>
    /// Empty pair for TaskEngineConnect.
    /// </summary>
    [MessageContract(WrapperName = "TaskEngineConnect", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TaskEngineConnectRequest { }
    [MessageContract(WrapperName = "TaskEngineConnectResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TaskEngineConnectResponse { }
    /// <summary>
    /// Empty pair for TaskEngineDisconnect; the client class has no method that uses it.
    /// </summary>
    [MessageContract(WrapperName = "TaskEngineDisconnect", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TaskEngineDisconnectRequest { }
    [MessageContract(WrapperName = "TaskEngineDisconnectResponse", WrapperNamespace = DGServiceSoapClient.Ns, IsWrapped = true)]
    public class TaskEngineDisconnectResponse { }
}
