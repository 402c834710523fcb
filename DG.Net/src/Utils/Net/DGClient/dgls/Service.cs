// The client of the vendor's "dgls" web service (ASMX): bug mail forwarding and login notices.
// Its address is not in the code: it comes from the appSetting "DG_Utils_Net_DGClient_dgls_Service",
// and with none set it fails, which its callers in DGClient.cs catch and ignore.
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DG.Utils.Net.DGClient.dgls
{
    [WebServiceBinding(Name = "ServiceSoap", Namespace = Service.Ns)]
    public class Service : SoapHttpClientProtocol
    {
        internal const string Ns = "http://tempuri.org/";

        public Service()
        {
            Url = ConfigurationManager.AppSettings["DG_Utils_Net_DGClient_dgls_Service"];
        }

        [SoapDocumentMethod(Ns + "BugMailForwarder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool BugMailForwarder(string sTo, string sCC, string sSubject, string sBody, string sAttachmentFilename,
            [XmlElement(DataType = "base64Binary")] byte[] arAttachmentBuffer)
        {
            return (bool)Invoke("BugMailForwarder", new object[] { sTo, sCC, sSubject, sBody, sAttachmentFilename, arAttachmentBuffer })[0];
        }

        [SoapDocumentMethod(Ns + "Notify", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Notify(string sXML)
        {
            Invoke("Notify", new object[] { sXML });
        }
    }

    public class BugMailForwarderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal BugMailForwarderCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ValidateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal ValidateCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
