/*
 * Defines a SOAP client for Element's payment account services, which create, update, query and
 * delete stored accounts, together with the types they carry in the services namespace. Create and
 * Update take the same arguments, so one account description serves both; Query names the account
 * through PaymentAccountParameters and Delete through PaymentAccount. Each method posts a wrapped
 * literal request with its arguments in order and casts the first value Invoke returns to
 * Response.
 */
namespace CCPInterface.ElementServicesAPI
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of Element's services (payment account vault); callers set Url from the company
    /// settings.
    /// </summary>
    [WebServiceBinding(Name = "ExpressSoap", Namespace = Express.ServiceNamespace)]
    public class Express : SoapHttpClientProtocol
    {
        /// <summary>
        /// Also the prefix of each SOAPAction here; the transaction, reporting and services clients
        /// each have their own namespace, so their same-named types are not interchangeable.
        /// </summary>
        internal const string ServiceNamespace = "https://services.elementexpress.com";
        private const string ActionPrefix = ServiceNamespace + "/";

        /// <summary>
        /// A null argument is left out of the wrapped request, which lets the same call carry
        /// either a Card or a DemandDepositAccount.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "PaymentAccountCreate", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response PaymentAccountCreate(Credentials credentials, Application application, PaymentAccount paymentAccount, Card card, DemandDepositAccount demandDepositAccount, Address address, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("PaymentAccountCreate", new object[] { credentials, application, paymentAccount, card, demandDepositAccount, address, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "PaymentAccountUpdate", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response PaymentAccountUpdate(Credentials credentials, Application application, PaymentAccount paymentAccount, Card card, DemandDepositAccount demandDepositAccount, Address address, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("PaymentAccountUpdate", new object[] { credentials, application, paymentAccount, card, demandDepositAccount, address, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "PaymentAccountQuery", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response PaymentAccountQuery(Credentials credentials, Application application, PaymentAccountParameters paymentAccountParameters, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("PaymentAccountQuery", new object[] { credentials, application, paymentAccountParameters, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "PaymentAccountDelete", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response PaymentAccountDelete(Credentials credentials, Application application, PaymentAccount paymentAccount, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("PaymentAccountDelete", new object[] { credentials, application, paymentAccount, extendedParameters })[0];
        }
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Credentials
    {
        /// <summary>
        /// Sent as the first argument of every call here.
        /// </summary>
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
    public class PaymentAccount
    {
        /// <summary>
        /// PaymentAccountType is always written, so an account built without setting it goes as
        /// CreditCard, the first member.
        /// </summary>
        public string PaymentAccountID { get; set; }
        public PaymentAccountType PaymentAccountType { get; set; }
        public string PaymentAccountReferenceNumber { get; set; }
    }

    /// <summary>
    /// Query's only filter is the account ID; a null ID is left out of the request.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class PaymentAccountParameters
    {
        public string PaymentAccountID { get; set; }
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Card
    {
        /// <summary>
        /// Month and year travel as separate strings, in whatever format the caller writes them.
        /// </summary>
        public string CardNumber { get; set; }
        public string ExpirationMonth { get; set; }
        public string ExpirationYear { get; set; }
        public string CardholderName { get; set; }
        public string CardLogo { get; set; }
    }

    /// <summary>
    /// Holds only the two numbers; nothing here says whether the account is checking or savings.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class DemandDepositAccount
    {
        public string AccountNumber { get; set; }
        public string RoutingNumber { get; set; }
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Address
    {
        public string BillingName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZipcode { get; set; }
        public string BillingPhone { get; set; }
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
        public string ServicesID { get; set; }
        /// <summary>
        /// PaymentAccount and QueryData stay null when the reply leaves them out, so a caller
        /// checks before reading them.
        /// </summary>
        public PaymentAccount PaymentAccount { get; set; }
        /// <summary>
        /// XML: Items/Item with ExpirationMonth, ExpirationYear, TruncatedCardNumber,
        /// PaymentAccountType and PaymentBrand.
        /// </summary>
        public string QueryData { get; set; }
    }

    /// <summary>
    /// ACH is the second member, so its underlying value is 1, and a type left unset is sent as
    /// CreditCard.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum PaymentAccountType { CreditCard, ACH }
}
