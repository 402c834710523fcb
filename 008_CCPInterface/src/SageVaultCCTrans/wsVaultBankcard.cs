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
