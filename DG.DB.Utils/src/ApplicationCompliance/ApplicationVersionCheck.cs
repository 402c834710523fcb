using System;
using System.Data.SqlClient;

namespace ApplicationCompliance
{
	public class CheckResult
	{
		public bool IsCompatible { get; internal set; }
	}

	/// <summary>
	/// Tells whether an application of a given version may work on a database. The database
	/// version is the "Version" setting of the System key (CoRegValues key 1); it must carry the
	/// application's major and minor version, and its build too when it names one.
	/// </summary>
	public class ApplicationVersionCheck
	{
		public enum AppNames
		{
			eAutomateDQL
		}

		public CheckResult CheckCompatibility(AppNames enApp, Version vAppVersion, string sConnectionString)
		{
			string sDBVersion;
			using (SqlConnection oCon = new SqlConnection(sConnectionString))
			using (SqlCommand oCmd = new SqlCommand("SELECT Value FROM CoRegValues WHERE KeyID = 1 AND Name = 'Version'", oCon))
			{
				oCon.Open();
				sDBVersion = Convert.ToString(oCmd.ExecuteScalar()).Trim();
			}
			// Read back by the caller's "database version is ..." message.
			DG.Environment.Common.DBVersionString = sDBVersion;

			Version vDBVersion;
			return new CheckResult
			{
				IsCompatible = Version.TryParse(sDBVersion, out vDBVersion)
					&& vDBVersion.Major == vAppVersion.Major && vDBVersion.Minor == vAppVersion.Minor
					&& (vDBVersion.Build < 0 || vDBVersion.Build == vAppVersion.Build)
			};
		}
	}
}
