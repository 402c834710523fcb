// Stand-in for ProPay ProtectPay (SPS web service), used by the tests in tests/CCPInterface.
// Every operation gets the same answer: the decline or approval result, both as RequestResult
// and as a plain Result, a new transaction, payer and payment method ID, and no stored payment
// methods.
using System.Xml;

namespace CardGateways
{
    public class ProPayGateway : StandInGateway
    {
        private const string Contracts = "http://schemas.datacontract.org/2004/07/Propay.Contracts.SPS.External";

        protected override void WriteResult(XmlWriter w, string sOperation, string sNamespace)
        {
            w.WriteStartElement("RequestResult", Contracts);
            WriteResultCode(w);
            w.WriteEndElement();
            WriteResultCode(w);
            w.WriteStartElement("Transaction", Contracts);
            w.WriteElementString("TransactionId", Contracts, NewID());
            w.WriteElementString("AuthorizationCode", Contracts, Approve ? NewID() : "");
            w.WriteEndElement();
            w.WriteElementString("ExternalAccountID", Contracts, NewID());
            w.WriteElementString("PaymentMethodId", Contracts, NewID());
            w.WriteStartElement("PaymentMethods", Contracts);
            w.WriteEndElement();
        }

        private void WriteResultCode(XmlWriter w)
        {
            w.WriteElementString("ResultCode", Contracts, ResultCode);
            w.WriteElementString("ResultMessage", Contracts, ResultMessage);
        }
    }
}
