/*
 * Describes the privilixInetPipeline config section: a services collection with an optional
 * externalIP, holding one element per service keyed by its type name. Reading an element's
 * attributes trims the port address, upper-cases the protocol and turns an absent binding
 * namespace into null. After loading, PostDeserialize resolves the type name and keeps the type
 * only if it has a [ServiceContract] interface, or is one. Otherwise Type stays null, and
 * ServicesHost skips the entry.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;

namespace PriviLix.InetPipeline
{
	public class InetPipelineSettings : ConfigurationSection
	{
		[ConfigurationProperty("services")]
		public ServiceCollection Services
		{
			// The ?? gives an empty collection if the indexer returns null.
			get { return (ServiceCollection)base["services"] ?? new ServiceCollection(); }
		}

		/// <summary>
		/// Elements are keyed by TypeName, and the config may add, remove or clear entries by that
		/// key.
		/// </summary>
		[ConfigurationCollection(typeof(Service), CollectionType = ConfigurationElementCollectionType.AddRemoveClearMap)]
		public class ServiceCollection : ConfigurationElementCollection
		{
			[ConfigurationProperty("externalIP", IsRequired = false)]
			public string ExternalIP
			{
				get { return (string)base["externalIP"]; }
			}

			protected override ConfigurationElement CreateNewElement()
			{
				return new Service();
			}

			protected override object GetElementKey(ConfigurationElement element)
			{
				return ((Service)element).TypeName;
			}
		}

		public class Service : ConfigurationElement
		{
			public Type Type { get; private set; }
			public Type InterfaceType { get; private set; }
			[ConfigurationProperty("type", IsRequired = true)]
			public string TypeName
			{
				get { return (string)base["type"]; }
			}

			[ConfigurationProperty("port", IsRequired = true)]
			public int Port
			{
				get { return (int)base["port"]; }
			}

			[ConfigurationProperty("portAddress", IsRequired = false)]
			public string PortAddress
			{
				get { return ((string)base["portAddress"]).Trim(); }
			}

			[ConfigurationProperty("protocol", IsRequired = true)]
			public string Protocol
			{
				// Upper-cased so that protocol matching in ServicesHost ignores case.
				get { return ((string)base["protocol"]).ToUpperInvariant(); }
			}

			[ConfigurationProperty("bindingNamespace", IsRequired = false, DefaultValue = "[null]")]
			public string BindingNamespace
			{
				get
				{
					// "[null]" is the default for an absent attribute. It is turned into null so
					// callers can tell an absent attribute from an empty one.
					return (string)base["bindingNamespace"] == "[null]" ? null : (string)base["bindingNamespace"];
				}
			}

			protected override void PostDeserialize()
			{
				// Type.GetType returns null for a name it can't resolve, which leaves Type and
				// InterfaceType null.
				var type = Type.GetType(TypeName);
				if (type != null)
				{
					Type interfaceType = null;
					// A type given as an interface counts only if it carries [ServiceContract]
					// itself.
					if (type.IsInterface)
					{
						if (type.GetCustomAttributes(false).Count(a=>a is ServiceContractAttribute) > 0)
							interfaceType = type;
					}
					else
					{
						// For a class, the first interface in GetInterfaces order that carries
						// [ServiceContract] is chosen.
						var interfaces = type.GetInterfaces().Where(i => i.GetCustomAttributes(false).Count(a => a is ServiceContractAttribute) >= 1);
						if (interfaces.Count() > 0)
							interfaceType = interfaces.Take(1).Single();
					}
					if (interfaceType != null)
					{
						Type = type;
						InterfaceType = interfaceType;
					}
				}
				base.PostDeserialize();
			}
		}
	}
}
