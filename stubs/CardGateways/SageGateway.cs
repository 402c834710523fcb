// Stand-in for Sage Payment Solutions (vault, bankcard, virtual check, transaction processing
// and reporting web services, and the Sage Exchange status queries), used by the tests in
// tests/CCPInterface. Each web service operation answers one row with the decline or approval
// (APPROVAL_INDICATOR A, SUCCESS true), a new reference and GUID, and status_code 1 when
// OpenBatch is set; DELETE_DATA answers Approve itself.
using System.Data;
using System.Xml;
using System.Xml.Linq;

namespace CardGateways
{
    public class SageGateway : StandInGateway
    {
        /// <summary>
        /// The reporting answer says the transaction is still in an open batch.
        /// </summary>
        public bool OpenBatch { get; set; }

        protected override void WriteResult(XmlWriter w, string sOperation, string sNamespace)
        {
            if (sOperation == "DELETE_DATA")
            {
                w.WriteString(Approve ? "true" : "false");
                return;
            }
            DataSet ds = new DataSet("NewDataSet");
            DataTable t = ds.Tables.Add("Table1");
            foreach (string sColumn in new[] { "SUCCESS", "APPROVAL_INDICATOR", "CODE", "MESSAGE", "REFERENCE", "ORDER_NUMBER", "GUID", "status_code" })
            {
                t.Columns.Add(sColumn);
            }
            t.Rows.Add(Approve ? "true" : "false", Approve ? "A" : "X", ResultCode, ResultMessage, NewID(), NewID(), NewID(), OpenBatch ? "1" : "0");
            ds.WriteXmlSchema(w);
            ds.WriteXml(w, XmlWriteMode.DiffGram);
        }

        /// <summary>
        /// Sage Exchange: answers a Request_v1 with its vault and transaction status.
        /// </summary>
        protected override string AnswerPlain(XElement request)
        {
            XElement response = new XElement("Response",
                new XElement("ResponseIndicator", Approve ? "A" : "X"),
                new XElement("ResponseCode", ResultCode),
                new XElement("ResponseMessage", ResultMessage));
            return new XElement("Response_v1",
                new XElement("VaultStatusQueryResponse", response),
                new XElement("TransactionStatusQueryResponses", new XElement("TransactionStatusQueryResponse", response))).ToString();
        }
    }
}
