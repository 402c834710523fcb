/*
 * Makes synchronous SOAP calls to Sage's follow-up transaction operations. Each method passes its
 * arguments, in declared order, to Invoke. Invoke sends a document-literal wrapped request, and
 * the method casts the first element of the reply to a DataSet. All values are sent as strings, so
 * callers format amounts and codes before calling.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace CCPInterface.SageTrans
{
    /// <summary>
    /// Client of Sage's follow-up transactions (capture, credit and void by reference, and ACH
    /// sales on an account entered by hand); callers set Url from the company settings.
    /// </summary>
    [WebServiceBinding(Name = "TRANSACTION_PROCESSINGSoap", Namespace = TRANSACTION_PROCESSING.ServiceNamespace)]
    public class TRANSACTION_PROCESSING : SoapHttpClientProtocol
    {
        /// <summary>
        /// This value is the binding namespace and the request and response namespace for every
        /// operation; changing it changes the XML namespace of every element sent.
        /// </summary>
        private const string ServiceNamespace = "https://www.sagepayments.net/web_services/vterm_extensions/TRANSACTION_PROCESSING";
        /// <summary>
        /// The SOAPAction for each call is this prefix plus the operation name, for example the
        /// namespace followed by "/BANKCARD_VOID".
        /// </summary>
        private const string ActionPrefix = ServiceNamespace + "/";

        /// <summary>
        /// Invoke finds this method's attributes by the name string, so the string must match the
        /// C# method name. Wrapped style puts each argument in a child element named after its
        /// parameter.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "BANKCARD_PRIOR_AUTH_SALE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet BANKCARD_PRIOR_AUTH_SALE(string M_ID, string M_KEY, string T_AMT, string T_SHIPPING, string T_TAX, string T_AUTH, string T_REFERENCE)
        {
            // The argument array must list values in the same order as the parameters, because
            // Invoke maps them by position.
            return (DataSet)this.Invoke("BANKCARD_PRIOR_AUTH_SALE", new object[] { M_ID, M_KEY, T_AMT, T_SHIPPING, T_TAX, T_AUTH, T_REFERENCE })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "BANKCARD_CREDIT", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet BANKCARD_CREDIT(string M_ID, string M_KEY, string T_AMT, string T_REFERENCE)
        {
            return (DataSet)this.Invoke("BANKCARD_CREDIT", new object[] { M_ID, M_KEY, T_AMT, T_REFERENCE })[0];
        }

        /// <summary>
        /// A void needs only the merchant credentials and the reference of the earlier transaction;
        /// no amount is sent.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "BANKCARD_VOID", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet BANKCARD_VOID(string M_ID, string M_KEY, string T_REFERENCE)
        {
            return (DataSet)this.Invoke("BANKCARD_VOID", new object[] { M_ID, M_KEY, T_REFERENCE })[0];
        }

        /// <summary>
        /// Takes the routing and account numbers directly in C_RTE, C_ACCT and C_ACCT_TYPE instead
        /// of a vault GUID; there are 29 parameters, all strings.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "VIRTUAL_CHECK_CCD_SALE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIRTUAL_CHECK_CCD_SALE(string M_ID, string M_KEY, string C_ORIGINATOR_ID, string C_EIN, string C_FIRST_NAME, string C_MIDDLE_INITIAL, string C_LAST_NAME, string C_SUFFIX, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string C_RTE, string C_ACCT, string C_ACCT_TYPE, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY)
        {
            // An array of the wrong length or order sends values under the wrong element names
            // without any error here.
            return (DataSet)this.Invoke("VIRTUAL_CHECK_CCD_SALE", new object[] { M_ID, M_KEY, C_ORIGINATOR_ID, C_EIN, C_FIRST_NAME, C_MIDDLE_INITIAL, C_LAST_NAME, C_SUFFIX, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, C_RTE, C_ACCT, C_ACCT_TYPE, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY })[0];
        }

        /// <summary>
        /// Credits an earlier check transaction by its reference, for the given amount.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "VIRTUAL_CHECK_CREDIT_BY_REFERENCE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIRTUAL_CHECK_CREDIT_BY_REFERENCE(string M_ID, string M_KEY, string T_AMT, string T_REFERENCE)
        {
            return (DataSet)this.Invoke("VIRTUAL_CHECK_CREDIT_BY_REFERENCE", new object[] { M_ID, M_KEY, T_AMT, T_REFERENCE })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "VIRTUAL_CHECK_VOID", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIRTUAL_CHECK_VOID(string M_ID, string M_KEY, string T_REFERENCE)
        {
            return (DataSet)this.Invoke("VIRTUAL_CHECK_VOID", new object[] { M_ID, M_KEY, T_REFERENCE })[0];
        }
    }
}
