using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region TALVIVEXGetCustomerServiceSummary
	/// <summary>
	/// This is the main entity for the TALVIVEXGetCustomerServiceSummary
	/// </summary>
	[Serializable]
	public class TALVIVEXGetCustomerServiceSummary : List<talviVexGetCustomerServiceSummary>
	{
		//Nothing to do here
	}

	/// <summary>
	/// This is the main entity for the TALVIVEXGetCustomerServiceSummary
	/// </summary>
	[Serializable]
	public class talviVexGetCustomerServiceSummary
	{
		#region TotalOpenCalls
		/// <summary>
		/// TotalOpenCalls
		/// </summary>
		private int _TotalOpenCalls;

		public int TotalOpenCalls
		{
			// An int that defaults to zero, and nothing here keeps it equal to the sum of the age
			// counts or to the size of ServiceCalls.
			get { return _TotalOpenCalls; }
			set { _TotalOpenCalls = value; }
		}
		#endregion

		#region OpenCallsUnder31
		/// <summary>
		/// OpenCallsUnder31
		/// </summary>
		private int _OpenCallsUnder31;

		public int OpenCallsUnder31
		{
			// The name's cutoff is 31 and the next one's is 30, so the two appear to split on the
			// same day boundary; nothing here computes either.
			get { return _OpenCallsUnder31; }
			set { _OpenCallsUnder31 = value; }
		}
		#endregion

		#region OpenCallsOver30
		/// <summary>
		/// OpenCallsOver30
		/// </summary>
		private int _OpenCallsOver30;

		public int OpenCallsOver30
		{
			// Defaults to zero; whether the over counts overlap (for example, a call over 90 also
			// counted in over 30) depends on the setter.
			get { return _OpenCallsOver30; }
			set { _OpenCallsOver30 = value; }
		}
		#endregion

		#region OpenCallsOver60
		/// <summary>
		/// OpenCallsOver60
		/// </summary>
		private int _OpenCallsOver60;

		public int OpenCallsOver60
		{
			// Defaults to zero until set.
			get { return _OpenCallsOver60; }
			set { _OpenCallsOver60 = value; }
		}
		#endregion

		#region OpenCallsOver90
		/// <summary>
		/// OpenCallsOver90
		/// </summary>
		private int _OpenCallsOver90;

		public int OpenCallsOver90
		{
			// Defaults to zero until set.
			get { return _OpenCallsOver90; }
			set { _OpenCallsOver90 = value; }
		}
		#endregion

		#region OpenCallsOver120
		/// <summary>
		/// OpenCallsOver120
		/// </summary>
		private int _OpenCallsOver120;

		public int OpenCallsOver120
		{
			// Defaults to zero until set.
			get { return _OpenCallsOver120; }
			set { _OpenCallsOver120 = value; }
		}
		#endregion

		#region ServiceCalls
		/// <summary>
		/// list of service calls
		/// </summary>
		private TALVIVEXGetCustomerServiceSummaryCalls _calls;

		public TALVIVEXGetCustomerServiceSummaryCalls ServiceCalls
		{
			// Stays null unless set, even when the counts are non-zero.
			get { return _calls; }
			set { _calls = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the TALVIVEXGetCustomerServiceSummary Method
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// This is the status of the request, whereas each call in ServiceCalls has its own
			// Status.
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

	#region talviVexGetCustomerServiceSummaryCall
	/// <summary>
	/// This is the main entity for the talviVexGetCustomerServiceSummaryCall
	/// </summary>
	[Serializable]
	public class TALVIVEXGetCustomerServiceSummaryCalls : List<talviVexGetCustomerServiceSummaryCall>
	{
		//Nothing to do here
	}

	/// <summary>
	/// This is the main entity for the talviVexGetCustomerServiceSummaryCall
	/// </summary>
	[Serializable]
	public class talviVexGetCustomerServiceSummaryCall
	{
		#region CallNumber
		/// <summary>
		/// CallNumber
		/// </summary>
		public string _callNumber = string.Empty;

		public string CallNumber
		{
			// The backing field is public, so it can be read or written without going through this
			// property.
			get { return _callNumber; }
			set { _callNumber = value; }
		}
		#endregion

		#region Title
		/// <summary>
		/// Title
		/// </summary>
		private string _title = string.Empty;

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the status of the call
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// This is the call's own status, not the outcome of the summary request.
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
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		#endregion

		#region OnHoldDescription
		/// <summary>
		/// OnHoldDescription
		/// </summary>
		private string _OnHoldDescription = string.Empty;

		public string OnHoldDescription
		{
			get { return _OnHoldDescription; }
			set { _OnHoldDescription = value; }
		}
		#endregion

		#region Type
		/// <summary>
		/// Type
		/// </summary>
		private string _Type = string.Empty;

		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		#endregion

		#region StartDate
		/// <summary>
		/// StartDate
		/// </summary>
		private string _StartDate = string.Empty;

		public string StartDate
		{
			// Dates are held as strings and nothing here parses or checks their order.
			get { return _StartDate; }
			set { _StartDate = value; }
		}
		#endregion

		#region ExpirationDate
		/// <summary>
		/// ExpirationDate
		/// </summary>
		private string _ExpirationDate = string.Empty;

		public string ExpirationDate
		{
			get { return _ExpirationDate; }
			set { _ExpirationDate = value; }
		}
		#endregion

		#region Priority
		/// <summary>
		/// Priority
		/// </summary>
		private string _Priority = string.Empty;

		public string Priority
		{
			// Held as text, so priorities compare as strings, not numbers.
			get { return _Priority; }
			set { _Priority = value; }
		}
		#endregion

		#region AssignedTo
		/// <summary>
		/// AssignedTo
		/// </summary>
		private string _AssignedTo = string.Empty;

		public string AssignedTo
		{
			get { return _AssignedTo; }
			set { _AssignedTo = value; }
		}
		#endregion

		#region CallerName
		/// <summary>
		/// CallerName
		/// </summary>
		private string _CallerName = string.Empty;

		public string CallerName
		{
			get { return _CallerName; }
			set { _CallerName = value; }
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

	#region talviVexGetCustomerOpenServiceByPeriod
	/// <summary>
	/// This is the main entity for the talviVexGetCustomerOpenServiceByPeriod
	/// </summary>
	[Serializable]
	public class TALVIVEXGetCustomerOpenServiceByPeriod : List<talviVexGetCustomerOpenServiceByPeriod>
	{
		//Nothing to do here
	}

	/// <summary>
	/// This is the main entity for the talviVexGetCustomerOpenServiceByPeriod
	/// </summary>
	[Serializable]
	public class talviVexGetCustomerOpenServiceByPeriod
	{
		#region OpenServiceCalls
		/// <summary>
		/// OpenServiceCalls
		/// </summary>
		private TALVIVEXGetCustomerOpenServiceCalls _openCalls;

		public TALVIVEXGetCustomerOpenServiceCalls OpenServiceCalls
		{
			// Stays null unless set.
			get { return _openCalls; }
			set { _openCalls = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the talviVexGetCustomerOpenServiceByPeriod Method
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts empty until the result is recorded.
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

	#region talviVexGetCustomerOpenServiceCall
	/// <summary>
	/// This is the main entity for the talviVexGetCustomerOpenServiceCall
	/// </summary>
	[Serializable]
	public class TALVIVEXGetCustomerOpenServiceCalls : List<talviVexGetCustomerOpenServiceCall>
	{
		//Nothing to do here
	}

	/// <summary>
	/// This is the main entity for the talviVexGetCustomerOpenServiceCall
	/// </summary>
	[Serializable]
	public class talviVexGetCustomerOpenServiceCall
	{
		#region CallNumber
		/// <summary>
		/// CallNumber
		/// </summary>
		public string _callNumber = string.Empty;

		public string CallNumber
		{
			// The backing field is public, so it can be read or written without going through this
			// property.
			get { return _callNumber; }
			set { _callNumber = value; }
		}
		#endregion

		#region Title
		/// <summary>
		/// Title
		/// </summary>
		private string _title = string.Empty;

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the status of the call
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// This is the call's own status, not the outcome of the request.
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
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		#endregion

		#region OnHoldDescription
		/// <summary>
		/// OnHoldDescription
		/// </summary>
		private string _OnHoldDescription = string.Empty;

		public string OnHoldDescription
		{
			get { return _OnHoldDescription; }
			set { _OnHoldDescription = value; }
		}
		#endregion

		#region Type
		/// <summary>
		/// Type
		/// </summary>
		private string _Type = string.Empty;

		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		#endregion

		#region StartDate
		/// <summary>
		/// StartDate
		/// </summary>
		private string _StartDate = string.Empty;

		public string StartDate
		{
			// Dates are held as strings with no format enforced here.
			get { return _StartDate; }
			set { _StartDate = value; }
		}
		#endregion

		#region ExpirationDate
		/// <summary>
		/// ExpirationDate
		/// </summary>
		private string _ExpirationDate = string.Empty;

		public string ExpirationDate
		{
			get { return _ExpirationDate; }
			set { _ExpirationDate = value; }
		}
		#endregion

		#region Priority
		/// <summary>
		/// Priority
		/// </summary>
		private string _Priority = string.Empty;

		public string Priority
		{
			// Held as text, so priorities sort as strings.
			get { return _Priority; }
			set { _Priority = value; }
		}
		#endregion

		#region AssignedTo
		/// <summary>
		/// AssignedTo
		/// </summary>
		private string _AssignedTo = string.Empty;

		public string AssignedTo
		{
			get { return _AssignedTo; }
			set { _AssignedTo = value; }
		}
		#endregion

		#region CallerName
		/// <summary>
		/// CallerName
		/// </summary>
		private string _CallerName = string.Empty;

		public string CallerName
		{
			get { return _CallerName; }
			set { _CallerName = value; }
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

	#region talviVexGetCustomerDetail
	/// <summary>
	/// This is the main entity for the TALVIVEXGetCustomerDetail
	/// </summary>
	[Serializable]
	public class TALVIVEXGetCustomerDetail : List<talviVexGetCustomerDetail>
	{
		//Nothing to do here
	}
	#endregion
}
