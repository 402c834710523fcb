/*
 * Runs the pipeline as a Windows service. OnStart moves host creation and startup to a separate
 * thread, so the start request returns at once. OnStop closes the hosts if a ServicesHost exists.
 * The ServicesHost is built on the first start and reused on later starts. Failures on either path
 * are logged and not rethrown.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using log4net;
using log4net.Config;

namespace PriviLix.InetPipeline
{
	public partial class ProjectService : ServiceBase
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private ServicesHost _servicesHost;

		public ProjectService()
		{
			InitializeComponent();
		}

		static ProjectService()
		{
			// log4net is configured once, in the static constructor, before any instance can log.
			XmlConfigurator.Configure();
		}

		protected override void OnStart(string[] args)
		{
			try
			{
				Thread serviceStartThread = new Thread(() =>
					{
						try
						{
							if (_servicesHost == null)
							{
								var servicesAssmblies = ServicesAssemblies.GetServicesAssemblies();
								_servicesHost = new ServicesHost(servicesAssmblies);
							}
							_servicesHost.StartServices();
						}
						catch (Exception exc)
						{
							_log.Error("Exception thrown on services host start", exc);
						}
					});
				serviceStartThread.Start();
				
			}
			catch(Exception exc)
			{
				_log.Error("Exception thrown on service start", exc);
			}
		}

		protected override void OnStop()
		{
			try
			{
				if (_servicesHost != null)
					_servicesHost.StopServices();
			}
			catch (Exception exc)
			{
				_log.Error("Exception thrown on service stop", exc);
			}
		}
	}
}
