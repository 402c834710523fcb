using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexGetEinfoSetting
	/// <summary>
	/// This is the main entity for the talviVexGetEinfoSetting Method
	/// </summary>
	[Serializable]
	public class TALVIVEXGetEinfoSetting : List<talviVexGetEinfoSetting>
	{
		// Nothing to do here
	}

	/// <summary>
	/// Result record for the settings address lookup, carrying EinfoURL with status and extra
	/// parameters.
	/// </summary>
	[Serializable]
	public class talviVexGetEinfoSetting
	{
		#region EinfoURL
		/// <summary>
		/// This tells the Einfo URL
		/// </summary>
		private String _EinfoURL = String.Empty;

		public String EinfoURL
		{
			// Held as a plain string and starts empty; nothing here checks that it is a
			// well-formed address.
			get { return _EinfoURL; }
			set { _EinfoURL = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the status of the GetEinfoSetting Method
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts empty until the lookup result is recorded.
			get { return _status; }
			set { _status = value; }
		}
		#endregion

		#region StatusDescription
		/// <summary>
		/// This is for checking Abnormal behaviors only
		/// </summary>
		private String _statusDescription = String.Empty;

		public String StatusDescription
		{
			// Starts empty and only holds text when set.
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		#endregion

		#region AdditionalParameters
		/// <summary>
		/// This is the list of AdditionalParameter
		/// Which can tell if there are other parameters that we added and We are not sure about or is for future use only
		/// </summary>
		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			// Stays null unless set.
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
		#endregion
	}
	#endregion
}
