/*
 * Carries connection values from the form to a background worker.
 */
namespace ESNConfigurator
{
	class ServerSettings
	{
		public string Server { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
	}
}
