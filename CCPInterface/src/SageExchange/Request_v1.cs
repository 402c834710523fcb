/*
 * Defines the XML shapes exchanged with Sage Exchange and the call that sends them. A Request_v1
 * carries the application identity plus whichever of a vault operation, a vault status query, a
 * card transaction or a list of transaction status queries the caller fills in. ToXml serializes
 * it with XmlSerializer, which leaves out null members. GetResponse posts that text and
 * deserializes the reply as Response_v1. Replies pair a status block, ResponseType, with either
 * vault details or transaction details. Element names follow property names, so renaming a
 * property changes the XML the service receives.
 */
using System.IO;
using System.Net;
using System.Xml.Serialization;

namespace CCPInterface
{
    /// <summary>
    /// A request to Sage Exchange: the hosted page's vault or card operation, or a status query
    /// about one, posted as XML.
    /// </summary>
    public class Request_v1
    {
        /// <summary>
        /// Null unless the caller assigns it; the defaults in ApplicationType apply only once an
        /// instance is set.
        /// </summary>
        public ApplicationType Application { get; set; }
        public VaultOperationType VaultOperation { get; set; }
        public VaultStatusQueryType VaultStatusQuery { get; set; }
        public TransactionRequestType Transaction { get; set; }
        /// <summary>
        /// Written as a TransactionStatusQueries element holding one TransactionStatusQuery element
        /// per entry.
        /// </summary>
        [XmlArrayItem("TransactionStatusQuery")]
        public TransactionStatusQueryType[] TransactionStatusQueries { get; set; }

        internal string ToXml()
        {
            StringWriter sw = new StringWriter();
            new XmlSerializer(typeof(Request_v1)).Serialize(sw, this);
            return sw.ToString();
        }

        /// <summary>
        /// Posts this request to Sage Exchange at sURL and reads its answer.
        /// </summary>
        public Response_v1 GetResponse(string sURL)
        {
            // UploadString with no method argument sends a POST; network failures surface as
            // WebException, and an unreadable reply throws from Deserialize, both reaching the
            // caller.
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                string sResponse = client.UploadString(sURL, ToXml());
                return (Response_v1)new XmlSerializer(typeof(Response_v1)).Deserialize(new StringReader(sResponse));
            }
        }
    }

    public class ApplicationType
    {
        /// <summary>
        /// Every new instance takes Sage's application ID and the language "EN" unless the caller
        /// overrides them.
        /// </summary>
        public string ApplicationID { get; set; } = Sage.APPLICATION_ID;
        public string LanguageID { get; set; } = "EN";
    }

    public class MerchantType
    {
        public string MerchantID { get; set; }
        public string MerchantKey { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to build instances.
        /// </summary>
        public MerchantType() { }

        public MerchantType(string sMerchantID, string sMerchantKey)
        {
            MerchantID = sMerchantID;
            MerchantKey = sMerchantKey;
        }
    }

    /// <summary>
    /// Serialized by member name, so the XML carries "CREATE" or "RETRIEVE".
    /// </summary>
    public enum VaultServiceType { CREATE, RETRIEVE }

    public class VaultStorageType
    {
        public string GUID { get; set; }
        public VaultServiceType Service { get; set; }
    }

    public class VaultOperationType
    {
        public MerchantType Merchant { get; set; }
        public VaultStorageType VaultStorage { get; set; }
    }

    public class VaultStatusQueryType
    {
        public MerchantType Merchant { get; set; }
        public string VaultID { get; set; }
    }

    /// <summary>
    /// A card sale (SALE) or authorization (AUTHONLY) of Amount on the hosted page, known
    /// afterwards by TransactionID.
    /// </summary>
    public class TransactionRequestType
    {
        public MerchantType Merchant { get; set; }
        public string TransactionID { get; set; }
        public string Operation { get; set; }
        /// <summary>
        /// Sent as the caller formats it; no number formatting happens here.
        /// </summary>
        public string Amount { get; set; }
    }

    public class TransactionStatusQueryType
    {
        public MerchantType Merchant { get; set; }
        public string TransactionID { get; set; }
    }

    /// <summary>
    /// Values of ResponseIndicator: A is approved.
    /// </summary>
    public enum VaultTransactionResponseTypeResponseIndicator { A }

    public class Response_v1
    {
        public VaultStatusQueryResponseType VaultStatusQueryResponse { get; set; }
        /// <summary>
        /// Read from a TransactionStatusQueryResponses element holding one
        /// TransactionStatusQueryResponse per queried transaction.
        /// </summary>
        [XmlArrayItem("TransactionStatusQueryResponse")]
        public TransactionStatusQueryResponseType[] TransactionStatusQueryResponses { get; set; }
    }

    public class ResponseType
    {
        /// <summary>
        /// A string, so any indicator the service sends deserializes and not only the enum's single
        /// value.
        /// </summary>
        public string ResponseIndicator { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }

    public class VaultResponseType
    {
        /// <summary>
        /// The vault token that identifies the stored card in later requests.
        /// </summary>
        public string GUID { get; set; }
        /// <summary>
        /// MMYY.
        /// </summary>
        public string ExpirationDate { get; set; }
        public string Last4 { get; set; }
        public string PaymentTypeID { get; set; }
    }

    public class VaultStatusQueryResponseType
    {
        public ResponseType Response { get; set; }
        public VaultResponseType VaultResponse { get; set; }
    }

    public class TransactionResponseType
    {
        public string TransactionID { get; set; }
        public string VANReference { get; set; }
        public string AuthCode { get; set; }
        public string Last4 { get; set; }
        public string PaymentTypeID { get; set; }
    }

    public class TransactionStatusQueryResponseType
    {
        public ResponseType Response { get; set; }
        public TransactionResponseType TransactionResponse { get; set; }
    }
}
