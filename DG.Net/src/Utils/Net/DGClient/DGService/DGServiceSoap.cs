namespace DG.Utils.Net.DGClient.DGService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dgserver.fenrara.com/", ConfigurationName="DGService.DGServiceSoap")]
    public interface DGServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/GetServerStatus", ReplyAction="*")]
        GetServerStatusResponse GetServerStatus(GetServerStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/Init", ReplyAction="*")]
        InitResponse Init(InitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/Init2", ReplyAction="*")]
        Init2Response Init2(Init2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/Hello", ReplyAction="*")]
        HelloResponse Hello(HelloRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/SessionVal", ReplyAction="*")]
        SessionValResponse SessionVal(SessionValRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/ServerIdent", ReplyAction="*")]
        ServerIdentResponse ServerIdent(ServerIdentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/Company", ReplyAction="*")]
        CompanyResponse Company(CompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/KeyString", ReplyAction="*")]
        KeyStringResponse KeyString(KeyStringRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/KeyDataGet", ReplyAction="*")]
        KeyDataGetResponse KeyDataGet(KeyDataGetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/KeyDataFromStringGet", ReplyAction="*")]
        KeyDataFromStringGetResponse KeyDataFromStringGet(KeyDataFromStringGetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/KeyFeatureDataGet", ReplyAction="*")]
        KeyFeatureDataGetResponse KeyFeatureDataGet(KeyFeatureDataGetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/GetProductLicenses", ReplyAction="*")]
        GetProductLicensesResponse GetProductLicenses(GetProductLicensesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/KeyInstall", ReplyAction="*")]
        KeyInstallResponse KeyInstall(KeyInstallRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/NumberOfCurrentUsers", ReplyAction="*")]
        NumberOfCurrentUsersResponse NumberOfCurrentUsers(NumberOfCurrentUsersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/ConnectUser", ReplyAction="*")]
        ConnectUserResponse ConnectUser(ConnectUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/ControlLease", ReplyAction="*")]
        ControlLeaseResponse ControlLease(ControlLeaseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/HeartBeat", ReplyAction="*")]
        HeartBeatResponse HeartBeat(HeartBeatRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/TerminateLease", ReplyAction="*")]
        TerminateLeaseResponse TerminateLease(TerminateLeaseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/DisconnectUser", ReplyAction="*")]
        DisconnectUserResponse DisconnectUser(DisconnectUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/CompanyList", ReplyAction="*")]
        CompanyListResponse CompanyList(CompanyListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/BranchList", ReplyAction="*")]
        BranchListResponse BranchList(BranchListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/SQLServerTime", ReplyAction="*")]
        SQLServerTimeResponse SQLServerTime(SQLServerTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/ChangeSQLPWDS", ReplyAction="*")]
        ChangeSQLPWDSResponse ChangeSQLPWDS(ChangeSQLPWDSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/SetPort", ReplyAction="*")]
        SetPortResponse SetPort(SetPortRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/TraceMessage", ReplyAction="*")]
        TraceMessageResponse TraceMessage(TraceMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/TestEmail", ReplyAction="*")]
        TestEmailResponse TestEmail(TestEmailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/CheckSystemReleaseID", ReplyAction="*")]
        CheckSystemReleaseIDResponse CheckSystemReleaseID(CheckSystemReleaseIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/SetSystemReleaseID", ReplyAction="*")]
        SetSystemReleaseIDResponse SetSystemReleaseID(SetSystemReleaseIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/GetUpdateLocation", ReplyAction="*")]
        GetUpdateLocationResponse GetUpdateLocation(GetUpdateLocationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/GetUpdateLocationPath", ReplyAction="*")]
        GetUpdateLocationPathResponse GetUpdateLocationPath(GetUpdateLocationPathRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/ValidateSubscription", ReplyAction="*")]
        ValidateSubscriptionResponse ValidateSubscription(ValidateSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/TaskEngineConnect", ReplyAction="*")]
        TaskEngineConnectResponse TaskEngineConnect(TaskEngineConnectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dgserver.fenrara.com/TaskEngineDisconnect", ReplyAction="*")]
        TaskEngineDisconnectResponse TaskEngineDisconnect(TaskEngineDisconnectRequest request);
    }
}
