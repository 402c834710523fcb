/*
 * Loads the service assemblies, merges their config files into this executable's config, and then
 * opens one WCF host per configured service. The constructor loads each assembly file and clears
 * this program's appSettings and connectionStrings. It then copies in the app settings, connection
 * strings and privilixInetPipeline service entries of every assembly's config, saves, and forces
 * the configuration to be read again. StartServices runs after construction and builds a REST,
 * plain SOAP or PRIVILIX-encoded SOAP host for each service with a nonzero port. StopServices
 * closes the hosts that StartServices recorded.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using PriviLix.InetPipeline.Encoder;
using PriviLix.InetPipeline.ServiceModel;
using log4net;

namespace PriviLix.InetPipeline
{
	public class ServicesHost
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Filled by StartServices with each opened host. It stays null until the first start, and
		/// StopServices checks for that.
		/// </summary>
		List<ServiceHost> _hostList;

		public ServicesHost(ServicesAssembly serviceAssembly)
			: this(new ServicesAssemblies { serviceAssembly })
		{
		}

		/// <summary>
		/// Service entries gathered from every assembly's config. Only entries whose Type was
		/// resolved by Service.PostDeserialize are kept.
		/// </summary>
		private List<InetPipelineSettings.Service> _services = new List<InetPipelineSettings.Service>();

		public ServicesHost(ServicesAssemblies servicesAssemblies)
		{
			// Each file is loaded before any config is read, so later type lookups can find it
			// among the loaded assemblies, which Program's AssemblyResolve handler searches.
			servicesAssemblies.ForEach(sa => 
					{
						var assembly = Assembly.LoadFrom(sa.Filename);
						_log.Info(string.Format("Assembly succesfully loaded: {0}", assembly.FullName));
					});

		    var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
		    var appSection = config.GetSection("appSettings") as AppSettingsSection;
		    var connectionSection = config.GetSection("connectionStrings") as ConnectionStringsSection;
		    // Clearing first means the saved file holds only entries copied from the service
		    // configs, not what this executable's file held before.
		    appSection.Settings.Clear();
            connectionSection.ConnectionStrings.Clear();
			// OpenExeConfiguration(path) reads the file named path plus ".config" next to each
			// service assembly.
			servicesAssemblies.ForEach(sa =>
				{
					// Get Connections from services config file in services application.
					var saConfig = ConfigurationManager.OpenExeConfiguration(sa.Filename);
				    foreach (var key in saConfig.AppSettings.Settings.AllKeys)
				    {
				        var value = saConfig.AppSettings.Settings[key].Value;
                        appSection.Settings.Add(key, value);
				    }
                    // Copy collections for remote services
				    foreach (ConnectionStringSettings connection in saConfig.ConnectionStrings.ConnectionStrings)
				    {
				        connectionSection.ConnectionStrings.Add(
				            new ConnectionStringSettings(connection.Name, connection.ConnectionString, connection.ProviderName));

				    }
					// Entries whose Type stayed null (unknown name or no service contract) are
					// skipped silently instead of failing startup.
					var inetSettings = saConfig.GetSection("privilixInetPipeline") as InetPipelineSettings;
					if (inetSettings != null)
						foreach (InetPipelineSettings.Service service in inetSettings.Services)
							if (service.Type != null)
								_services.Add(service);

				}
			);
			// Saving writes the merged settings into this executable's own config file.
			// RefreshSection then makes the next ConfigurationManager read come from that saved
			// file.
			config.Save();
		    ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");
			// Mono's RefreshSection does nothing and its config system keeps the configuration it read
			// first; dropping that copy makes it read the saved file.
			var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
			// Each lookup is null-conditional, so on a runtime without these private fields this
			// step does nothing.
			configSystem?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(configSystem, null);

		}

		public InetPipelineSettings.Service[] Services
		{
			// Returns a new array, so callers can't change the host's list.
			get { return _services.ToArray(); }
		}

		public string ExternalIP
		{
			// Read from this executable's own privilixInetPipeline section, which the
			// constructor's merge leaves untouched. It is read again on every call.
			get { return ((InetPipelineSettings)ConfigurationManager.GetSection("privilixInetPipeline")).Services.ExternalIP;}
		}
		public void StartServices()
		{
			_hostList = new List<ServiceHost>();
			foreach (var service in _services)
			{
				// A port of 0 means the service gets no endpoint here.
				if (service.Port != 0)
				{
					ServiceHost host = null;
					var uri = new Uri(string.Format("http://{0}:{1}", ExternalIP, service.Port));
					_log.Debug(string.Format("Initializing type {0}", service.Type.Name));
					// Protocol is already upper-cased by the setting, so "rest" matches too. Any
					// other value throws and stops the remaining services from opening.
					switch (service.Protocol)
					{
						case "REST":
							host = NewRestHost(service.Type, uri);
							break;
						case "SOAP":
							host = NewSoapHost(service.Type, uri, service.PortAddress, service.BindingNamespace, false);
							break;
                        case "PRIVILIX":
                            host = NewSoapHost(service.Type, uri, service.PortAddress, service.BindingNamespace, true);
							break;
						default:
							throw new NotSupportedException();
					}
					host.Open();
					_log.Info(string.Format("{0} {1} endpoint open @ {2}",
											service.Type.Name, service.Protocol, uri));
					// Hosts opened before a later failure are already in _hostList, so
					// StopServices can still close them.
					_hostList.Add(host);
				}
			}
		}

		public void StopServices()
		{
			if (_hostList != null)
				foreach (var serviceHost in _hostList)
				{
					if (serviceHost != null)
					{
						if (serviceHost.State != CommunicationState.Closed)
							serviceHost.Close();
						// Each host is created with a single base address, so index 0 names its
						// endpoint.
						_log.Info(string.Format("{0} endpoint closed", serviceHost.BaseAddresses[0]));
					}
				}
		}

		private ServiceHost NewRestHost(Type type, Uri uri)
		{
			return new WebServiceHost(type, new[] { uri });
		}

		private ServiceHost NewSoapHost(Type type, Uri uri, string portAddress, string bindingNamespace, bool isEncrypted)
		{
		    // SingleOrDefault throws if more than one implemented interface carries
		    // [ServiceContract] directly. With none, the ArgumentException below is thrown.
		    var interfaceType = type.GetInterfaces().SingleOrDefault(
		        t => t.GetCustomAttributes(typeof (ServiceContractAttribute), false).Length == 1);
		    if (interfaceType == null)
		    {
		        throw new ArgumentException(string.Format("The supplied type {0} does not implement a ServiceContract interface", type.FullName));
		    }
			var serviceHost = new ServiceHost(type, new[] { uri });
			System.ServiceModel.Channels.Binding binding;
		    // PRIVILIX uses a custom binding of the PriviLix message encoder over plain HTTP
		    // transport. SOAP uses BasicHttpBinding. Both raise the size limits to Int32.MaxValue.
		    if (isEncrypted)
			{
				var encoder = new PriviLixMessageEncodingBindingElement();
				var transport = new System.ServiceModel.Channels.HttpTransportBindingElement {MaxReceivedMessageSize = Int32.MaxValue};
				binding = new System.ServiceModel.Channels.CustomBinding(new System.ServiceModel.Channels.BindingElement[] {encoder, transport});
			}
			else
				binding = new BasicHttpBinding {MaxReceivedMessageSize = Int32.MaxValue, ReaderQuotas =
					{
						MaxStringContentLength = Int32.MaxValue,
						MaxArrayLength = Int32.MaxValue
					}
			};

			// The setting turns its "[null]" default into null, so the binding keeps its own
			// namespace unless one is configured.
			if (bindingNamespace != null)
				binding.Namespace = bindingNamespace;

			var endpoint = serviceHost.AddServiceEndpoint(interfaceType, binding, portAddress);
			endpoint.Behaviors.Add(new AddressFilterModeAnyBehavior());
			endpoint.Behaviors.Add(new FlatWsdlBehavior());
			foreach (var op in endpoint.Contract.Operations)
			{
				// The serializer behavior is added when it is missing, so the Find on the next
				// line never returns null. That line then raises the object graph limit.
				if (op.Behaviors.Find<DataContractSerializerOperationBehavior>() == null)
					op.Behaviors.Add(new DataContractSerializerOperationBehavior(op));
				op.Behaviors.Find<DataContractSerializerOperationBehavior>().MaxItemsInObjectGraph = Int32.MaxValue;
			}

			// publish our WSDL
			var metaDataBehavior = serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
			// An existing metadata behavior is left as configured. A new one serves the WSDL over
			// HTTP GET at the base uri.
			if (metaDataBehavior == null)
			{
				metaDataBehavior = new ServiceMetadataBehavior();
				metaDataBehavior.HttpGetEnabled = true;
				metaDataBehavior.HttpGetUrl = uri;
				serviceHost.Description.Behaviors.Add(metaDataBehavior);
			}

			// ServiceHost adds a ServiceDebugBehavior itself, so Find returns it here. Faults then
			// carry no exception details.
			var serviceBehavior = serviceHost.Description.Behaviors.Find<ServiceDebugBehavior>();
			serviceBehavior.IncludeExceptionDetailInFaults = false;

			return serviceHost;
		}
	}
}
