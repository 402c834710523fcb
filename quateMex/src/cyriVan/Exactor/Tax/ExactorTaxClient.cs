/*
 * XML-serialized request and response types for the Exactor tax web service, plus a WCF client
 * that sends them. A call runs like this: a taxRequest holding the merchant, the user and one or
 * more items (invoice, commit or delete requests) is wrapped in processRequest and sent through
 * the client's channel, and the taxResponse is unwrapped from processResponse. The XmlElement
 * attributes on Items pick each element name from the item's runtime type, and each *Specified
 * flag decides whether its optional value is written at all. Warning 1591, missing XML doc
 * comments, is off for these public types and back on at the end.
 */
#pragma warning disable 1591

// The rest of the Exactor tax proxy beside Proxy-Tax.cs: the message and data classes and the
// client, with the members ExactorTaxMapper uses. The endpoint comes from the host's
// <system.serviceModel><client> entry for the contract "Exactor.Tax.ExactorTax".
namespace cyriVan.Exactor.Tax {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class taxRequest {
        public string MerchantId { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Each element of Items must be an InvoiceRequestType, a CommitRequestType or a
        /// DeleteRequestType and is written under its own element name; an object of any other type
        /// makes XmlSerializer fail.
        /// </summary>
        [XmlElement("InvoiceRequest", typeof(InvoiceRequestType))]
        [XmlElement("CommitRequest", typeof(CommitRequestType))]
        [XmlElement("DeleteRequest", typeof(DeleteRequestType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class taxResponse {
        /// <summary>
        /// InvoiceResponse is the only mapped element, so deserialized Items hold only
        /// InvoiceResponseType objects.
        /// </summary>
        [XmlElement("InvoiceResponse", typeof(InvoiceResponseType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class AddressType {
        public string FullName { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class InvoiceRequestType {
        /// <summary>
        /// SaleDate has no Specified flag, so it is always written; left unset, it goes out as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime SaleDate { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string ExemptionId { get; set; }
        public CurrencyCodeType CurrencyCode { get; set; }
        /// <summary>
        /// XmlSerializer writes CurrencyCode only when CurrencyCodeSpecified is true, so leaving
        /// the flag false omits the element even if CurrencyCode holds a value; TaxClass and
        /// TaxDirection below work the same way.
        /// </summary>
        [XmlIgnore] public bool CurrencyCodeSpecified { get; set; }
        public TaxClassType TaxClass { get; set; }
        [XmlIgnore] public bool TaxClassSpecified { get; set; }
        public TaxDirectionType TaxDirection { get; set; }
        [XmlIgnore] public bool TaxDirectionSpecified { get; set; }
        public AddressType BillTo { get; set; }
        public AddressType ShipFrom { get; set; }
        public AddressType ShipTo { get; set; }
        /// <summary>
        /// XmlElement on the array writes each line as a repeated LineItem element directly inside
        /// the request, with no wrapping array element.
        /// </summary>
        [XmlElement("LineItem")]
        public InvoiceRequestTypeLineItem[] LineItem { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.exactor.com/ns")]
    public partial class InvoiceRequestTypeLineItem {
        /// <summary>
        /// id is written as an attribute of LineItem, not as a child element; the response line
        /// type carries an id attribute too.
        /// </summary>
        [XmlAttribute] public string id { get; set; }
        public string SKU { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Quantity is written only when QuantitySpecified is true; GrossAmount has no flag and is
        /// always written, as 0 if unset.
        /// </summary>
        [XmlIgnore] public bool QuantitySpecified { get; set; }
        public decimal GrossAmount { get; set; }
        public TaxDirectionType TaxDirection { get; set; }
        [XmlIgnore] public bool TaxDirectionSpecified { get; set; }
        /// <summary>
        /// Lines carry their own BillTo, ShipFrom and ShipTo beside the invoice-level ones; a null
        /// address is left out of the XML.
        /// </summary>
        public AddressType BillTo { get; set; }
        public AddressType ShipFrom { get; set; }
        public AddressType ShipTo { get; set; }
    }

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class InvoiceResponseType {
        public string TransactionId { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        [XmlElement("LineItem")]
        public InvoiceResponseTypeLineItem[] LineItem { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.exactor.com/ns")]
    public partial class InvoiceResponseTypeLineItem {
        [XmlAttribute] public string id { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
    }

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class CommitRequestType {
        /// <summary>
        /// Commit and delete requests refer to an earlier transaction only through the
        /// PriorTransactionId string.
        /// </summary>
        public string PriorTransactionId { get; set; }
        public DateTime CommitDate { get; set; }
        public string InvoiceNumber { get; set; }
    }

    [XmlType(Namespace="http://www.exactor.com/ns")]
    public partial class DeleteRequestType {
        public string PriorTransactionId { get; set; }
    }

    [MessageContract(WrapperName="process", WrapperNamespace="http://ws.server.exactor.com/", IsWrapped=true)]
    public partial class processRequest {
        /// <summary>
        /// MessageBodyMember places the taxRequest inside the process wrapper element, whose
        /// namespace differs from the one on the data types.
        /// </summary>
        [MessageBodyMember(Order=0)]
        public taxRequest TaxRequest;
        public processRequest() { }
        public processRequest(taxRequest TaxRequest) { this.TaxRequest = TaxRequest; }
    }

    [MessageContract(WrapperName="processResponse", WrapperNamespace="http://ws.server.exactor.com/", IsWrapped=true)]
    public partial class processResponse {
        [MessageBodyMember(Order=0)]
        public taxResponse TaxResponse;
    }

    [MessageContract(WrapperName="commit", WrapperNamespace="http://ws.server.exactor.com/", IsWrapped=true)]
    public partial class commitRequest { }

    [MessageContract(WrapperName="commitResponse", WrapperNamespace="http://ws.server.exactor.com/", IsWrapped=true)]
    public partial class commitResponse { }

    [MessageContract(WrapperName="invoice", WrapperNamespace="http://ws.server.exactor.com/", IsWrapped=true)]
    public partial class invoiceRequest { }

    [MessageContract(WrapperName="invoiceResponse", WrapperNamespace="http://ws.server.exactor.com/", IsWrapped=true)]
    public partial class invoiceResponse { }

    public partial class ExactorTaxClient : ClientBase<ExactorTax>, ExactorTax {
        /// <summary>
        /// The parameterless constructor has ClientBase read the endpoint for the ExactorTax
        /// contract from the host's configuration; if there is no such entry, or more than one,
        /// construction throws.
        /// </summary>
        public ExactorTaxClient() { }

        /// <summary>
        /// These explicit interface members forward to the channel that ClientBase opens, which
        /// sends the message over the configured binding; commit and invoice send wrappers that
        /// have no members.
        /// </summary>
        processResponse ExactorTax.process(processRequest request) { return base.Channel.process(request); }
        commitResponse ExactorTax.commit(commitRequest request) { return base.Channel.commit(request); }
        invoiceResponse ExactorTax.invoice(invoiceRequest request) { return base.Channel.invoice(request); }

        /// <summary>
        /// process wraps the taxRequest, calls through the interface member and unwraps the reply,
        /// so a reply without a TaxResponse returns null; transport errors and service faults
        /// surface as exceptions from the channel call.
        /// </summary>
        public taxResponse process(taxRequest TaxRequest) {
            return ((ExactorTax)this).process(new processRequest(TaxRequest)).TaxResponse;
        }
    }
}

// The exemption proxy's message classes, named by Proxy-Exempt.cs; nothing calls that service.
namespace cyriVan.Exactor.Exempt {
    [System.ServiceModel.MessageContract(IsWrapped=false)]
    public partial class processRequest { }

    [System.ServiceModel.MessageContract(IsWrapped=false)]
    public partial class processResponse { }
}

#pragma warning restore 1591
