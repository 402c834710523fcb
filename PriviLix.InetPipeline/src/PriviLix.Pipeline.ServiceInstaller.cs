using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace PriviLix.InetPipeline
{
	/// <summary>
	/// Registers ProjectService with Windows under the name that ESNConfigurator restarts.
	/// </summary>
	[RunInstaller(true)]
	public class ProjectServiceInstaller : Installer
	{
		public ProjectServiceInstaller()
		{
			Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
			Installers.Add(new ServiceInstaller
				{
					ServiceName = "PriviLix_Internet_Services_Host",
					DisplayName = "PriviLix Internet Services Host",
					StartType = ServiceStartMode.Automatic
				});
		}
	}
}
