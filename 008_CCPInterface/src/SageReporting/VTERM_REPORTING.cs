using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace CCPInterface.SageReporting
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "VTERM_REPORTINGSoap", Namespace = VTERM_REPORTING.ServiceNamespace)]
    public class VTERM_REPORTING : SoapHttpClientProtocol
    {
        private const string ServiceNamespace = "https://www.sagepayments.net/web_services/vterm_extensions/REPORTING";
        private const string ActionPrefix = ServiceNamespace + "/";

        private bool useDefaultCredentialsSetExplicitly;

        public VTERM_REPORTING()
        {
            this.Url = CCPInterface.Properties.Settings.Default.CCPInterface_SageReporting_VTERM_REPORTING;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                    && !this.useDefaultCredentialsSetExplicitly
                    && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        #region VIEW_CURRENT_BATCH_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_CURRENT_BATCH_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_CURRENT_BATCH_LISTING(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_CURRENT_BATCH_LISTING", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_BANKCARD_TRANSACTION_DETAIL

        [SoapDocumentMethod(ActionPrefix + "VIEW_BANKCARD_TRANSACTION_DETAIL", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_BANKCARD_TRANSACTION_DETAIL(string M_ID, string M_KEY, string REFERENCE)
        {
            object[] results = this.Invoke("VIEW_BANKCARD_TRANSACTION_DETAIL", new object[] { M_ID, M_KEY, REFERENCE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL(string M_ID, string M_KEY, string REFERENCE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL", new object[] { M_ID, M_KEY, REFERENCE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_SETTLED_BATCH_SUMMARY

        [SoapDocumentMethod(ActionPrefix + "VIEW_SETTLED_BATCH_SUMMARY", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_SETTLED_BATCH_SUMMARY(string M_ID, string M_KEY, string START_DATE, string END_DATE, bool INCLUDE_BANKCARD, bool INCLUDE_VIRTUAL_CHECK)
        {
            object[] results = this.Invoke("VIEW_SETTLED_BATCH_SUMMARY", new object[] { M_ID, M_KEY, START_DATE, END_DATE, INCLUDE_BANKCARD, INCLUDE_VIRTUAL_CHECK });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_SETTLED_BATCH_SUMMARY_90

        [SoapDocumentMethod(ActionPrefix + "VIEW_SETTLED_BATCH_SUMMARY_90", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_SETTLED_BATCH_SUMMARY_90(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_SETTLED_BATCH_SUMMARY_90", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_BANKCARD_SETTLED_BATCH_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_BANKCARD_SETTLED_BATCH_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_BANKCARD_SETTLED_BATCH_LISTING(string M_ID, string M_KEY, string BATCH_REFERENCE)
        {
            object[] results = this.Invoke("VIEW_BANKCARD_SETTLED_BATCH_LISTING", new object[] { M_ID, M_KEY, BATCH_REFERENCE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING(string M_ID, string M_KEY, string BATCH_REFERENCE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING", new object[] { M_ID, M_KEY, BATCH_REFERENCE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_REJECTS

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_REJECTS", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_REJECTS(string M_ID, string M_KEY, string REJECT_DATE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_REJECTS", new object[] { M_ID, M_KEY, REJECT_DATE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_REPAYMENTS_30

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_REPAYMENTS_30", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_REPAYMENTS_30(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_REPAYMENTS_30", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        #endregion

        #region BASIC_TRANSACTION_SEARCH_100

        [SoapDocumentMethod(ActionPrefix + "BASIC_TRANSACTION_SEARCH_100", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet BASIC_TRANSACTION_SEARCH_100(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE)
        {
            object[] results = this.Invoke("BASIC_TRANSACTION_SEARCH_100", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE });
            return (DataSet)results[0];
        }

        #endregion

        #region ADVANCED_TRANSACTION_SEARCH_100

        [SoapDocumentMethod(ActionPrefix + "ADVANCED_TRANSACTION_SEARCH_100", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet ADVANCED_TRANSACTION_SEARCH_100(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE)
        {
            object[] results = this.Invoke("ADVANCED_TRANSACTION_SEARCH_100", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE });
            return (DataSet)results[0];
        }

        #endregion

        #region TRANSACTION_STATUS_CHANGED_SEARCH

        [SoapDocumentMethod(ActionPrefix + "TRANSACTION_STATUS_CHANGED_SEARCH", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet TRANSACTION_STATUS_CHANGED_SEARCH(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE)
        {
            object[] results = this.Invoke("TRANSACTION_STATUS_CHANGED_SEARCH", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE(string M_ID, string M_KEY, string START_DATE, string END_DATE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE", new object[] { M_ID, M_KEY, START_DATE, END_DATE });
            return (DataSet)results[0];
        }

        #endregion

        #region VIEW_MERCHANT_INFO

        [SoapDocumentMethod(ActionPrefix + "VIEW_MERCHANT_INFO", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_MERCHANT_INFO(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_MERCHANT_INFO", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        #endregion

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url == string.Empty)
            {
                return false;
            }

            Uri uri = new Uri(url);
            return uri.Port >= 1024
                && string.Compare(uri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
