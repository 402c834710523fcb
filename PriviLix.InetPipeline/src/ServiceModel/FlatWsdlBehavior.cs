using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml.Schema;

namespace PriviLix.InetPipeline.ServiceModel
{
    /// <summary>
    /// Writes the service's schemas into its WSDL instead of importing them from ?xsd= addresses,
    /// so a client gets the whole description in one document. Only the WSDL export is changed.
    /// Mono's exporter calls the extensions of contract behaviors, not of endpoint behaviors, so the
    /// endpoint hands this to its contract when the host opens; where both are called, the second
    /// export finds the schemas already in place and gives the same document.
    /// </summary>
    public class FlatWsdlBehavior : IEndpointBehavior, IContractBehavior, IWsdlExportExtension
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpoint.Contract.Behaviors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        void IContractBehavior.AddBindingParameters(ContractDescription contract, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        void IContractBehavior.ApplyClientBehavior(ContractDescription contract, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        void IContractBehavior.ApplyDispatchBehavior(ContractDescription contract, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
        }

        void IContractBehavior.Validate(ContractDescription contract, ServiceEndpoint endpoint)
        {
        }

        public void ExportContract(WsdlExporter exporter, WsdlContractConversionContext context)
        {
        }

        public void ExportEndpoint(WsdlExporter exporter, WsdlEndpointConversionContext context)
        {
            foreach (System.Web.Services.Description.ServiceDescription wsdl in exporter.GeneratedWsdlDocuments)
            {
                // Only the contract's document holds types: its one schema, which imports the
                // others, is replaced by the schemas themselves, without their imports.
                if (wsdl.Types.Schemas.Count == 0)
                    continue;
                wsdl.Types.Schemas.Clear();
                foreach (XmlSchema schema in exporter.GeneratedXmlSchemas.Schemas())
                {
                    foreach (var import in schema.Includes.OfType<XmlSchemaImport>().ToList())
                        schema.Includes.Remove(import);
                    wsdl.Types.Schemas.Add(schema);
                }
            }
        }
    }
}
