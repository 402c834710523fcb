/*
 * Defines the XML shapes exchanged with the payment vault web service. There is a credentials
 * object, request objects for adding a payment method and for charging and refunding, and response
 * objects that report their outcome through BaseContract. Every class is tagged with the one
 * namespace held in Contracts, so XmlSerializer reads and writes them all in that namespace. The
 * completion argument classes in the client cast their results to these response types.
 */
namespace CCPInterface.ProPayAPI
{
    using System.Xml.Serialization;

    /// <summary>
    /// Every XmlType attribute below points at this constant. If it changes, all contract elements
    /// move to another namespace, and XmlSerializer skips elements whose namespace does not match,
    /// so responses would deserialize with their properties left null.
    /// </summary>
    internal static class Contracts
    {
        internal const string Namespace = "http://schemas.datacontract.org/2004/07/Propay.Contracts.SPS.External";
    }

    /// <summary>
    /// The biller's credentials, sent with every call.
    /// </summary>
    [XmlType(Namespace = Contracts.Namespace)]
    public class ID
    {
        public string AuthenticationToken { get; set; }
        public string BillerAccountId { get; set; }
    }

    /// <summary>
    /// Outcome of a call; ResultCode "00" (0) is success.
    /// </summary>
    [XmlType(Namespace = Contracts.Namespace)]
    public class Result
    {
        /// <summary>
        /// Held as text, so a string comparison and a numeric parse can disagree: "00" and "0" both
        /// parse to 0 but are different strings.
        /// </summary>
        public string ResultCode { get; set; }
        public string ResultMessage { get; set; }
    }

    /// <summary>
    /// Base of the four response classes here. Callers read RequestResult the same way whichever
    /// call they made, and it stays null when the response has no such element.
    /// </summary>
    [XmlType(Namespace = Contracts.Namespace)]
    public class BaseContract
    {
        public Result RequestResult { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class PayerData
    {
        public string Name { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class CreateAccountInformationResult : BaseContract
    {
        public string ExternalAccountID { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class Billing
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class PaymentMethodAdd
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public Billing BillingInformation { get; set; }
        public string ExpirationDate { get; set; }
        public string PayerAccountId { get; set; }
        public string PaymentMethodType { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class CreatePaymentMethodResult : BaseContract
    {
        public string PaymentMethodId { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class PaymentMethodInformation
    {
        public string AccountName { get; set; }
        public Billing BillingInformation { get; set; }
        public string ExpirationDate { get; set; }
        /// <summary>
        /// Read-back form of a stored method: it has a masked number and no full AccountNumber, so
        /// nothing read through this type yields the whole card number.
        /// </summary>
        public string ObfuscatedAccountNumber { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class PaymentMethodsResult : BaseContract
    {
        /// <summary>
        /// XmlSerializer leaves this null when the element is absent and makes an empty array when
        /// the element has no items, so both cases mean no methods came back.
        /// </summary>
        public PaymentMethodInformation[] PaymentMethods { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class Transaction
    {
        /// <summary>
        /// Text, unlike RefundRequest.Amount, which is an int of cents; the format of this string
        /// is whatever the caller writes into it.
        /// </summary>
        public string Amount { get; set; }
        public string CurrencyCode { get; set; }
        public string PayerAccountId { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class PaymentInfoOverrides
    {
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class TransactionInformation
    {
        public string AuthorizationCode { get; set; }
        public string TransactionId { get; set; }
    }

    [XmlType(Namespace = Contracts.Namespace)]
    public class TransactionResult : BaseContract
    {
        public TransactionInformation Transaction { get; set; }
    }

    /// <summary>
    /// Refund of an earlier transaction; Amount is in cents.
    /// </summary>
    [XmlType(Namespace = Contracts.Namespace)]
    public class RefundRequest
    {
        /// <summary>
        /// An int caps a refund at 2,147,483,647 cents; 12.34 in currency units is sent as 1234.
        /// </summary>
        public int Amount { get; set; }
        public string OriginalTransactionId { get; set; }
    }

    // Types of the service's other operations, which no code calls.
    public class SupportedPaymentProcessorsResult { }
    /// <summary>
    /// These declare no members, so a response deserialized into any of them keeps none of its
    /// fields.
    /// </summary>
    public class SupportedProcessorFieldsResult { }
    public class CreateAuthTokenResult { }
    public class CreateUserResult { }
    public class UserInfo { }
    public class UserRight { }
    public class EditPayerRequest { }
    public class PaymentMethodUpdate { }
    public class TempTokensForPayerEditResult { }
    public class PayerInformation { }
    public class TempTokenRequest { }
    public class TempTokenResult { }
    public class GetPayersResult { }
    public class ProcessPaymentResult { }
    public class SplitPayTransactionRequest { }
    public class SplitPayTransactionResult { }
    public class SplitPayTransactionReversalRequest { }
    public class SplitPayTransactionReversalResult { }
    public class VoidRequest { }
    public class MerchantProfileData { }
    public class CreateMerchantProfileResult { }
    public class GetMerchantProfilesResult { }
}
