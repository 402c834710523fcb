/*
 * Makes synchronous SOAP calls to Sage's vault. Card and bank data go in through the insert
 * operations. The expiry update and the delete operation act on an entry named by its GUID. Every
 * method hands its arguments in order to Invoke and casts the first reply element.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace CCPInterface.SageVault
{
    /// <summary>
    /// Client of Sage's vault, which stores cards and bank accounts under a GUID; callers set Url
    /// from the company settings.
    /// </summary>
    [WebServiceBinding(Name = "wsVaultSoap", Namespace = wsVault.ServiceNamespace)]
    public class wsVault : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used as the namespace of the binding, of each request and of each response; it differs
        /// from the other service clients.
        /// </summary>
        private const string ServiceNamespace = "https://www.sagepayments.net/web_services/wsVault/wsVault";
        private const string ActionPrefix = ServiceNamespace + "/";

        /// <summary>
        /// The reply is the DataSet returned by the service; this method does no checking of its
        /// own.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "INSERT_CREDIT_CARD_DATA", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet INSERT_CREDIT_CARD_DATA(string M_ID, string M_KEY, string CARDNUMBER, string EXPIRATION_DATE)
        {
            return (DataSet)this.Invoke("INSERT_CREDIT_CARD_DATA", new object[] { M_ID, M_KEY, CARDNUMBER, EXPIRATION_DATE })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "INSERT_VIRTUAL_CHECK_DATA", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet INSERT_VIRTUAL_CHECK_DATA(string M_ID, string M_KEY, string ROUTING_NUMBER, string ACCOUNT_NUMBER, string C_ACCT_TYPE)
        {
            return (DataSet)this.Invoke("INSERT_VIRTUAL_CHECK_DATA", new object[] { M_ID, M_KEY, ROUTING_NUMBER, ACCOUNT_NUMBER, C_ACCT_TYPE })[0];
        }

        /// <summary>
        /// Changes only the expiration date of the entry with the given GUID.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "UPDATE_CREDIT_CARD_EXPIRATION_DATE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet UPDATE_CREDIT_CARD_EXPIRATION_DATE(string M_ID, string M_KEY, string GUID, string EXPIRATION_DATE)
        {
            return (DataSet)this.Invoke("UPDATE_CREDIT_CARD_EXPIRATION_DATE", new object[] { M_ID, M_KEY, GUID, EXPIRATION_DATE })[0];
        }

        /// <summary>
        /// Unlike the other operations, the reply is cast to bool.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "DELETE_DATA", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool DELETE_DATA(string M_ID, string M_KEY, string GUID)
        {
            // A null first element makes this unboxing throw NullReferenceException rather than
            // return false.
            return (bool)this.Invoke("DELETE_DATA", new object[] { M_ID, M_KEY, GUID })[0];
        }
    }
}
