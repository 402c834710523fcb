/*
 * One company's entry: database name, version and script revision read from it, update flags and
 * any error.
 */
namespace ESNConfigurator
{
	class CompanyDbInfo
	{
		public string CompanyId { get; set; }
		public string CompanyVersion { get; set; }
		public string EsnRevision { get; set; }
		public string NeedsUpdate { get; set; }
		public bool Update { get; set; }
		public string Error { get; set; }
		public string DatabaseName { get; set; }
	}
}
