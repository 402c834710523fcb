using System.Configuration.Install;
using System.Reflection;

namespace PriviLix.Windows.Services
{
	/// <summary>
	/// Registers or removes the Windows service of the running exe through the installer class
	/// that it carries ([RunInstaller(true)]).
	/// </summary>
	public static class SelfInstaller
	{
		private static readonly string _exePath = Assembly.GetEntryAssembly().Location;

		public static void Install()
		{
			ManagedInstallerClass.InstallHelper(new[] { _exePath });
		}

		public static void Uninstall()
		{
			ManagedInstallerClass.InstallHelper(new[] { "/u", _exePath });
		}
	}
}
