namespace CCPInterface.SageVaultCCTrans {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="wsVaultBankcardSoap", Namespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard")]
    public class wsVaultBankcard : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_SALEOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_AUTHONLYOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_FORCEOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_CREDITOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_SALE_CVVOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_AUTHONLY_CVVOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_SALE_RECURRINGOperationCompleted;
        
        private System.Threading.SendOrPostCallback VAULT_BANKCARD_AUTHONLY_RECURRINGOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public wsVaultBankcard() {
            this.Url = global::CCPInterface.Properties.Settings.Default.CCPInterface_SageVault_wsVaultBankcard;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event VAULT_BANKCARD_SALECompletedEventHandler VAULT_BANKCARD_SALECompleted;
        
        public event VAULT_BANKCARD_AUTHONLYCompletedEventHandler VAULT_BANKCARD_AUTHONLYCompleted;
        
        public event VAULT_BANKCARD_FORCECompletedEventHandler VAULT_BANKCARD_FORCECompleted;
        
        public event VAULT_BANKCARD_CREDITCompletedEventHandler VAULT_BANKCARD_CREDITCompleted;
        
        public event VAULT_BANKCARD_SALE_CVVCompletedEventHandler VAULT_BANKCARD_SALE_CVVCompleted;
        
        public event VAULT_BANKCARD_AUTHONLY_CVVCompletedEventHandler VAULT_BANKCARD_AUTHONLY_CVVCompleted;
        
        public event VAULT_BANKCARD_SALE_RECURRINGCompletedEventHandler VAULT_BANKCARD_SALE_RECURRINGCompleted;
        
        public event VAULT_BANKCARD_AUTHONLY_RECURRINGCompletedEventHandler VAULT_BANKCARD_AUTHONLY_RECURRINGCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_SALE" +
            "", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_SALE(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            object[] results = this.Invoke("VAULT_BANKCARD_SALE", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_SALEAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            this.VAULT_BANKCARD_SALEAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, null);
        }
        
        public void VAULT_BANKCARD_SALEAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, object userState) {
            if ((this.VAULT_BANKCARD_SALEOperationCompleted == null)) {
                this.VAULT_BANKCARD_SALEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_SALEOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_SALE", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY}, this.VAULT_BANKCARD_SALEOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_SALEOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_SALECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_SALECompleted(this, new VAULT_BANKCARD_SALECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_AUTHO" +
            "NLY", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_AUTHONLY(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            object[] results = this.Invoke("VAULT_BANKCARD_AUTHONLY", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_AUTHONLYAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            this.VAULT_BANKCARD_AUTHONLYAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, null);
        }
        
        public void VAULT_BANKCARD_AUTHONLYAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, object userState) {
            if ((this.VAULT_BANKCARD_AUTHONLYOperationCompleted == null)) {
                this.VAULT_BANKCARD_AUTHONLYOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_AUTHONLYOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_AUTHONLY", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY}, this.VAULT_BANKCARD_AUTHONLYOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_AUTHONLYOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_AUTHONLYCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_AUTHONLYCompleted(this, new VAULT_BANKCARD_AUTHONLYCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_FORCE" +
            "", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_FORCE(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_AUTH, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            object[] results = this.Invoke("VAULT_BANKCARD_FORCE", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_AUTH,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_FORCEAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_AUTH, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            this.VAULT_BANKCARD_FORCEAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_AUTH, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, null);
        }
        
        public void VAULT_BANKCARD_FORCEAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_AUTH, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, object userState) {
            if ((this.VAULT_BANKCARD_FORCEOperationCompleted == null)) {
                this.VAULT_BANKCARD_FORCEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_FORCEOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_FORCE", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_AUTH,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY}, this.VAULT_BANKCARD_FORCEOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_FORCEOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_FORCECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_FORCECompleted(this, new VAULT_BANKCARD_FORCECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_CREDI" +
            "T", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_CREDIT(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            object[] results = this.Invoke("VAULT_BANKCARD_CREDIT", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_CREDITAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY) {
            this.VAULT_BANKCARD_CREDITAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, null);
        }
        
        public void VAULT_BANKCARD_CREDITAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, object userState) {
            if ((this.VAULT_BANKCARD_CREDITOperationCompleted == null)) {
                this.VAULT_BANKCARD_CREDITOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_CREDITOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_CREDIT", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY}, this.VAULT_BANKCARD_CREDITOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_CREDITOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_CREDITCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_CREDITCompleted(this, new VAULT_BANKCARD_CREDITCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_SALE_" +
            "CVV", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_SALE_CVV(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV) {
            object[] results = this.Invoke("VAULT_BANKCARD_SALE_CVV", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_SALE_CVVAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV) {
            this.VAULT_BANKCARD_SALE_CVVAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, C_CVV, null);
        }
        
        public void VAULT_BANKCARD_SALE_CVVAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, object userState) {
            if ((this.VAULT_BANKCARD_SALE_CVVOperationCompleted == null)) {
                this.VAULT_BANKCARD_SALE_CVVOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_SALE_CVVOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_SALE_CVV", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV}, this.VAULT_BANKCARD_SALE_CVVOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_SALE_CVVOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_SALE_CVVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_SALE_CVVCompleted(this, new VAULT_BANKCARD_SALE_CVVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_AUTHO" +
            "NLY_CVV", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_AUTHONLY_CVV(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV) {
            object[] results = this.Invoke("VAULT_BANKCARD_AUTHONLY_CVV", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_AUTHONLY_CVVAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV) {
            this.VAULT_BANKCARD_AUTHONLY_CVVAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, C_CVV, null);
        }
        
        public void VAULT_BANKCARD_AUTHONLY_CVVAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, object userState) {
            if ((this.VAULT_BANKCARD_AUTHONLY_CVVOperationCompleted == null)) {
                this.VAULT_BANKCARD_AUTHONLY_CVVOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_AUTHONLY_CVVOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_AUTHONLY_CVV", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV}, this.VAULT_BANKCARD_AUTHONLY_CVVOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_AUTHONLY_CVVOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_AUTHONLY_CVVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_AUTHONLY_CVVCompleted(this, new VAULT_BANKCARD_AUTHONLY_CVVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_SALE_" +
            "RECURRING", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_SALE_RECURRING(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, string T_RECURRING_PAYMENT) {
            object[] results = this.Invoke("VAULT_BANKCARD_SALE_RECURRING", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV,
                        T_RECURRING_PAYMENT});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_SALE_RECURRINGAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, string T_RECURRING_PAYMENT) {
            this.VAULT_BANKCARD_SALE_RECURRINGAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, C_CVV, T_RECURRING_PAYMENT, null);
        }
        
        public void VAULT_BANKCARD_SALE_RECURRINGAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, string T_RECURRING_PAYMENT, object userState) {
            if ((this.VAULT_BANKCARD_SALE_RECURRINGOperationCompleted == null)) {
                this.VAULT_BANKCARD_SALE_RECURRINGOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_SALE_RECURRINGOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_SALE_RECURRING", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV,
                        T_RECURRING_PAYMENT}, this.VAULT_BANKCARD_SALE_RECURRINGOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_SALE_RECURRINGOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_SALE_RECURRINGCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_SALE_RECURRINGCompleted(this, new VAULT_BANKCARD_SALE_RECURRINGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard/VAULT_BANKCARD_AUTHO" +
            "NLY_RECURRING", RequestNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", ResponseNamespace="https://www.sagepayments.net/web_services/wsVault/wsVaultBankcard", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VAULT_BANKCARD_AUTHONLY_RECURRING(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, string T_RECURRING_PAYMENT) {
            object[] results = this.Invoke("VAULT_BANKCARD_AUTHONLY_RECURRING", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV,
                        T_RECURRING_PAYMENT});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void VAULT_BANKCARD_AUTHONLY_RECURRINGAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, string T_RECURRING_PAYMENT) {
            this.VAULT_BANKCARD_AUTHONLY_RECURRINGAsync(M_ID, M_KEY, C_NAME, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_CUSTOMER_NUMBER, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY, C_CVV, T_RECURRING_PAYMENT, null);
        }
        
        public void VAULT_BANKCARD_AUTHONLY_RECURRINGAsync(string M_ID, string M_KEY, string C_NAME, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_CUSTOMER_NUMBER, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY, string C_CVV, string T_RECURRING_PAYMENT, object userState) {
            if ((this.VAULT_BANKCARD_AUTHONLY_RECURRINGOperationCompleted == null)) {
                this.VAULT_BANKCARD_AUTHONLY_RECURRINGOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVAULT_BANKCARD_AUTHONLY_RECURRINGOperationCompleted);
            }
            this.InvokeAsync("VAULT_BANKCARD_AUTHONLY_RECURRING", new object[] {
                        M_ID,
                        M_KEY,
                        C_NAME,
                        C_ADDRESS,
                        C_CITY,
                        C_STATE,
                        C_ZIP,
                        C_COUNTRY,
                        C_EMAIL,
                        GUID,
                        T_CUSTOMER_NUMBER,
                        T_AMT,
                        T_SHIPPING,
                        T_TAX,
                        T_ORDERNUM,
                        C_TELEPHONE,
                        C_FAX,
                        C_SHIP_NAME,
                        C_SHIP_ADDRESS,
                        C_SHIP_CITY,
                        C_SHIP_STATE,
                        C_SHIP_ZIP,
                        C_SHIP_COUNTRY,
                        C_CVV,
                        T_RECURRING_PAYMENT}, this.VAULT_BANKCARD_AUTHONLY_RECURRINGOperationCompleted, userState);
        }
        
        private void OnVAULT_BANKCARD_AUTHONLY_RECURRINGOperationCompleted(object arg) {
            if ((this.VAULT_BANKCARD_AUTHONLY_RECURRINGCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VAULT_BANKCARD_AUTHONLY_RECURRINGCompleted(this, new VAULT_BANKCARD_AUTHONLY_RECURRINGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
