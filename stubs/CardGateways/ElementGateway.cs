// Stand-in for Element Express (its transaction, services and reporting web services), used by
// the tests in tests/CCPInterface. Every operation gets the same answer: the decline or approval
// code and message, a new transaction ID and new services, reporting and payment account IDs.
using System.Xml;

namespace CardGateways
{
    public class ElementGateway : StandInGateway
    {
        protected override void WriteResult(XmlWriter w, string sOperation, string sNamespace)
        {
            w.WriteElementString("ExpressResponseCode", sNamespace, ResultCode);
            w.WriteElementString("ExpressResponseMessage", sNamespace, ResultMessage);
            w.WriteElementString("ServicesID", sNamespace, NewID());
            w.WriteElementString("ReportingID", sNamespace, NewID());
            w.WriteStartElement("Transaction", sNamespace);
            w.WriteElementString("TransactionID", sNamespace, NewID());
            w.WriteElementString("ApprovalNumber", sNamespace, Approve ? NewID() : "");
            w.WriteEndElement();
            w.WriteStartElement("PaymentAccount", sNamespace);
            w.WriteElementString("PaymentAccountID", sNamespace, Approve ? NewID() : "");
            w.WriteEndElement();
        }
    }
}
