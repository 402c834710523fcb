using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexEditTicket
	/// <summary>
	/// This is the main entity for the talviVexEditTicket Method
	/// </summary>
	[Serializable]
	public class TALVIVEXEditTicket : List<talviVexEditTicket>
	{
		//Nothing to do here
	}

	/// <summary>
	/// This is the main entity for the talviVexEditTicket Method
	/// </summary>
	[Serializable]
	public class talviVexEditTicket
	{
		#region Status
		/// <summary>
		/// This keeps track of the status of the Edit Ticket Method
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts empty, so an edit result with nothing assigned reports an empty status.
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
			// Stays null unless set, unlike the string members beside it.
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
		#endregion
	}
	#endregion
}
