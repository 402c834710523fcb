using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexInsertTicket
	/// <summary>
	/// This is the main entity for the talviVexInsertTicket
	/// </summary>
	[Serializable]
	public class TALVIVEXInsertTicket : List<talviVexInsertTicket>
	{
		//Nothing to add here
	}


	/// <summary>
	/// This is the main entity for the talviVexInsertTicket
	/// </summary>
	[Serializable]
	public class talviVexInsertTicket
	{
		#region CallNumber
		/// <summary>
		/// This is the unique Identification of the support call that is created
		/// </summary>
		private String _callNumber = String.Empty;

		public String CallNumber
		{
			// Starts empty, so an insert that never assigned a number returns an empty call number
			// rather than null.
			get { return _callNumber; }
			set { _callNumber = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the status of the talviVexInsertTicket Method
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts empty until the insert result is recorded.
			get { return _status; }
			set { _status = value; }
		}
		#endregion

		#region StatusDescription
		/// <summary>
		/// This keeps track of the StatusDescription only 
		/// for abnormal behavior
		/// </summary>
		private String _statusDescription = String.Empty;

		public String StatusDescription
		{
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
