/*
 * Defines a SOAP client for Element's reporting service with one operation, TransactionQuery, and
 * the types it sends and receives, all in the reporting namespace. The call posts a wrapped
 * literal request with its arguments in order and casts the first value Invoke returns to
 * Response.
 */
namespace CCPInterface.ElementReportingAPI
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of Element's reporting service; callers set Url from the company settings.
    /// </summary>
    [WebServiceBinding(Name = "ExpressSoap", Namespace = Express.ServiceNamespace)]
    public class Express : SoapHttpClientProtocol
    {
        internal const string ServiceNamespace = "https://reporting.elementexpress.com";
        private const string ActionPrefix = ServiceNamespace + "/";

        [SoapDocumentMethod(ActionPrefix + "TransactionQuery", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response TransactionQuery(Credentials credentials, Application application, Parameters parameters, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("TransactionQuery", new object[] { credentials, application, parameters, extendedParameters })[0];
        }
    }

    /// <summary>
    /// These types share names with the other Element clients but are separate classes in another
    /// XML namespace, so a Credentials built for one client cannot be passed to this one.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Credentials
    {
        public string AccountID { get; set; }
        public string AccountToken { get; set; }
        public string AcceptorID { get; set; }
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Application
    {
        public string ApplicationID { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Parameters
    {
        /// <summary>
        /// The date range goes as strings, so the caller formats them; a member left null is
        /// omitted from the query.
        /// </summary>
        public string TransactionID { get; set; }
        public string TransactionDateTimeBegin { get; set; }
        public string TransactionDateTimeEnd { get; set; }
    }

    /// <summary>
    /// Empty, so each array entry is sent as an empty element.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class ExtendedParameters
    {
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Response
    {
        public string ExpressResponseCode { get; set; }
        public string ExpressResponseMessage { get; set; }
        public string ReportingID { get; set; }
        /// <summary>
        /// XML: Items/Item with ExpirationMonth, ExpirationYear, CardNumberMasked, CardType,
        /// CardLogo and TransactionStatus.
        /// </summary>
        public string ReportingData { get; set; }
    }
}
