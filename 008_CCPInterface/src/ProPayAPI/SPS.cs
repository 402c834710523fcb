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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/SupportedPaymentProcessors", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SupportedPaymentProcessorsResult SupportedPaymentProcessors([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification) {
            object[] results = this.Invoke("SupportedPaymentProcessors", new object[] {
                        identification});
            return ((SupportedPaymentProcessorsResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreatePayer", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateAccountInformationResult CreatePayer([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountName) {
            object[] results = this.Invoke("CreatePayer", new object[] {
                        identification,
                        accountName});
            return ((CreateAccountInformationResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/EditPayerV2", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result EditPayerV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] EditPayerRequest request) {
            object[] results = this.Invoke("EditPayerV2", new object[] {
                        identification,
                        request});
            return ((Result)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreatePaymentMethod", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreatePaymentMethodResult CreatePaymentMethod([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PaymentMethodAdd pmAdd) {
            object[] results = this.Invoke("CreatePaymentMethod", new object[] {
                        identification,
                        pmAdd});
            return ((CreatePaymentMethodResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetTempTokensForPayerEdit", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TempTokensForPayerEditResult GetTempTokensForPayerEdit([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] PayerInformation payerInfo) {
            object[] results = this.Invoke("GetTempTokensForPayerEdit", new object[] {
                        identification,
                        payerInfo});
            return ((TempTokensForPayerEditResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/GetAllPayerPaymentMethods", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PaymentMethodsResult GetAllPayerPaymentMethods([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID billerIdentification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string payerAccountId) {
            object[] results = this.Invoke("GetAllPayerPaymentMethods", new object[] {
                        billerIdentification,
                        payerAccountId});
            return ((PaymentMethodsResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/ProcessPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ProcessPaymentResult ProcessPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Transaction transactionInfo) {
            object[] results = this.Invoke("ProcessPayment", new object[] {
                        identification,
                        transactionInfo});
            return ((ProcessPaymentResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/ProcessSplitPayTransaction", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SplitPayTransactionResult ProcessSplitPayTransaction([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SplitPayTransactionRequest request) {
            object[] results = this.Invoke("ProcessSplitPayTransaction", new object[] {
                        id,
                        request});
            return ((SplitPayTransactionResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/VoidPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult VoidPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string originalTransactionID) {
            object[] results = this.Invoke("VoidPayment", new object[] {
                        id,
                        originalTransactionID});
            return ((TransactionResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/RefundPayment", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult RefundPayment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string originalTransactionID) {
            object[] results = this.Invoke("RefundPayment", new object[] {
                        id,
                        originalTransactionID});
            return ((TransactionResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/VoidPaymentV2", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransactionResult VoidPaymentV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID id, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] VoidRequest request) {
            object[] results = this.Invoke("VoidPaymentV2", new object[] {
                        id,
                        request});
            return ((TransactionResult)(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://propay.com/SPS/contracts/SPSService/CreateMerchantProfile", RequestNamespace="http://propay.com/SPS/contracts", ResponseNamespace="http://propay.com/SPS/contracts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CreateMerchantProfileResult CreateMerchantProfile([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ID identification, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] MerchantProfileData merchantProfile) {
            object[] results = this.Invoke("CreateMerchantProfile", new object[] {
                        identification,
                        merchantProfile});
            return ((CreateMerchantProfileResult)(results[0]));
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
