/*
 * Lets a WCF service endpoint accept messages sent to any address by giving its dispatcher a
 * match-all address filter when the dispatch behavior is applied; the other three hooks do
 * nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace PriviLix.InetPipeline.ServiceModel
{
    public class AddressFilterModeAnyBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            if (endpoint != null)
            {
                // Replaces the default filter, which checks the message's To header against the
                // endpoint address.
                endpointDispatcher.AddressFilter = new MatchAllMessageFilter();
            }
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
