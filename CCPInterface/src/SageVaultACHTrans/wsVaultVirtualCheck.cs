/*
 * Makes synchronous SOAP calls that charge or credit a bank account already stored in the vault.
 * The account is named by GUID instead of routing and account numbers. Each method passes its
 * arguments in order to Invoke and casts the first reply element to a DataSet.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace CCPInterface.SageVaultACHTrans
{
    /// <summary>
    /// Client of Sage's ACH (virtual check) charges on a vaulted bank account; callers set Url
    /// from the company settings.
    /// </summary>
    [WebServiceBinding(Name = "wsVaultVirtualCheckSoap", Namespace = wsVaultVirtualCheck.ServiceNamespace)]
    public class wsVaultVirtualCheck : SoapHttpClientProtocol
    {
        /// <summary>
        /// A different namespace from the transaction client, so its VIRTUAL_CHECK_CCD_SALE is a
        /// separate operation with its own argument list.
        /// </summary>
        private const string ServiceNamespace = "https://www.sagepayments.net/web_services/wsVault/wsVaultVirtualCheck";
        /// <summary>
        /// The SOAPAction is this prefix plus the operation name.
        /// </summary>
        private const string ActionPrefix = ServiceNamespace + "/";

        /// <summary>
        /// Where the direct sale takes routing and account fields, this one takes C_DL_NUMBER and
        /// GUID; there are 28 parameters in all.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "VIRTUAL_CHECK_CCD_SALE", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIRTUAL_CHECK_CCD_SALE(string M_ID, string M_KEY, string C_ORIGINATOR_ID, string C_EIN, string C_FIRST_NAME, string C_MIDDLE_INITIAL, string C_LAST_NAME, string C_SUFFIX, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string C_DL_NUMBER, string GUID, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY)
        {
            // Values are mapped to parameters by position, so this array must follow the parameter
            // list exactly.
            return (DataSet)this.Invoke("VIRTUAL_CHECK_CCD_SALE", new object[] { M_ID, M_KEY, C_ORIGINATOR_ID, C_EIN, C_FIRST_NAME, C_MIDDLE_INITIAL, C_LAST_NAME, C_SUFFIX, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, C_DL_NUMBER, GUID, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY })[0];
        }

        /// <summary>
        /// The credit takes the vault GUID but no C_DL_NUMBER, so it has 27 parameters, one fewer
        /// than the sale.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "VIRTUAL_CHECK_CCD_CREDIT", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet VIRTUAL_CHECK_CCD_CREDIT(string M_ID, string M_KEY, string C_ORIGINATOR_ID, string C_EIN, string C_FIRST_NAME, string C_MIDDLE_INITIAL, string C_LAST_NAME, string C_SUFFIX, string C_ADDRESS, string C_CITY, string C_STATE, string C_ZIP, string C_COUNTRY, string C_EMAIL, string GUID, string T_AMT, string T_SHIPPING, string T_TAX, string T_ORDERNUM, string C_TELEPHONE, string C_FAX, string C_SHIP_NAME, string C_SHIP_ADDRESS, string C_SHIP_CITY, string C_SHIP_STATE, string C_SHIP_ZIP, string C_SHIP_COUNTRY)
        {
            // The reply's first element is cast to a DataSet; an element of another type throws
            // InvalidCastException.
            return (DataSet)this.Invoke("VIRTUAL_CHECK_CCD_CREDIT", new object[] { M_ID, M_KEY, C_ORIGINATOR_ID, C_EIN, C_FIRST_NAME, C_MIDDLE_INITIAL, C_LAST_NAME, C_SUFFIX, C_ADDRESS, C_CITY, C_STATE, C_ZIP, C_COUNTRY, C_EMAIL, GUID, T_AMT, T_SHIPPING, T_TAX, T_ORDERNUM, C_TELEPHONE, C_FAX, C_SHIP_NAME, C_SHIP_ADDRESS, C_SHIP_CITY, C_SHIP_STATE, C_SHIP_ZIP, C_SHIP_COUNTRY })[0];
        }
    }
}
