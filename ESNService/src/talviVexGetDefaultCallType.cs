using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexGetDefaultCallType
	/// <summary>
	/// This is the main entity for the talviVexGetDefaultCallType Method
	/// </summary>
	[Serializable]
	public class TALVIVEXGetDefaultCallType : List<talviVexGetDefaultCallType>
	{
		// Nothing to do here
	}

	/// <summary>
	/// Result record for the default call type lookup, carrying the call type with status and extra
	/// parameters.
	/// </summary>
	[Serializable]
	public class talviVexGetDefaultCallType
	{
		#region CallType
		/// <summary>
		/// This is the CallType
		/// </summary>
		private String _callType = String.Empty;

		public String CallType
		{
			// Starts empty, so an unset call type reads as an empty string.
			get { return _callType; }
			set { _callType = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the status of the talviVexGetDefaultCallType Method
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
