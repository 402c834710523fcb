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

        private SendOrPostCallback VIEW_CURRENT_BATCH_LISTINGOperationCompleted;
        private SendOrPostCallback VIEW_BANKCARD_TRANSACTION_DETAILOperationCompleted;
        private SendOrPostCallback VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILOperationCompleted;
        private SendOrPostCallback VIEW_SETTLED_BATCH_SUMMARYOperationCompleted;
        private SendOrPostCallback VIEW_SETTLED_BATCH_SUMMARY_90OperationCompleted;
        private SendOrPostCallback VIEW_BANKCARD_SETTLED_BATCH_LISTINGOperationCompleted;
        private SendOrPostCallback VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGOperationCompleted;
        private SendOrPostCallback VIEW_VIRTUAL_CHECK_REJECTSOperationCompleted;
        private SendOrPostCallback VIEW_VIRTUAL_CHECK_REPAYMENTS_30OperationCompleted;
        private SendOrPostCallback VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGOperationCompleted;
        private SendOrPostCallback BASIC_TRANSACTION_SEARCH_100OperationCompleted;
        private SendOrPostCallback ADVANCED_TRANSACTION_SEARCH_100OperationCompleted;
        private SendOrPostCallback TRANSACTION_STATUS_CHANGED_SEARCHOperationCompleted;
        private SendOrPostCallback VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEOperationCompleted;
        private SendOrPostCallback VIEW_MERCHANT_INFOOperationCompleted;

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

        public event VIEW_CURRENT_BATCH_LISTINGCompletedEventHandler VIEW_CURRENT_BATCH_LISTINGCompleted;
        public event VIEW_BANKCARD_TRANSACTION_DETAILCompletedEventHandler VIEW_BANKCARD_TRANSACTION_DETAILCompleted;
        public event VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompletedEventHandler VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompleted;
        public event VIEW_SETTLED_BATCH_SUMMARYCompletedEventHandler VIEW_SETTLED_BATCH_SUMMARYCompleted;
        public event VIEW_SETTLED_BATCH_SUMMARY_90CompletedEventHandler VIEW_SETTLED_BATCH_SUMMARY_90Completed;
        public event VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompletedEventHandler VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompleted;
        public event VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompletedEventHandler VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompleted;
        public event VIEW_VIRTUAL_CHECK_REJECTSCompletedEventHandler VIEW_VIRTUAL_CHECK_REJECTSCompleted;
        public event VIEW_VIRTUAL_CHECK_REPAYMENTS_30CompletedEventHandler VIEW_VIRTUAL_CHECK_REPAYMENTS_30Completed;
        public event VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompletedEventHandler VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompleted;
        public event BASIC_TRANSACTION_SEARCH_100CompletedEventHandler BASIC_TRANSACTION_SEARCH_100Completed;
        public event ADVANCED_TRANSACTION_SEARCH_100CompletedEventHandler ADVANCED_TRANSACTION_SEARCH_100Completed;
        public event TRANSACTION_STATUS_CHANGED_SEARCHCompletedEventHandler TRANSACTION_STATUS_CHANGED_SEARCHCompleted;
        public event VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompletedEventHandler VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompleted;
        public event VIEW_MERCHANT_INFOCompletedEventHandler VIEW_MERCHANT_INFOCompleted;

        #region VIEW_CURRENT_BATCH_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_CURRENT_BATCH_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_CURRENT_BATCH_LISTING(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_CURRENT_BATCH_LISTING", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        public void VIEW_CURRENT_BATCH_LISTINGAsync(string M_ID, string M_KEY)
        {
            this.VIEW_CURRENT_BATCH_LISTINGAsync(M_ID, M_KEY, null);
        }

        public void VIEW_CURRENT_BATCH_LISTINGAsync(string M_ID, string M_KEY, object userState)
        {
            if (this.VIEW_CURRENT_BATCH_LISTINGOperationCompleted == null)
            {
                this.VIEW_CURRENT_BATCH_LISTINGOperationCompleted = new SendOrPostCallback(this.OnVIEW_CURRENT_BATCH_LISTINGOperationCompleted);
            }
            this.InvokeAsync("VIEW_CURRENT_BATCH_LISTING", new object[] { M_ID, M_KEY }, this.VIEW_CURRENT_BATCH_LISTINGOperationCompleted, userState);
        }

        private void OnVIEW_CURRENT_BATCH_LISTINGOperationCompleted(object arg)
        {
            if (this.VIEW_CURRENT_BATCH_LISTINGCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_CURRENT_BATCH_LISTINGCompleted(this, new VIEW_CURRENT_BATCH_LISTINGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_BANKCARD_TRANSACTION_DETAIL

        [SoapDocumentMethod(ActionPrefix + "VIEW_BANKCARD_TRANSACTION_DETAIL", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_BANKCARD_TRANSACTION_DETAIL(string M_ID, string M_KEY, string REFERENCE)
        {
            object[] results = this.Invoke("VIEW_BANKCARD_TRANSACTION_DETAIL", new object[] { M_ID, M_KEY, REFERENCE });
            return (DataSet)results[0];
        }

        public void VIEW_BANKCARD_TRANSACTION_DETAILAsync(string M_ID, string M_KEY, string REFERENCE)
        {
            this.VIEW_BANKCARD_TRANSACTION_DETAILAsync(M_ID, M_KEY, REFERENCE, null);
        }

        public void VIEW_BANKCARD_TRANSACTION_DETAILAsync(string M_ID, string M_KEY, string REFERENCE, object userState)
        {
            if (this.VIEW_BANKCARD_TRANSACTION_DETAILOperationCompleted == null)
            {
                this.VIEW_BANKCARD_TRANSACTION_DETAILOperationCompleted = new SendOrPostCallback(this.OnVIEW_BANKCARD_TRANSACTION_DETAILOperationCompleted);
            }
            this.InvokeAsync("VIEW_BANKCARD_TRANSACTION_DETAIL", new object[] { M_ID, M_KEY, REFERENCE }, this.VIEW_BANKCARD_TRANSACTION_DETAILOperationCompleted, userState);
        }

        private void OnVIEW_BANKCARD_TRANSACTION_DETAILOperationCompleted(object arg)
        {
            if (this.VIEW_BANKCARD_TRANSACTION_DETAILCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_BANKCARD_TRANSACTION_DETAILCompleted(this, new VIEW_BANKCARD_TRANSACTION_DETAILCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL(string M_ID, string M_KEY, string REFERENCE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL", new object[] { M_ID, M_KEY, REFERENCE });
            return (DataSet)results[0];
        }

        public void VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILAsync(string M_ID, string M_KEY, string REFERENCE)
        {
            this.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILAsync(M_ID, M_KEY, REFERENCE, null);
        }

        public void VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILAsync(string M_ID, string M_KEY, string REFERENCE, object userState)
        {
            if (this.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILOperationCompleted == null)
            {
                this.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILOperationCompleted = new SendOrPostCallback(this.OnVIEW_VIRTUAL_CHECK_TRANSACTION_DETAILOperationCompleted);
            }
            this.InvokeAsync("VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL", new object[] { M_ID, M_KEY, REFERENCE }, this.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILOperationCompleted, userState);
        }

        private void OnVIEW_VIRTUAL_CHECK_TRANSACTION_DETAILOperationCompleted(object arg)
        {
            if (this.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompleted(this, new VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_SETTLED_BATCH_SUMMARY

        [SoapDocumentMethod(ActionPrefix + "VIEW_SETTLED_BATCH_SUMMARY", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_SETTLED_BATCH_SUMMARY(string M_ID, string M_KEY, string START_DATE, string END_DATE, bool INCLUDE_BANKCARD, bool INCLUDE_VIRTUAL_CHECK)
        {
            object[] results = this.Invoke("VIEW_SETTLED_BATCH_SUMMARY", new object[] { M_ID, M_KEY, START_DATE, END_DATE, INCLUDE_BANKCARD, INCLUDE_VIRTUAL_CHECK });
            return (DataSet)results[0];
        }

        public void VIEW_SETTLED_BATCH_SUMMARYAsync(string M_ID, string M_KEY, string START_DATE, string END_DATE, bool INCLUDE_BANKCARD, bool INCLUDE_VIRTUAL_CHECK)
        {
            this.VIEW_SETTLED_BATCH_SUMMARYAsync(M_ID, M_KEY, START_DATE, END_DATE, INCLUDE_BANKCARD, INCLUDE_VIRTUAL_CHECK, null);
        }

        public void VIEW_SETTLED_BATCH_SUMMARYAsync(string M_ID, string M_KEY, string START_DATE, string END_DATE, bool INCLUDE_BANKCARD, bool INCLUDE_VIRTUAL_CHECK, object userState)
        {
            if (this.VIEW_SETTLED_BATCH_SUMMARYOperationCompleted == null)
            {
                this.VIEW_SETTLED_BATCH_SUMMARYOperationCompleted = new SendOrPostCallback(this.OnVIEW_SETTLED_BATCH_SUMMARYOperationCompleted);
            }
            this.InvokeAsync("VIEW_SETTLED_BATCH_SUMMARY", new object[] { M_ID, M_KEY, START_DATE, END_DATE, INCLUDE_BANKCARD, INCLUDE_VIRTUAL_CHECK }, this.VIEW_SETTLED_BATCH_SUMMARYOperationCompleted, userState);
        }

        private void OnVIEW_SETTLED_BATCH_SUMMARYOperationCompleted(object arg)
        {
            if (this.VIEW_SETTLED_BATCH_SUMMARYCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_SETTLED_BATCH_SUMMARYCompleted(this, new VIEW_SETTLED_BATCH_SUMMARYCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_SETTLED_BATCH_SUMMARY_90

        [SoapDocumentMethod(ActionPrefix + "VIEW_SETTLED_BATCH_SUMMARY_90", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_SETTLED_BATCH_SUMMARY_90(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_SETTLED_BATCH_SUMMARY_90", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        public void VIEW_SETTLED_BATCH_SUMMARY_90Async(string M_ID, string M_KEY)
        {
            this.VIEW_SETTLED_BATCH_SUMMARY_90Async(M_ID, M_KEY, null);
        }

        public void VIEW_SETTLED_BATCH_SUMMARY_90Async(string M_ID, string M_KEY, object userState)
        {
            if (this.VIEW_SETTLED_BATCH_SUMMARY_90OperationCompleted == null)
            {
                this.VIEW_SETTLED_BATCH_SUMMARY_90OperationCompleted = new SendOrPostCallback(this.OnVIEW_SETTLED_BATCH_SUMMARY_90OperationCompleted);
            }
            this.InvokeAsync("VIEW_SETTLED_BATCH_SUMMARY_90", new object[] { M_ID, M_KEY }, this.VIEW_SETTLED_BATCH_SUMMARY_90OperationCompleted, userState);
        }

        private void OnVIEW_SETTLED_BATCH_SUMMARY_90OperationCompleted(object arg)
        {
            if (this.VIEW_SETTLED_BATCH_SUMMARY_90Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_SETTLED_BATCH_SUMMARY_90Completed(this, new VIEW_SETTLED_BATCH_SUMMARY_90CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_BANKCARD_SETTLED_BATCH_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_BANKCARD_SETTLED_BATCH_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_BANKCARD_SETTLED_BATCH_LISTING(string M_ID, string M_KEY, string BATCH_REFERENCE)
        {
            object[] results = this.Invoke("VIEW_BANKCARD_SETTLED_BATCH_LISTING", new object[] { M_ID, M_KEY, BATCH_REFERENCE });
            return (DataSet)results[0];
        }

        public void VIEW_BANKCARD_SETTLED_BATCH_LISTINGAsync(string M_ID, string M_KEY, string BATCH_REFERENCE)
        {
            this.VIEW_BANKCARD_SETTLED_BATCH_LISTINGAsync(M_ID, M_KEY, BATCH_REFERENCE, null);
        }

        public void VIEW_BANKCARD_SETTLED_BATCH_LISTINGAsync(string M_ID, string M_KEY, string BATCH_REFERENCE, object userState)
        {
            if (this.VIEW_BANKCARD_SETTLED_BATCH_LISTINGOperationCompleted == null)
            {
                this.VIEW_BANKCARD_SETTLED_BATCH_LISTINGOperationCompleted = new SendOrPostCallback(this.OnVIEW_BANKCARD_SETTLED_BATCH_LISTINGOperationCompleted);
            }
            this.InvokeAsync("VIEW_BANKCARD_SETTLED_BATCH_LISTING", new object[] { M_ID, M_KEY, BATCH_REFERENCE }, this.VIEW_BANKCARD_SETTLED_BATCH_LISTINGOperationCompleted, userState);
        }

        private void OnVIEW_BANKCARD_SETTLED_BATCH_LISTINGOperationCompleted(object arg)
        {
            if (this.VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompleted(this, new VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING(string M_ID, string M_KEY, string BATCH_REFERENCE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING", new object[] { M_ID, M_KEY, BATCH_REFERENCE });
            return (DataSet)results[0];
        }

        public void VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGAsync(string M_ID, string M_KEY, string BATCH_REFERENCE)
        {
            this.VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGAsync(M_ID, M_KEY, BATCH_REFERENCE, null);
        }

        public void VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGAsync(string M_ID, string M_KEY, string BATCH_REFERENCE, object userState)
        {
            if (this.VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGOperationCompleted == null)
            {
                this.VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGOperationCompleted = new SendOrPostCallback(this.OnVIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGOperationCompleted);
            }
            this.InvokeAsync("VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTING", new object[] { M_ID, M_KEY, BATCH_REFERENCE }, this.VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGOperationCompleted, userState);
        }

        private void OnVIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGOperationCompleted(object arg)
        {
            if (this.VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompleted(this, new VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_REJECTS

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_REJECTS", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_REJECTS(string M_ID, string M_KEY, string REJECT_DATE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_REJECTS", new object[] { M_ID, M_KEY, REJECT_DATE });
            return (DataSet)results[0];
        }

        public void VIEW_VIRTUAL_CHECK_REJECTSAsync(string M_ID, string M_KEY, string REJECT_DATE)
        {
            this.VIEW_VIRTUAL_CHECK_REJECTSAsync(M_ID, M_KEY, REJECT_DATE, null);
        }

        public void VIEW_VIRTUAL_CHECK_REJECTSAsync(string M_ID, string M_KEY, string REJECT_DATE, object userState)
        {
            if (this.VIEW_VIRTUAL_CHECK_REJECTSOperationCompleted == null)
            {
                this.VIEW_VIRTUAL_CHECK_REJECTSOperationCompleted = new SendOrPostCallback(this.OnVIEW_VIRTUAL_CHECK_REJECTSOperationCompleted);
            }
            this.InvokeAsync("VIEW_VIRTUAL_CHECK_REJECTS", new object[] { M_ID, M_KEY, REJECT_DATE }, this.VIEW_VIRTUAL_CHECK_REJECTSOperationCompleted, userState);
        }

        private void OnVIEW_VIRTUAL_CHECK_REJECTSOperationCompleted(object arg)
        {
            if (this.VIEW_VIRTUAL_CHECK_REJECTSCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_VIRTUAL_CHECK_REJECTSCompleted(this, new VIEW_VIRTUAL_CHECK_REJECTSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_REPAYMENTS_30

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_REPAYMENTS_30", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_REPAYMENTS_30(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_REPAYMENTS_30", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        public void VIEW_VIRTUAL_CHECK_REPAYMENTS_30Async(string M_ID, string M_KEY)
        {
            this.VIEW_VIRTUAL_CHECK_REPAYMENTS_30Async(M_ID, M_KEY, null);
        }

        public void VIEW_VIRTUAL_CHECK_REPAYMENTS_30Async(string M_ID, string M_KEY, object userState)
        {
            if (this.VIEW_VIRTUAL_CHECK_REPAYMENTS_30OperationCompleted == null)
            {
                this.VIEW_VIRTUAL_CHECK_REPAYMENTS_30OperationCompleted = new SendOrPostCallback(this.OnVIEW_VIRTUAL_CHECK_REPAYMENTS_30OperationCompleted);
            }
            this.InvokeAsync("VIEW_VIRTUAL_CHECK_REPAYMENTS_30", new object[] { M_ID, M_KEY }, this.VIEW_VIRTUAL_CHECK_REPAYMENTS_30OperationCompleted, userState);
        }

        private void OnVIEW_VIRTUAL_CHECK_REPAYMENTS_30OperationCompleted(object arg)
        {
            if (this.VIEW_VIRTUAL_CHECK_REPAYMENTS_30Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_VIRTUAL_CHECK_REPAYMENTS_30Completed(this, new VIEW_VIRTUAL_CHECK_REPAYMENTS_30CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        public void VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGAsync(string M_ID, string M_KEY)
        {
            this.VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGAsync(M_ID, M_KEY, null);
        }

        public void VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGAsync(string M_ID, string M_KEY, object userState)
        {
            if (this.VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGOperationCompleted == null)
            {
                this.VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGOperationCompleted = new SendOrPostCallback(this.OnVIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGOperationCompleted);
            }
            this.InvokeAsync("VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTING", new object[] { M_ID, M_KEY }, this.VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGOperationCompleted, userState);
        }

        private void OnVIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGOperationCompleted(object arg)
        {
            if (this.VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompleted(this, new VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region BASIC_TRANSACTION_SEARCH_100

        [SoapDocumentMethod(ActionPrefix + "BASIC_TRANSACTION_SEARCH_100", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet BASIC_TRANSACTION_SEARCH_100(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE)
        {
            object[] results = this.Invoke("BASIC_TRANSACTION_SEARCH_100", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE });
            return (DataSet)results[0];
        }

        public void BASIC_TRANSACTION_SEARCH_100Async(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE)
        {
            this.BASIC_TRANSACTION_SEARCH_100Async(M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, null);
        }

        public void BASIC_TRANSACTION_SEARCH_100Async(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, object userState)
        {
            if (this.BASIC_TRANSACTION_SEARCH_100OperationCompleted == null)
            {
                this.BASIC_TRANSACTION_SEARCH_100OperationCompleted = new SendOrPostCallback(this.OnBASIC_TRANSACTION_SEARCH_100OperationCompleted);
            }
            this.InvokeAsync("BASIC_TRANSACTION_SEARCH_100", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE }, this.BASIC_TRANSACTION_SEARCH_100OperationCompleted, userState);
        }

        private void OnBASIC_TRANSACTION_SEARCH_100OperationCompleted(object arg)
        {
            if (this.BASIC_TRANSACTION_SEARCH_100Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.BASIC_TRANSACTION_SEARCH_100Completed(this, new BASIC_TRANSACTION_SEARCH_100CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region ADVANCED_TRANSACTION_SEARCH_100

        [SoapDocumentMethod(ActionPrefix + "ADVANCED_TRANSACTION_SEARCH_100", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet ADVANCED_TRANSACTION_SEARCH_100(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE)
        {
            object[] results = this.Invoke("ADVANCED_TRANSACTION_SEARCH_100", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE });
            return (DataSet)results[0];
        }

        public void ADVANCED_TRANSACTION_SEARCH_100Async(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE)
        {
            this.ADVANCED_TRANSACTION_SEARCH_100Async(M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE, null);
        }

        public void ADVANCED_TRANSACTION_SEARCH_100Async(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE, object userState)
        {
            if (this.ADVANCED_TRANSACTION_SEARCH_100OperationCompleted == null)
            {
                this.ADVANCED_TRANSACTION_SEARCH_100OperationCompleted = new SendOrPostCallback(this.OnADVANCED_TRANSACTION_SEARCH_100OperationCompleted);
            }
            this.InvokeAsync("ADVANCED_TRANSACTION_SEARCH_100", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE }, this.ADVANCED_TRANSACTION_SEARCH_100OperationCompleted, userState);
        }

        private void OnADVANCED_TRANSACTION_SEARCH_100OperationCompleted(object arg)
        {
            if (this.ADVANCED_TRANSACTION_SEARCH_100Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.ADVANCED_TRANSACTION_SEARCH_100Completed(this, new ADVANCED_TRANSACTION_SEARCH_100CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region TRANSACTION_STATUS_CHANGED_SEARCH

        [SoapDocumentMethod(ActionPrefix + "TRANSACTION_STATUS_CHANGED_SEARCH", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet TRANSACTION_STATUS_CHANGED_SEARCH(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE)
        {
            object[] results = this.Invoke("TRANSACTION_STATUS_CHANGED_SEARCH", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE });
            return (DataSet)results[0];
        }

        public void TRANSACTION_STATUS_CHANGED_SEARCHAsync(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE)
        {
            this.TRANSACTION_STATUS_CHANGED_SEARCHAsync(M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE, null);
        }

        public void TRANSACTION_STATUS_CHANGED_SEARCHAsync(string M_ID, string M_KEY, string CUSTOMER_NAME, string AMOUNT, string START_DATE, string END_DATE, string ORDER_NUMBER, string REFERENCE, object userState)
        {
            if (this.TRANSACTION_STATUS_CHANGED_SEARCHOperationCompleted == null)
            {
                this.TRANSACTION_STATUS_CHANGED_SEARCHOperationCompleted = new SendOrPostCallback(this.OnTRANSACTION_STATUS_CHANGED_SEARCHOperationCompleted);
            }
            this.InvokeAsync("TRANSACTION_STATUS_CHANGED_SEARCH", new object[] { M_ID, M_KEY, CUSTOMER_NAME, AMOUNT, START_DATE, END_DATE, ORDER_NUMBER, REFERENCE }, this.TRANSACTION_STATUS_CHANGED_SEARCHOperationCompleted, userState);
        }

        private void OnTRANSACTION_STATUS_CHANGED_SEARCHOperationCompleted(object arg)
        {
            if (this.TRANSACTION_STATUS_CHANGED_SEARCHCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.TRANSACTION_STATUS_CHANGED_SEARCHCompleted(this, new TRANSACTION_STATUS_CHANGED_SEARCHCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE

        [SoapDocumentMethod(ActionPrefix + "VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE(string M_ID, string M_KEY, string START_DATE, string END_DATE)
        {
            object[] results = this.Invoke("VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE", new object[] { M_ID, M_KEY, START_DATE, END_DATE });
            return (DataSet)results[0];
        }

        public void VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEAsync(string M_ID, string M_KEY, string START_DATE, string END_DATE)
        {
            this.VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEAsync(M_ID, M_KEY, START_DATE, END_DATE, null);
        }

        public void VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEAsync(string M_ID, string M_KEY, string START_DATE, string END_DATE, object userState)
        {
            if (this.VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEOperationCompleted == null)
            {
                this.VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEOperationCompleted = new SendOrPostCallback(this.OnVIEW_VIRTUAL_CHECK_REJECTS_BY_DATEOperationCompleted);
            }
            this.InvokeAsync("VIEW_VIRTUAL_CHECK_REJECTS_BY_DATE", new object[] { M_ID, M_KEY, START_DATE, END_DATE }, this.VIEW_VIRTUAL_CHECK_REJECTS_BY_DATEOperationCompleted, userState);
        }

        private void OnVIEW_VIRTUAL_CHECK_REJECTS_BY_DATEOperationCompleted(object arg)
        {
            if (this.VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompleted(this, new VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        #endregion

        #region VIEW_MERCHANT_INFO

        [SoapDocumentMethod(ActionPrefix + "VIEW_MERCHANT_INFO", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIEW_MERCHANT_INFO(string M_ID, string M_KEY)
        {
            object[] results = this.Invoke("VIEW_MERCHANT_INFO", new object[] { M_ID, M_KEY });
            return (DataSet)results[0];
        }

        public void VIEW_MERCHANT_INFOAsync(string M_ID, string M_KEY)
        {
            this.VIEW_MERCHANT_INFOAsync(M_ID, M_KEY, null);
        }

        public void VIEW_MERCHANT_INFOAsync(string M_ID, string M_KEY, object userState)
        {
            if (this.VIEW_MERCHANT_INFOOperationCompleted == null)
            {
                this.VIEW_MERCHANT_INFOOperationCompleted = new SendOrPostCallback(this.OnVIEW_MERCHANT_INFOOperationCompleted);
            }
            this.InvokeAsync("VIEW_MERCHANT_INFO", new object[] { M_ID, M_KEY }, this.VIEW_MERCHANT_INFOOperationCompleted, userState);
        }

        private void OnVIEW_MERCHANT_INFOOperationCompleted(object arg)
        {
            if (this.VIEW_MERCHANT_INFOCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.VIEW_MERCHANT_INFOCompleted(this, new VIEW_MERCHANT_INFOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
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
