#pragma warning disable 1591

namespace CCPInterface.ProPayAPI {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseContract))]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_SPSService", Namespace="http://propay.com/SPS/bindings")]
    public class SPS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SupportedPaymentProcessorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SupportedProcessorFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatePayerOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatePayerWithDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateAuthTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback RevokeAuthTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback RevokeAllAuthTokensOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditPayerOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditPayerV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePayerOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatePaymentMethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditPaymentMethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditPaymentMethodPriorityOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePaymentMethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTempTokensForPayerEditOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTempTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayerPaymentMethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPayerPaymentMethodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayersOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessPaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback AuthorizePaymentMethodTransactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CapturePaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessPaymentMethodTransactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessSplitPayTransactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReverseSplitPayTransactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback VoidPaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreditPaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback RefundPaymentWithTransactionHistoryIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback RefundPaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback PartialRefundPaymentWithTransactionHistoryIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback PartialRefundPaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback VoidPaymentV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback RefundPaymentV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMerchantProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantProfilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditMerchantProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMerchantProfileOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SPS() {
            this.Url = global::CCPInterface.Properties.Settings.Default.CCPInterface_ProPayAPI_SPS;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SupportedPaymentProcessorsCompletedEventHandler SupportedPaymentProcessorsCompleted;
        
        /// <remarks/>
        public event SupportedProcessorFieldsCompletedEventHandler SupportedProcessorFieldsCompleted;
        
        /// <remarks/>
        public event CreatePayerCompletedEventHandler CreatePayerCompleted;
        
        /// <remarks/>
        public event CreatePayerWithDataCompletedEventHandler CreatePayerWithDataCompleted;
        
        /// <remarks/>
        public event CreateAuthTokenCompletedEventHandler CreateAuthTokenCompleted;
        
        /// <remarks/>
        public event RevokeAuthTokenCompletedEventHandler RevokeAuthTokenCompleted;
        
        /// <remarks/>
        public event RevokeAllAuthTokensCompletedEventHandler RevokeAllAuthTokensCompleted;
        
        /// <remarks/>
        public event CreateUserCompletedEventHandler CreateUserCompleted;
        
        /// <remarks/>
        public event EditPayerCompletedEventHandler EditPayerCompleted;
        
        /// <remarks/>
        public event EditPayerV2CompletedEventHandler EditPayerV2Completed;
        
        /// <remarks/>
        public event DeletePayerCompletedEventHandler DeletePayerCompleted;
        
        /// <remarks/>
        public event CreatePaymentMethodCompletedEventHandler CreatePaymentMethodCompleted;
        
        /// <remarks/>
        public event EditPaymentMethodCompletedEventHandler EditPaymentMethodCompleted;
        
        /// <remarks/>
        public event EditPaymentMethodPriorityCompletedEventHandler EditPaymentMethodPriorityCompleted;
        
        /// <remarks/>
        public event DeletePaymentMethodCompletedEventHandler DeletePaymentMethodCompleted;
        
        /// <remarks/>
        public event GetTempTokensForPayerEditCompletedEventHandler GetTempTokensForPayerEditCompleted;
        
        /// <remarks/>
        public event GetTempTokenCompletedEventHandler GetTempTokenCompleted;
        
        /// <remarks/>
        public event GetPayerPaymentMethodCompletedEventHandler GetPayerPaymentMethodCompleted;
        
        /// <remarks/>
        public event GetAllPayerPaymentMethodsCompletedEventHandler GetAllPayerPaymentMethodsCompleted;
        
        /// <remarks/>
        public event GetPayersCompletedEventHandler GetPayersCompleted;
        
        /// <remarks/>
        public event ProcessPaymentCompletedEventHandler ProcessPaymentCompleted;
        
        /// <remarks/>
        public event AuthorizePaymentMethodTransactionCompletedEventHandler AuthorizePaymentMethodTransactionCompleted;
        
        /// <remarks/>
        public event CapturePaymentCompletedEventHandler CapturePaymentCompleted;
        
        /// <remarks/>
        public event ProcessPaymentMethodTransactionCompletedEventHandler ProcessPaymentMethodTransactionCompleted;
        
        /// <remarks/>
        public event ProcessSplitPayTransactionCompletedEventHandler ProcessSplitPayTransactionCompleted;
        
        /// <remarks/>
        public event ReverseSplitPayTransactionCompletedEventHandler ReverseSplitPayTransactionCompleted;
        
        /// <remarks/>
        public event VoidPaymentCompletedEventHandler VoidPaymentCompleted;
        
        /// <remarks/>
        public event CreditPaymentCompletedEventHandler CreditPaymentCompleted;
        
        /// <remarks/>
        public event RefundPaymentWithTransactionHistoryIDCompletedEventHandler RefundPaymentWithTransactionHistoryIDCompleted;
        
        /// <remarks/>
        public event RefundPaymentCompletedEventHandler RefundPaymentCompleted;
        
        /// <remarks/>
        public event PartialRefundPaymentWithTransactionHistoryIDCompletedEventHandler PartialRefundPaymentWithTransactionHistoryIDCompleted;
        
        /// <remarks/>
        public event PartialRefundPaymentCompletedEventHandler PartialRefundPaymentCompleted;
        
        /// <remarks/>
        public event VoidPaymentV2CompletedEventHandler VoidPaymentV2Completed;
        
        /// <remarks/>
        public event RefundPaymentV2CompletedEventHandler RefundPaymentV2Completed;
        
        /// <remarks/>
        public event CreateMerchantProfileCompletedEventHandler CreateMerchantProfileCompleted;
        
        /// <remarks/>
        public event GetMerchantProfilesCompletedEventHandler GetMerchantProfilesCompleted;
        
        /// <remarks/>
        public event EditMerchantProfileCompletedEventHandler EditMerchantProfileCompleted;
        
        /// <remarks/>
        public event DeleteMerchantProfileCompletedEventHandler DeleteMerchantProfileCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/SupportedPaymentProcessors", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SupportedPaymentProcessorsResult SupportedPaymentProcessors([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification) {
            object[] results = this.Invoke("SupportedPaymentProcessors", new object[] {
                        identification});
            return ((SupportedPaymentProcessorsResult)(results[0]));
        }
        
        /// <remarks/>
        public void SupportedPaymentProcessorsAsync(ID identification) {
            this.SupportedPaymentProcessorsAsync(identification, null);
        }
        
        /// <remarks/>
        public void SupportedPaymentProcessorsAsync(ID identification, object userState) {
            if ((this.SupportedPaymentProcessorsOperationCompleted == null)) {
                this.SupportedPaymentProcessorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSupportedPaymentProcessorsOperationCompleted);
            }
            this.InvokeAsync("SupportedPaymentProcessors", new object[] {
                        identification}, this.SupportedPaymentProcessorsOperationCompleted, userState);
        }
        
        private void OnSupportedPaymentProcessorsOperationCompleted(object arg) {
            if ((this.SupportedPaymentProcessorsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SupportedPaymentProcessorsCompleted(this, new SupportedPaymentProcessorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/SupportedProcessorFields", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SupportedProcessorFieldsResult SupportedProcessorFields([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string processor) {
            object[] results = this.Invoke("SupportedProcessorFields", new object[] {
                        identification,
                        processor});
            return ((SupportedProcessorFieldsResult)(results[0]));
        }
        
        /// <remarks/>
        public void SupportedProcessorFieldsAsync(ID identification, string processor) {
            this.SupportedProcessorFieldsAsync(identification, processor, null);
        }
        
        /// <remarks/>
        public void SupportedProcessorFieldsAsync(ID identification, string processor, object userState) {
            if ((this.SupportedProcessorFieldsOperationCompleted == null)) {
                this.SupportedProcessorFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSupportedProcessorFieldsOperationCompleted);
            }
            this.InvokeAsync("SupportedProcessorFields", new object[] {
                        identification,
                        processor}, this.SupportedProcessorFieldsOperationCompleted, userState);
        }
        
        private void OnSupportedProcessorFieldsOperationCompleted(object arg) {
            if ((this.SupportedProcessorFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SupportedProcessorFieldsCompleted(this, new SupportedProcessorFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreatePayer", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateAccountInformationResult CreatePayer([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountName) {
            object[] results = this.Invoke("CreatePayer", new object[] {
                        identification,
                        accountName});
            return ((CreateAccountInformationResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreatePayerAsync(ID identification, string accountName) {
            this.CreatePayerAsync(identification, accountName, null);
        }
        
        /// <remarks/>
        public void CreatePayerAsync(ID identification, string accountName, object userState) {
            if ((this.CreatePayerOperationCompleted == null)) {
                this.CreatePayerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatePayerOperationCompleted);
            }
            this.InvokeAsync("CreatePayer", new object[] {
                        identification,
                        accountName}, this.CreatePayerOperationCompleted, userState);
        }
        
        private void OnCreatePayerOperationCompleted(object arg) {
            if ((this.CreatePayerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreatePayerCompleted(this, new CreatePayerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreatePayerWithData", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateAccountInformationResult CreatePayerWithData([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PayerData data) {
            object[] results = this.Invoke("CreatePayerWithData", new object[] {
                        identification,
                        data});
            return ((CreateAccountInformationResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreatePayerWithDataAsync(ID identification, PayerData data) {
            this.CreatePayerWithDataAsync(identification, data, null);
        }
        
        /// <remarks/>
        public void CreatePayerWithDataAsync(ID identification, PayerData data, object userState) {
            if ((this.CreatePayerWithDataOperationCompleted == null)) {
                this.CreatePayerWithDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatePayerWithDataOperationCompleted);
            }
            this.InvokeAsync("CreatePayerWithData", new object[] {
                        identification,
                        data}, this.CreatePayerWithDataOperationCompleted, userState);
        }
        
        private void OnCreatePayerWithDataOperationCompleted(object arg) {
            if ((this.CreatePayerWithDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreatePayerWithDataCompleted(this, new CreatePayerWithDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreateAuthToken", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateAuthTokenResult CreateAuthToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, int userIdentityId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool userIdentityIdSpecified) {
            object[] results = this.Invoke("CreateAuthToken", new object[] {
                        identification,
                        userIdentityId,
                        userIdentityIdSpecified});
            return ((CreateAuthTokenResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreateAuthTokenAsync(ID identification, int userIdentityId, bool userIdentityIdSpecified) {
            this.CreateAuthTokenAsync(identification, userIdentityId, userIdentityIdSpecified, null);
        }
        
        /// <remarks/>
        public void CreateAuthTokenAsync(ID identification, int userIdentityId, bool userIdentityIdSpecified, object userState) {
            if ((this.CreateAuthTokenOperationCompleted == null)) {
                this.CreateAuthTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateAuthTokenOperationCompleted);
            }
            this.InvokeAsync("CreateAuthToken", new object[] {
                        identification,
                        userIdentityId,
                        userIdentityIdSpecified}, this.CreateAuthTokenOperationCompleted, userState);
        }
        
        private void OnCreateAuthTokenOperationCompleted(object arg) {
            if ((this.CreateAuthTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateAuthTokenCompleted(this, new CreateAuthTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/RevokeAuthToken", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result RevokeAuthToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, int userIdentityId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool userIdentityIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string authToken) {
            object[] results = this.Invoke("RevokeAuthToken", new object[] {
                        identification,
                        userIdentityId,
                        userIdentityIdSpecified,
                        authToken});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void RevokeAuthTokenAsync(ID identification, int userIdentityId, bool userIdentityIdSpecified, string authToken) {
            this.RevokeAuthTokenAsync(identification, userIdentityId, userIdentityIdSpecified, authToken, null);
        }
        
        /// <remarks/>
        public void RevokeAuthTokenAsync(ID identification, int userIdentityId, bool userIdentityIdSpecified, string authToken, object userState) {
            if ((this.RevokeAuthTokenOperationCompleted == null)) {
                this.RevokeAuthTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRevokeAuthTokenOperationCompleted);
            }
            this.InvokeAsync("RevokeAuthToken", new object[] {
                        identification,
                        userIdentityId,
                        userIdentityIdSpecified,
                        authToken}, this.RevokeAuthTokenOperationCompleted, userState);
        }
        
        private void OnRevokeAuthTokenOperationCompleted(object arg) {
            if ((this.RevokeAuthTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RevokeAuthTokenCompleted(this, new RevokeAuthTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/RevokeAllAuthTokens", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result RevokeAllAuthTokens([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, int userIdentityId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool userIdentityIdSpecified) {
            object[] results = this.Invoke("RevokeAllAuthTokens", new object[] {
                        identification,
                        userIdentityId,
                        userIdentityIdSpecified});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void RevokeAllAuthTokensAsync(ID identification, int userIdentityId, bool userIdentityIdSpecified) {
            this.RevokeAllAuthTokensAsync(identification, userIdentityId, userIdentityIdSpecified, null);
        }
        
        /// <remarks/>
        public void RevokeAllAuthTokensAsync(ID identification, int userIdentityId, bool userIdentityIdSpecified, object userState) {
            if ((this.RevokeAllAuthTokensOperationCompleted == null)) {
                this.RevokeAllAuthTokensOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRevokeAllAuthTokensOperationCompleted);
            }
            this.InvokeAsync("RevokeAllAuthTokens", new object[] {
                        identification,
                        userIdentityId,
                        userIdentityIdSpecified}, this.RevokeAllAuthTokensOperationCompleted, userState);
        }
        
        private void OnRevokeAllAuthTokensOperationCompleted(object arg) {
            if ((this.RevokeAllAuthTokensCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RevokeAllAuthTokensCompleted(this, new RevokeAllAuthTokensCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreateUser", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateUserResult CreateUser([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserInfo info, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/Propay.Contracts.SPS.External", IsNullable=false)] UserRight[] userRights) {
            object[] results = this.Invoke("CreateUser", new object[] {
                        identification,
                        info,
                        userRights});
            return ((CreateUserResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreateUserAsync(ID identification, UserInfo info, UserRight[] userRights) {
            this.CreateUserAsync(identification, info, userRights, null);
        }
        
        /// <remarks/>
        public void CreateUserAsync(ID identification, UserInfo info, UserRight[] userRights, object userState) {
            if ((this.CreateUserOperationCompleted == null)) {
                this.CreateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateUserOperationCompleted);
            }
            this.InvokeAsync("CreateUser", new object[] {
                        identification,
                        info,
                        userRights}, this.CreateUserOperationCompleted, userState);
        }
        
        private void OnCreateUserOperationCompleted(object arg) {
            if ((this.CreateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateUserCompleted(this, new CreateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/EditPayer", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result EditPayer([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountName) {
            object[] results = this.Invoke("EditPayer", new object[] {
                        identification,
                        payerAccountId,
                        accountName});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void EditPayerAsync(ID identification, string payerAccountId, string accountName) {
            this.EditPayerAsync(identification, payerAccountId, accountName, null);
        }
        
        /// <remarks/>
        public void EditPayerAsync(ID identification, string payerAccountId, string accountName, object userState) {
            if ((this.EditPayerOperationCompleted == null)) {
                this.EditPayerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditPayerOperationCompleted);
            }
            this.InvokeAsync("EditPayer", new object[] {
                        identification,
                        payerAccountId,
                        accountName}, this.EditPayerOperationCompleted, userState);
        }
        
        private void OnEditPayerOperationCompleted(object arg) {
            if ((this.EditPayerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditPayerCompleted(this, new EditPayerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/EditPayerV2", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result EditPayerV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] EditPayerRequest request) {
            object[] results = this.Invoke("EditPayerV2", new object[] {
                        identification,
                        request});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void EditPayerV2Async(ID identification, EditPayerRequest request) {
            this.EditPayerV2Async(identification, request, null);
        }
        
        /// <remarks/>
        public void EditPayerV2Async(ID identification, EditPayerRequest request, object userState) {
            if ((this.EditPayerV2OperationCompleted == null)) {
                this.EditPayerV2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditPayerV2OperationCompleted);
            }
            this.InvokeAsync("EditPayerV2", new object[] {
                        identification,
                        request}, this.EditPayerV2OperationCompleted, userState);
        }
        
        private void OnEditPayerV2OperationCompleted(object arg) {
            if ((this.EditPayerV2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditPayerV2Completed(this, new EditPayerV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/DeletePayer", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result DeletePayer([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountId) {
            object[] results = this.Invoke("DeletePayer", new object[] {
                        identification,
                        payerAccountId});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void DeletePayerAsync(ID identification, string payerAccountId) {
            this.DeletePayerAsync(identification, payerAccountId, null);
        }
        
        /// <remarks/>
        public void DeletePayerAsync(ID identification, string payerAccountId, object userState) {
            if ((this.DeletePayerOperationCompleted == null)) {
                this.DeletePayerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePayerOperationCompleted);
            }
            this.InvokeAsync("DeletePayer", new object[] {
                        identification,
                        payerAccountId}, this.DeletePayerOperationCompleted, userState);
        }
        
        private void OnDeletePayerOperationCompleted(object arg) {
            if ((this.DeletePayerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeletePayerCompleted(this, new DeletePayerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreatePaymentMethod", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreatePaymentMethodResult CreatePaymentMethod([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PaymentMethodAdd pmAdd) {
            object[] results = this.Invoke("CreatePaymentMethod", new object[] {
                        identification,
                        pmAdd});
            return ((CreatePaymentMethodResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreatePaymentMethodAsync(ID identification, PaymentMethodAdd pmAdd) {
            this.CreatePaymentMethodAsync(identification, pmAdd, null);
        }
        
        /// <remarks/>
        public void CreatePaymentMethodAsync(ID identification, PaymentMethodAdd pmAdd, object userState) {
            if ((this.CreatePaymentMethodOperationCompleted == null)) {
                this.CreatePaymentMethodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatePaymentMethodOperationCompleted);
            }
            this.InvokeAsync("CreatePaymentMethod", new object[] {
                        identification,
                        pmAdd}, this.CreatePaymentMethodOperationCompleted, userState);
        }
        
        private void OnCreatePaymentMethodOperationCompleted(object arg) {
            if ((this.CreatePaymentMethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreatePaymentMethodCompleted(this, new CreatePaymentMethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/EditPaymentMethod", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result EditPaymentMethod([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PaymentMethodUpdate pmu) {
            object[] results = this.Invoke("EditPaymentMethod", new object[] {
                        identification,
                        pmu});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void EditPaymentMethodAsync(ID identification, PaymentMethodUpdate pmu) {
            this.EditPaymentMethodAsync(identification, pmu, null);
        }
        
        /// <remarks/>
        public void EditPaymentMethodAsync(ID identification, PaymentMethodUpdate pmu, object userState) {
            if ((this.EditPaymentMethodOperationCompleted == null)) {
                this.EditPaymentMethodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditPaymentMethodOperationCompleted);
            }
            this.InvokeAsync("EditPaymentMethod", new object[] {
                        identification,
                        pmu}, this.EditPaymentMethodOperationCompleted, userState);
        }
        
        private void OnEditPaymentMethodOperationCompleted(object arg) {
            if ((this.EditPaymentMethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditPaymentMethodCompleted(this, new EditPaymentMethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/EditPaymentMethodPriority", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result EditPaymentMethodPriority([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string paymentID, int priority, [System.Xml.Serialization.XmlIgnoreAttribute()] bool prioritySpecified) {
            object[] results = this.Invoke("EditPaymentMethodPriority", new object[] {
                        identification,
                        payerAccountId,
                        paymentID,
                        priority,
                        prioritySpecified});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void EditPaymentMethodPriorityAsync(ID identification, string payerAccountId, string paymentID, int priority, bool prioritySpecified) {
            this.EditPaymentMethodPriorityAsync(identification, payerAccountId, paymentID, priority, prioritySpecified, null);
        }
        
        /// <remarks/>
        public void EditPaymentMethodPriorityAsync(ID identification, string payerAccountId, string paymentID, int priority, bool prioritySpecified, object userState) {
            if ((this.EditPaymentMethodPriorityOperationCompleted == null)) {
                this.EditPaymentMethodPriorityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditPaymentMethodPriorityOperationCompleted);
            }
            this.InvokeAsync("EditPaymentMethodPriority", new object[] {
                        identification,
                        payerAccountId,
                        paymentID,
                        priority,
                        prioritySpecified}, this.EditPaymentMethodPriorityOperationCompleted, userState);
        }
        
        private void OnEditPaymentMethodPriorityOperationCompleted(object arg) {
            if ((this.EditPaymentMethodPriorityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditPaymentMethodPriorityCompleted(this, new EditPaymentMethodPriorityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/DeletePaymentMethod", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result DeletePaymentMethod([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string paymentID) {
            object[] results = this.Invoke("DeletePaymentMethod", new object[] {
                        identification,
                        payerAccountId,
                        paymentID});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void DeletePaymentMethodAsync(ID identification, string payerAccountId, string paymentID) {
            this.DeletePaymentMethodAsync(identification, payerAccountId, paymentID, null);
        }
        
        /// <remarks/>
        public void DeletePaymentMethodAsync(ID identification, string payerAccountId, string paymentID, object userState) {
            if ((this.DeletePaymentMethodOperationCompleted == null)) {
                this.DeletePaymentMethodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePaymentMethodOperationCompleted);
            }
            this.InvokeAsync("DeletePaymentMethod", new object[] {
                        identification,
                        payerAccountId,
                        paymentID}, this.DeletePaymentMethodOperationCompleted, userState);
        }
        
        private void OnDeletePaymentMethodOperationCompleted(object arg) {
            if ((this.DeletePaymentMethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeletePaymentMethodCompleted(this, new DeletePaymentMethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetTempTokensForPayerEdit", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TempTokensForPayerEditResult GetTempTokensForPayerEdit([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PayerInformation payerInfo) {
            object[] results = this.Invoke("GetTempTokensForPayerEdit", new object[] {
                        identification,
                        payerInfo});
            return ((TempTokensForPayerEditResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetTempTokensForPayerEditAsync(ID identification, PayerInformation payerInfo) {
            this.GetTempTokensForPayerEditAsync(identification, payerInfo, null);
        }
        
        /// <remarks/>
        public void GetTempTokensForPayerEditAsync(ID identification, PayerInformation payerInfo, object userState) {
            if ((this.GetTempTokensForPayerEditOperationCompleted == null)) {
                this.GetTempTokensForPayerEditOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTempTokensForPayerEditOperationCompleted);
            }
            this.InvokeAsync("GetTempTokensForPayerEdit", new object[] {
                        identification,
                        payerInfo}, this.GetTempTokensForPayerEditOperationCompleted, userState);
        }
        
        private void OnGetTempTokensForPayerEditOperationCompleted(object arg) {
            if ((this.GetTempTokensForPayerEditCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTempTokensForPayerEditCompleted(this, new GetTempTokensForPayerEditCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetTempToken", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TempTokenResult GetTempToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] TempTokenRequest tempTokenRequest) {
            object[] results = this.Invoke("GetTempToken", new object[] {
                        tempTokenRequest});
            return ((TempTokenResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetTempTokenAsync(TempTokenRequest tempTokenRequest) {
            this.GetTempTokenAsync(tempTokenRequest, null);
        }
        
        /// <remarks/>
        public void GetTempTokenAsync(TempTokenRequest tempTokenRequest, object userState) {
            if ((this.GetTempTokenOperationCompleted == null)) {
                this.GetTempTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTempTokenOperationCompleted);
            }
            this.InvokeAsync("GetTempToken", new object[] {
                        tempTokenRequest}, this.GetTempTokenOperationCompleted, userState);
        }
        
        private void OnGetTempTokenOperationCompleted(object arg) {
            if ((this.GetTempTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTempTokenCompleted(this, new GetTempTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetPayerPaymentMethod", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PaymentMethodsResult GetPayerPaymentMethod([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID billerIdentification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountID, string paymentMethodID) {
            object[] results = this.Invoke("GetPayerPaymentMethod", new object[] {
                        billerIdentification,
                        payerAccountID,
                        paymentMethodID});
            return ((PaymentMethodsResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetPayerPaymentMethodAsync(ID billerIdentification, string payerAccountID, string paymentMethodID) {
            this.GetPayerPaymentMethodAsync(billerIdentification, payerAccountID, paymentMethodID, null);
        }
        
        /// <remarks/>
        public void GetPayerPaymentMethodAsync(ID billerIdentification, string payerAccountID, string paymentMethodID, object userState) {
            if ((this.GetPayerPaymentMethodOperationCompleted == null)) {
                this.GetPayerPaymentMethodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPayerPaymentMethodOperationCompleted);
            }
            this.InvokeAsync("GetPayerPaymentMethod", new object[] {
                        billerIdentification,
                        payerAccountID,
                        paymentMethodID}, this.GetPayerPaymentMethodOperationCompleted, userState);
        }
        
        private void OnGetPayerPaymentMethodOperationCompleted(object arg) {
            if ((this.GetPayerPaymentMethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPayerPaymentMethodCompleted(this, new GetPayerPaymentMethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetAllPayerPaymentMethods", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PaymentMethodsResult GetAllPayerPaymentMethods([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID billerIdentification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountId) {
            object[] results = this.Invoke("GetAllPayerPaymentMethods", new object[] {
                        billerIdentification,
                        payerAccountId});
            return ((PaymentMethodsResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllPayerPaymentMethodsAsync(ID billerIdentification, string payerAccountId) {
            this.GetAllPayerPaymentMethodsAsync(billerIdentification, payerAccountId, null);
        }
        
        /// <remarks/>
        public void GetAllPayerPaymentMethodsAsync(ID billerIdentification, string payerAccountId, object userState) {
            if ((this.GetAllPayerPaymentMethodsOperationCompleted == null)) {
                this.GetAllPayerPaymentMethodsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllPayerPaymentMethodsOperationCompleted);
            }
            this.InvokeAsync("GetAllPayerPaymentMethods", new object[] {
                        billerIdentification,
                        payerAccountId}, this.GetAllPayerPaymentMethodsOperationCompleted, userState);
        }
        
        private void OnGetAllPayerPaymentMethodsOperationCompleted(object arg) {
            if ((this.GetAllPayerPaymentMethodsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllPayerPaymentMethodsCompleted(this, new GetAllPayerPaymentMethodsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetPayers", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetPayersResult GetPayers([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID billerId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PayerData criteria) {
            object[] results = this.Invoke("GetPayers", new object[] {
                        billerId,
                        criteria});
            return ((GetPayersResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetPayersAsync(ID billerId, PayerData criteria) {
            this.GetPayersAsync(billerId, criteria, null);
        }
        
        /// <remarks/>
        public void GetPayersAsync(ID billerId, PayerData criteria, object userState) {
            if ((this.GetPayersOperationCompleted == null)) {
                this.GetPayersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPayersOperationCompleted);
            }
            this.InvokeAsync("GetPayers", new object[] {
                        billerId,
                        criteria}, this.GetPayersOperationCompleted, userState);
        }
        
        private void OnGetPayersOperationCompleted(object arg) {
            if ((this.GetPayersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPayersCompleted(this, new GetPayersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/ProcessPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ProcessPaymentResult ProcessPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Transaction transactionInfo) {
            object[] results = this.Invoke("ProcessPayment", new object[] {
                        identification,
                        transactionInfo});
            return ((ProcessPaymentResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProcessPaymentAsync(ID identification, Transaction transactionInfo) {
            this.ProcessPaymentAsync(identification, transactionInfo, null);
        }
        
        /// <remarks/>
        public void ProcessPaymentAsync(ID identification, Transaction transactionInfo, object userState) {
            if ((this.ProcessPaymentOperationCompleted == null)) {
                this.ProcessPaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProcessPaymentOperationCompleted);
            }
            this.InvokeAsync("ProcessPayment", new object[] {
                        identification,
                        transactionInfo}, this.ProcessPaymentOperationCompleted, userState);
        }
        
        private void OnProcessPaymentOperationCompleted(object arg) {
            if ((this.ProcessPaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProcessPaymentCompleted(this, new ProcessPaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/AuthorizePaymentMethodTransaction", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult AuthorizePaymentMethodTransaction([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Transaction transaction, string paymentMethodID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PaymentInfoOverrides optionalPaymentInfoOverrides) {
            object[] results = this.Invoke("AuthorizePaymentMethodTransaction", new object[] {
                        id,
                        transaction,
                        paymentMethodID,
                        optionalPaymentInfoOverrides});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void AuthorizePaymentMethodTransactionAsync(ID id, Transaction transaction, string paymentMethodID, PaymentInfoOverrides optionalPaymentInfoOverrides) {
            this.AuthorizePaymentMethodTransactionAsync(id, transaction, paymentMethodID, optionalPaymentInfoOverrides, null);
        }
        
        /// <remarks/>
        public void AuthorizePaymentMethodTransactionAsync(ID id, Transaction transaction, string paymentMethodID, PaymentInfoOverrides optionalPaymentInfoOverrides, object userState) {
            if ((this.AuthorizePaymentMethodTransactionOperationCompleted == null)) {
                this.AuthorizePaymentMethodTransactionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthorizePaymentMethodTransactionOperationCompleted);
            }
            this.InvokeAsync("AuthorizePaymentMethodTransaction", new object[] {
                        id,
                        transaction,
                        paymentMethodID,
                        optionalPaymentInfoOverrides}, this.AuthorizePaymentMethodTransactionOperationCompleted, userState);
        }
        
        private void OnAuthorizePaymentMethodTransactionOperationCompleted(object arg) {
            if ((this.AuthorizePaymentMethodTransactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthorizePaymentMethodTransactionCompleted(this, new AuthorizePaymentMethodTransactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CapturePayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult CapturePayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Transaction transaction, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string originalTransactionID) {
            object[] results = this.Invoke("CapturePayment", new object[] {
                        id,
                        transaction,
                        originalTransactionID});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void CapturePaymentAsync(ID id, Transaction transaction, string originalTransactionID) {
            this.CapturePaymentAsync(id, transaction, originalTransactionID, null);
        }
        
        /// <remarks/>
        public void CapturePaymentAsync(ID id, Transaction transaction, string originalTransactionID, object userState) {
            if ((this.CapturePaymentOperationCompleted == null)) {
                this.CapturePaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCapturePaymentOperationCompleted);
            }
            this.InvokeAsync("CapturePayment", new object[] {
                        id,
                        transaction,
                        originalTransactionID}, this.CapturePaymentOperationCompleted, userState);
        }
        
        private void OnCapturePaymentOperationCompleted(object arg) {
            if ((this.CapturePaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CapturePaymentCompleted(this, new CapturePaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/ProcessPaymentMethodTransaction", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult ProcessPaymentMethodTransaction([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Transaction transaction, string paymentMethodID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PaymentInfoOverrides optionalPaymentInfoOverrides) {
            object[] results = this.Invoke("ProcessPaymentMethodTransaction", new object[] {
                        id,
                        transaction,
                        paymentMethodID,
                        optionalPaymentInfoOverrides});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProcessPaymentMethodTransactionAsync(ID id, Transaction transaction, string paymentMethodID, PaymentInfoOverrides optionalPaymentInfoOverrides) {
            this.ProcessPaymentMethodTransactionAsync(id, transaction, paymentMethodID, optionalPaymentInfoOverrides, null);
        }
        
        /// <remarks/>
        public void ProcessPaymentMethodTransactionAsync(ID id, Transaction transaction, string paymentMethodID, PaymentInfoOverrides optionalPaymentInfoOverrides, object userState) {
            if ((this.ProcessPaymentMethodTransactionOperationCompleted == null)) {
                this.ProcessPaymentMethodTransactionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProcessPaymentMethodTransactionOperationCompleted);
            }
            this.InvokeAsync("ProcessPaymentMethodTransaction", new object[] {
                        id,
                        transaction,
                        paymentMethodID,
                        optionalPaymentInfoOverrides}, this.ProcessPaymentMethodTransactionOperationCompleted, userState);
        }
        
        private void OnProcessPaymentMethodTransactionOperationCompleted(object arg) {
            if ((this.ProcessPaymentMethodTransactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProcessPaymentMethodTransactionCompleted(this, new ProcessPaymentMethodTransactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/ProcessSplitPayTransaction", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SplitPayTransactionResult ProcessSplitPayTransaction([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SplitPayTransactionRequest request) {
            object[] results = this.Invoke("ProcessSplitPayTransaction", new object[] {
                        id,
                        request});
            return ((SplitPayTransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProcessSplitPayTransactionAsync(ID id, SplitPayTransactionRequest request) {
            this.ProcessSplitPayTransactionAsync(id, request, null);
        }
        
        /// <remarks/>
        public void ProcessSplitPayTransactionAsync(ID id, SplitPayTransactionRequest request, object userState) {
            if ((this.ProcessSplitPayTransactionOperationCompleted == null)) {
                this.ProcessSplitPayTransactionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProcessSplitPayTransactionOperationCompleted);
            }
            this.InvokeAsync("ProcessSplitPayTransaction", new object[] {
                        id,
                        request}, this.ProcessSplitPayTransactionOperationCompleted, userState);
        }
        
        private void OnProcessSplitPayTransactionOperationCompleted(object arg) {
            if ((this.ProcessSplitPayTransactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProcessSplitPayTransactionCompleted(this, new ProcessSplitPayTransactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/ReverseSplitPayTransaction", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SplitPayTransactionReversalResult ReverseSplitPayTransaction([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SplitPayTransactionReversalRequest request) {
            object[] results = this.Invoke("ReverseSplitPayTransaction", new object[] {
                        id,
                        request});
            return ((SplitPayTransactionReversalResult)(results[0]));
        }
        
        /// <remarks/>
        public void ReverseSplitPayTransactionAsync(ID id, SplitPayTransactionReversalRequest request) {
            this.ReverseSplitPayTransactionAsync(id, request, null);
        }
        
        /// <remarks/>
        public void ReverseSplitPayTransactionAsync(ID id, SplitPayTransactionReversalRequest request, object userState) {
            if ((this.ReverseSplitPayTransactionOperationCompleted == null)) {
                this.ReverseSplitPayTransactionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReverseSplitPayTransactionOperationCompleted);
            }
            this.InvokeAsync("ReverseSplitPayTransaction", new object[] {
                        id,
                        request}, this.ReverseSplitPayTransactionOperationCompleted, userState);
        }
        
        private void OnReverseSplitPayTransactionOperationCompleted(object arg) {
            if ((this.ReverseSplitPayTransactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReverseSplitPayTransactionCompleted(this, new ReverseSplitPayTransactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/VoidPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult VoidPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string originalTransactionID) {
            object[] results = this.Invoke("VoidPayment", new object[] {
                        id,
                        originalTransactionID});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void VoidPaymentAsync(ID id, string originalTransactionID) {
            this.VoidPaymentAsync(id, originalTransactionID, null);
        }
        
        /// <remarks/>
        public void VoidPaymentAsync(ID id, string originalTransactionID, object userState) {
            if ((this.VoidPaymentOperationCompleted == null)) {
                this.VoidPaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVoidPaymentOperationCompleted);
            }
            this.InvokeAsync("VoidPayment", new object[] {
                        id,
                        originalTransactionID}, this.VoidPaymentOperationCompleted, userState);
        }
        
        private void OnVoidPaymentOperationCompleted(object arg) {
            if ((this.VoidPaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VoidPaymentCompleted(this, new VoidPaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreditPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult CreditPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Transaction transaction, string paymentMethodID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PaymentInfoOverrides paymentInfoOverrides) {
            object[] results = this.Invoke("CreditPayment", new object[] {
                        id,
                        transaction,
                        paymentMethodID,
                        paymentInfoOverrides});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreditPaymentAsync(ID id, Transaction transaction, string paymentMethodID, PaymentInfoOverrides paymentInfoOverrides) {
            this.CreditPaymentAsync(id, transaction, paymentMethodID, paymentInfoOverrides, null);
        }
        
        /// <remarks/>
        public void CreditPaymentAsync(ID id, Transaction transaction, string paymentMethodID, PaymentInfoOverrides paymentInfoOverrides, object userState) {
            if ((this.CreditPaymentOperationCompleted == null)) {
                this.CreditPaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreditPaymentOperationCompleted);
            }
            this.InvokeAsync("CreditPayment", new object[] {
                        id,
                        transaction,
                        paymentMethodID,
                        paymentInfoOverrides}, this.CreditPaymentOperationCompleted, userState);
        }
        
        private void OnCreditPaymentOperationCompleted(object arg) {
            if ((this.CreditPaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreditPaymentCompleted(this, new CreditPaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/RefundPaymentWithTransactionHistoryID", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult RefundPaymentWithTransactionHistoryID([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, long transactionHistoryID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool transactionHistoryIDSpecified) {
            object[] results = this.Invoke("RefundPaymentWithTransactionHistoryID", new object[] {
                        id,
                        transactionHistoryID,
                        transactionHistoryIDSpecified});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void RefundPaymentWithTransactionHistoryIDAsync(ID id, long transactionHistoryID, bool transactionHistoryIDSpecified) {
            this.RefundPaymentWithTransactionHistoryIDAsync(id, transactionHistoryID, transactionHistoryIDSpecified, null);
        }
        
        /// <remarks/>
        public void RefundPaymentWithTransactionHistoryIDAsync(ID id, long transactionHistoryID, bool transactionHistoryIDSpecified, object userState) {
            if ((this.RefundPaymentWithTransactionHistoryIDOperationCompleted == null)) {
                this.RefundPaymentWithTransactionHistoryIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRefundPaymentWithTransactionHistoryIDOperationCompleted);
            }
            this.InvokeAsync("RefundPaymentWithTransactionHistoryID", new object[] {
                        id,
                        transactionHistoryID,
                        transactionHistoryIDSpecified}, this.RefundPaymentWithTransactionHistoryIDOperationCompleted, userState);
        }
        
        private void OnRefundPaymentWithTransactionHistoryIDOperationCompleted(object arg) {
            if ((this.RefundPaymentWithTransactionHistoryIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RefundPaymentWithTransactionHistoryIDCompleted(this, new RefundPaymentWithTransactionHistoryIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/RefundPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult RefundPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string originalTransactionID) {
            object[] results = this.Invoke("RefundPayment", new object[] {
                        id,
                        originalTransactionID});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void RefundPaymentAsync(ID id, string originalTransactionID) {
            this.RefundPaymentAsync(id, originalTransactionID, null);
        }
        
        /// <remarks/>
        public void RefundPaymentAsync(ID id, string originalTransactionID, object userState) {
            if ((this.RefundPaymentOperationCompleted == null)) {
                this.RefundPaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRefundPaymentOperationCompleted);
            }
            this.InvokeAsync("RefundPayment", new object[] {
                        id,
                        originalTransactionID}, this.RefundPaymentOperationCompleted, userState);
        }
        
        private void OnRefundPaymentOperationCompleted(object arg) {
            if ((this.RefundPaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RefundPaymentCompleted(this, new RefundPaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/PartialRefundPaymentWithTransactionHistoryID", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult PartialRefundPaymentWithTransactionHistoryID([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, long transactionHistoryID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool transactionHistoryIDSpecified, int amount, [System.Xml.Serialization.XmlIgnoreAttribute()] bool amountSpecified) {
            object[] results = this.Invoke("PartialRefundPaymentWithTransactionHistoryID", new object[] {
                        id,
                        transactionHistoryID,
                        transactionHistoryIDSpecified,
                        amount,
                        amountSpecified});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void PartialRefundPaymentWithTransactionHistoryIDAsync(ID id, long transactionHistoryID, bool transactionHistoryIDSpecified, int amount, bool amountSpecified) {
            this.PartialRefundPaymentWithTransactionHistoryIDAsync(id, transactionHistoryID, transactionHistoryIDSpecified, amount, amountSpecified, null);
        }
        
        /// <remarks/>
        public void PartialRefundPaymentWithTransactionHistoryIDAsync(ID id, long transactionHistoryID, bool transactionHistoryIDSpecified, int amount, bool amountSpecified, object userState) {
            if ((this.PartialRefundPaymentWithTransactionHistoryIDOperationCompleted == null)) {
                this.PartialRefundPaymentWithTransactionHistoryIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPartialRefundPaymentWithTransactionHistoryIDOperationCompleted);
            }
            this.InvokeAsync("PartialRefundPaymentWithTransactionHistoryID", new object[] {
                        id,
                        transactionHistoryID,
                        transactionHistoryIDSpecified,
                        amount,
                        amountSpecified}, this.PartialRefundPaymentWithTransactionHistoryIDOperationCompleted, userState);
        }
        
        private void OnPartialRefundPaymentWithTransactionHistoryIDOperationCompleted(object arg) {
            if ((this.PartialRefundPaymentWithTransactionHistoryIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PartialRefundPaymentWithTransactionHistoryIDCompleted(this, new PartialRefundPaymentWithTransactionHistoryIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/PartialRefundPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult PartialRefundPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string originalTransactionID, int amount, [System.Xml.Serialization.XmlIgnoreAttribute()] bool amountSpecified) {
            object[] results = this.Invoke("PartialRefundPayment", new object[] {
                        id,
                        originalTransactionID,
                        amount,
                        amountSpecified});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void PartialRefundPaymentAsync(ID id, string originalTransactionID, int amount, bool amountSpecified) {
            this.PartialRefundPaymentAsync(id, originalTransactionID, amount, amountSpecified, null);
        }
        
        /// <remarks/>
        public void PartialRefundPaymentAsync(ID id, string originalTransactionID, int amount, bool amountSpecified, object userState) {
            if ((this.PartialRefundPaymentOperationCompleted == null)) {
                this.PartialRefundPaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPartialRefundPaymentOperationCompleted);
            }
            this.InvokeAsync("PartialRefundPayment", new object[] {
                        id,
                        originalTransactionID,
                        amount,
                        amountSpecified}, this.PartialRefundPaymentOperationCompleted, userState);
        }
        
        private void OnPartialRefundPaymentOperationCompleted(object arg) {
            if ((this.PartialRefundPaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PartialRefundPaymentCompleted(this, new PartialRefundPaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/VoidPaymentV2", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult VoidPaymentV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] VoidRequest request) {
            object[] results = this.Invoke("VoidPaymentV2", new object[] {
                        id,
                        request});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void VoidPaymentV2Async(ID id, VoidRequest request) {
            this.VoidPaymentV2Async(id, request, null);
        }
        
        /// <remarks/>
        public void VoidPaymentV2Async(ID id, VoidRequest request, object userState) {
            if ((this.VoidPaymentV2OperationCompleted == null)) {
                this.VoidPaymentV2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnVoidPaymentV2OperationCompleted);
            }
            this.InvokeAsync("VoidPaymentV2", new object[] {
                        id,
                        request}, this.VoidPaymentV2OperationCompleted, userState);
        }
        
        private void OnVoidPaymentV2OperationCompleted(object arg) {
            if ((this.VoidPaymentV2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VoidPaymentV2Completed(this, new VoidPaymentV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/RefundPaymentV2", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult RefundPaymentV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] RefundRequest request) {
            object[] results = this.Invoke("RefundPaymentV2", new object[] {
                        id,
                        request});
            return ((TransactionResult)(results[0]));
        }
        
        /// <remarks/>
        public void RefundPaymentV2Async(ID id, RefundRequest request) {
            this.RefundPaymentV2Async(id, request, null);
        }
        
        /// <remarks/>
        public void RefundPaymentV2Async(ID id, RefundRequest request, object userState) {
            if ((this.RefundPaymentV2OperationCompleted == null)) {
                this.RefundPaymentV2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnRefundPaymentV2OperationCompleted);
            }
            this.InvokeAsync("RefundPaymentV2", new object[] {
                        id,
                        request}, this.RefundPaymentV2OperationCompleted, userState);
        }
        
        private void OnRefundPaymentV2OperationCompleted(object arg) {
            if ((this.RefundPaymentV2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RefundPaymentV2Completed(this, new RefundPaymentV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreateMerchantProfile", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateMerchantProfileResult CreateMerchantProfile([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] MerchantProfileData merchantProfile) {
            object[] results = this.Invoke("CreateMerchantProfile", new object[] {
                        identification,
                        merchantProfile});
            return ((CreateMerchantProfileResult)(results[0]));
        }
        
        /// <remarks/>
        public void CreateMerchantProfileAsync(ID identification, MerchantProfileData merchantProfile) {
            this.CreateMerchantProfileAsync(identification, merchantProfile, null);
        }
        
        /// <remarks/>
        public void CreateMerchantProfileAsync(ID identification, MerchantProfileData merchantProfile, object userState) {
            if ((this.CreateMerchantProfileOperationCompleted == null)) {
                this.CreateMerchantProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateMerchantProfileOperationCompleted);
            }
            this.InvokeAsync("CreateMerchantProfile", new object[] {
                        identification,
                        merchantProfile}, this.CreateMerchantProfileOperationCompleted, userState);
        }
        
        private void OnCreateMerchantProfileOperationCompleted(object arg) {
            if ((this.CreateMerchantProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateMerchantProfileCompleted(this, new CreateMerchantProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetMerchantProfiles", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetMerchantProfilesResult GetMerchantProfiles([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification) {
            object[] results = this.Invoke("GetMerchantProfiles", new object[] {
                        identification});
            return ((GetMerchantProfilesResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantProfilesAsync(ID identification) {
            this.GetMerchantProfilesAsync(identification, null);
        }
        
        /// <remarks/>
        public void GetMerchantProfilesAsync(ID identification, object userState) {
            if ((this.GetMerchantProfilesOperationCompleted == null)) {
                this.GetMerchantProfilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantProfilesOperationCompleted);
            }
            this.InvokeAsync("GetMerchantProfiles", new object[] {
                        identification}, this.GetMerchantProfilesOperationCompleted, userState);
        }
        
        private void OnGetMerchantProfilesOperationCompleted(object arg) {
            if ((this.GetMerchantProfilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantProfilesCompleted(this, new GetMerchantProfilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/EditMerchantProfile", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result EditMerchantProfile([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, long profileId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool profileIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] MerchantProfileData merchantProfile) {
            object[] results = this.Invoke("EditMerchantProfile", new object[] {
                        identification,
                        profileId,
                        profileIdSpecified,
                        merchantProfile});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void EditMerchantProfileAsync(ID identification, long profileId, bool profileIdSpecified, MerchantProfileData merchantProfile) {
            this.EditMerchantProfileAsync(identification, profileId, profileIdSpecified, merchantProfile, null);
        }
        
        /// <remarks/>
        public void EditMerchantProfileAsync(ID identification, long profileId, bool profileIdSpecified, MerchantProfileData merchantProfile, object userState) {
            if ((this.EditMerchantProfileOperationCompleted == null)) {
                this.EditMerchantProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditMerchantProfileOperationCompleted);
            }
            this.InvokeAsync("EditMerchantProfile", new object[] {
                        identification,
                        profileId,
                        profileIdSpecified,
                        merchantProfile}, this.EditMerchantProfileOperationCompleted, userState);
        }
        
        private void OnEditMerchantProfileOperationCompleted(object arg) {
            if ((this.EditMerchantProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditMerchantProfileCompleted(this, new EditMerchantProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/DeleteMerchantProfile", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result DeleteMerchantProfile([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, long profileId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool profileIdSpecified) {
            object[] results = this.Invoke("DeleteMerchantProfile", new object[] {
                        identification,
                        profileId,
                        profileIdSpecified});
            return ((Result)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteMerchantProfileAsync(ID identification, long profileId, bool profileIdSpecified) {
            this.DeleteMerchantProfileAsync(identification, profileId, profileIdSpecified, null);
        }
        
        /// <remarks/>
        public void DeleteMerchantProfileAsync(ID identification, long profileId, bool profileIdSpecified, object userState) {
            if ((this.DeleteMerchantProfileOperationCompleted == null)) {
                this.DeleteMerchantProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteMerchantProfileOperationCompleted);
            }
            this.InvokeAsync("DeleteMerchantProfile", new object[] {
                        identification,
                        profileId,
                        profileIdSpecified}, this.DeleteMerchantProfileOperationCompleted, userState);
        }
        
        private void OnDeleteMerchantProfileOperationCompleted(object arg) {
            if ((this.DeleteMerchantProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteMerchantProfileCompleted(this, new DeleteMerchantProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
