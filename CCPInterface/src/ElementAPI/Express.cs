/*
 * Defines a SOAP client for Element's transaction service and the XML types its calls carry. Each
 * client method sends a document/literal request wrapped in an element named after the operation,
 * with the arguments as child elements, and casts the first value Invoke returns to Response.
 * XmlSerializer writes the classes and enums in the service namespace: null string and object
 * members are left out of the request, while enum members are always written by name, so an unset
 * one goes as its first member.
 */
namespace CCPInterface.ElementAPI
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of Element's transaction service; callers set Url from the company settings.
    /// </summary>
    [WebServiceBinding(Name = "ExpressSoap", Namespace = Express.ServiceNamespace)]
    public class Express : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used as the XML namespace of every request, response and type here and, with a slash
        /// added, as the prefix of each SOAPAction; a change to it changes both.
        /// </summary>
        internal const string ServiceNamespace = "https://transaction.elementexpress.com";
        private const string ActionPrefix = ServiceNamespace + "/";

        /// <summary>
        /// The object array given to Invoke must list the arguments in the signature's order,
        /// because the serializer pairs values with this method's parameters by position and names
        /// each element after its parameter.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "CreditCardSale", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CreditCardSale(Credentials credentials, Application application, Terminal terminal, Card card, Transaction transaction, Address address, ExtendedParameters[] extendedParameters)
        {
            // Invoke blocks until the reply arrives; a SOAP fault comes back as a SoapException
            // and a transport failure as a WebException, so those errors reach the caller as
            // exceptions, not as a Response.
            return (Response)this.Invoke("CreditCardSale", new object[] { credentials, application, terminal, card, transaction, address, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "CreditCardAuthorization", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CreditCardAuthorization(Credentials credentials, Application application, Terminal terminal, Card card, Transaction transaction, Address address, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CreditCardAuthorization", new object[] { credentials, application, terminal, card, transaction, address, extendedParameters })[0];
        }

        /// <summary>
        /// Unlike sale and authorization this sends no Card or Address, so apart from the extended
        /// parameters only Transaction says what to act on.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "CreditCardAuthorizationCompletion", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CreditCardAuthorizationCompletion(Credentials credentials, Application application, Terminal terminal, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CreditCardAuthorizationCompletion", new object[] { credentials, application, terminal, transaction, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "CreditCardReturn", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CreditCardReturn(Credentials credentials, Application application, Terminal terminal, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CreditCardReturn", new object[] { credentials, application, terminal, transaction, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "CreditCardCredit", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CreditCardCredit(Credentials credentials, Application application, Terminal terminal, Card card, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CreditCardCredit", new object[] { credentials, application, terminal, card, transaction, extendedParameters })[0];
        }

        /// <summary>
        /// Reversal, unlike return and completion, also takes a Card, which a caller may pass empty
        /// since empty Card has no members to send.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "CreditCardReversal", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CreditCardReversal(Credentials credentials, Application application, Terminal terminal, Card card, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CreditCardReversal", new object[] { credentials, application, terminal, card, transaction, extendedParameters })[0];
        }

        /// <summary>
        /// CheckSale is the only bank-account call taking a DemandDepositAccount, Identification
        /// and Address; return, reversal and void send just a Transaction.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "CheckSale", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CheckSale(Credentials credentials, Application application, Terminal terminal, DemandDepositAccount demandDepositAccount, Transaction transaction, Identification identification, Address address, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CheckSale", new object[] { credentials, application, terminal, demandDepositAccount, transaction, identification, address, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "CheckReturn", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CheckReturn(Credentials credentials, Application application, Terminal terminal, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CheckReturn", new object[] { credentials, application, terminal, transaction, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "CheckReversal", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CheckReversal(Credentials credentials, Application application, Terminal terminal, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CheckReversal", new object[] { credentials, application, terminal, transaction, extendedParameters })[0];
        }

        [SoapDocumentMethod(ActionPrefix + "CheckVoid", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response CheckVoid(Credentials credentials, Application application, Terminal terminal, Transaction transaction, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("CheckVoid", new object[] { credentials, application, terminal, transaction, extendedParameters })[0];
        }

        /// <summary>
        /// Takes the widest set of arguments, among them a TransactionSetup and a PaymentAccount,
        /// and its answer comes back in Response.TransactionSetup.
        /// </summary>
        [SoapDocumentMethod(ActionPrefix + "TransactionSetup", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Response TransactionSetup(Credentials credentials, Application application, Terminal terminal, Transaction transaction, TransactionSetup transactionSetup, Address address, PaymentAccount paymentAccount, ExtendedParameters[] extendedParameters)
        {
            return (Response)this.Invoke("TransactionSetup", new object[] { credentials, application, terminal, transaction, transactionSetup, address, paymentAccount, extendedParameters })[0];
        }
    }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Application
    {
        public string ApplicationID { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
    }

    /// <summary>
    /// The amount travels as a string, so the caller formats it. The four enum members are always
    /// written, so a transaction that sets none of them still sends ReversalType and MarketCode as
    /// Default and both flags as False.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Transaction
    {
        public string TransactionID { get; set; }
        public string TransactionAmount { get; set; }
        public string ApprovalNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string TicketNumber { get; set; }
        public ReversalType ReversalType { get; set; }
        public MarketCode MarketCode { get; set; }
        public BooleanType RecurringFlag { get; set; }
        public BooleanType DuplicateCheckDisableFlag { get; set; }
    }

    /// <summary>
    /// Card data; the vaulted calls send it empty and name the card through PaymentAccount.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Card
    {
    }

    /// <summary>
    /// Can travel both as a direct argument of TransactionSetup and as the Value of an
    /// ExtendedParameters entry.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class PaymentAccount
    {
        public string PaymentAccountID { get; set; }
        public PaymentAccountType PaymentAccountType { get; set; }
        public string PaymentAccountReferenceNumber { get; set; }
    }

    /// <summary>
    /// Value is typed object, so XmlSerializer writes it with an xsi:type naming its runtime type;
    /// XmlInclude registers PaymentAccount as such a type, and a class that is not registered makes
    /// serialization fail with an InvalidOperationException.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    [XmlInclude(typeof(PaymentAccount))]
    public class ExtendedParameters
    {
        public string Key { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// ExpressResponseCode is text, so callers compare it as a string; Transaction and
    /// TransactionSetup stay null when the reply leaves those elements out.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Response
    {
        public string ExpressResponseCode { get; set; }
        public string ExpressResponseMessage { get; set; }
        public Transaction Transaction { get; set; }
        public TransactionSetup TransactionSetup { get; set; }
    }

    /// <summary>
    /// Has no members, so it serializes as an empty element.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public class Device
    {
    }

    /// <summary>
    /// Written as the text False or True, by member name, not as an XML boolean;
    /// default(BooleanType) is False, so an unset flag sends False.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum BooleanType { False, True }

    /// <summary>
    /// The order of declaration sets each member's value, so putting a new member first would
    /// change what every unset property of that type sends.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum TerminalType { Unknown, MOTO }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum CardPresentCode { Unknown, NotPresent }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum CardholderPresentCode { Unknown, NotPresent, StandingAuth }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum CardInputCode { ManualKeyed }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum CVVPresenceCode { UseDefault }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum TerminalCapabilityCode { KeyEntered }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum TerminalEnvironmentCode { LocalAttended, RemoteAttended }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum MotoPRIVILIXCode { NotUsed, Single, Recurring }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum MarketCode { Default, DirectMarketing }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum ReversalType { Default, System }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum DDAAccountType { Checking, Savings }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum TransactionSetupMethod { PaymentAccountCreate, CreditCardSale, CreditCardAuthorization }

    /// <summary>
    /// Has CreditCard only, while the services client's PaymentAccountType also has ACH; the two
    /// are distinct types in different namespaces and do not convert into each other.
    /// </summary>
    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum PaymentAccountType { CreditCard }

    // Sent with their first value; the code sets none of them.
    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum CVVResponseType { Default }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum ConsentCode { Default }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum EncryptionFormat { Default }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum DeviceInputCode { Default }

    [XmlType(Namespace = Express.ServiceNamespace)]
    public enum CheckType { Default }

    // Fields of the lodging, auto rental, healthcare and scheduled task data, which no call sends.
    public enum LodgingPrestigiousPropertyCode { }
    /// <summary>
    /// With no members, the only default value 0 has no name, so XmlSerializer could not write a
    /// property of one of these types.
    /// </summary>
    public enum LodgingSpecialProgramCode { }
    public enum LodgingChargeType { }
    public enum AutoRentalVehicleClassCode { }
    public enum AutoRentalDistanceUnit { }
    public enum AutoRentalAuditAdjustmentCode { }
    public enum HealthcareAccountType { }
    public enum HealthcareAmountType { }
    public enum AmountSign { }
    public enum RunFrequency { }
    public enum StatusType { }
}
