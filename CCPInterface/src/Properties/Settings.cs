using System.Configuration;

namespace CCPInterface.Properties
{
	/// <summary>
	/// Default addresses of the generated web service proxies. Every caller sets Url from the
	/// company settings before a call, so these only apply to a proxy used as constructed.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.WebServiceUrl)]
		[DefaultSettingValue("https://protectpay.propay.com/api/sps.svc")]
		public string CCPInterface_ProPayAPI_SPS
		{
			get { return (string)this["CCPInterface_ProPayAPI_SPS"]; }
		}

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.WebServiceUrl)]
		[DefaultSettingValue("https://gateway.sagepayments.net/web_services/wsVault/wsVaultBankcard.asmx")]
		public string CCPInterface_SageVault_wsVaultBankcard
		{
			get { return (string)this["CCPInterface_SageVault_wsVaultBankcard"]; }
		}

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.WebServiceUrl)]
		[DefaultSettingValue("https://gateway.sagepayments.net/web_services/vterm_extensions/reporting.asmx")]
		public string CCPInterface_SageReporting_VTERM_REPORTING
		{
			get { return (string)this["CCPInterface_SageReporting_VTERM_REPORTING"]; }
		}
	}
}
