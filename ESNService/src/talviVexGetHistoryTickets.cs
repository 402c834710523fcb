using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexGetHistoryTickets
	/// <summary>
	/// This is the main entity for talviVexGetHistoryTickets
	/// </summary>
	[Serializable]
	public class TALVIVEXGetHistoryTickets : List<talviVexGetHistoryTickets>
	{
		// Nothing to do here
	}

	/// <summary>
	/// This is the main entity for talviVexGetHistoryTickets
	/// </summary>
	[Serializable]
	public class talviVexGetHistoryTickets
	{
		#region TotalItems
		/// <summary>
		/// This tells the total number of history support call tickets
		/// </summary>
		private int _totalItems;

		public int TotalItems
		{
			// An int that defaults to zero, and nothing here keeps it in step with the size of
			// TitcketList.
			get { return _totalItems; }
			set { _totalItems = value; }
		}
		#endregion

		#region TitcketList
		/// <summary>
		/// This is the list of HistoryTickets
		/// </summary>
		private TALVIVEXHistoryTicketList _ticketList;

		/// <summary>
		/// The property name is spelled TitcketList and serializes under that name, so renaming it
		/// changes what callers receive.
		/// </summary>
		public TALVIVEXHistoryTicketList TitcketList
		{
			// Stays null unless set, so a zero TotalItems may come with a null list.
			get { return _ticketList; }
			set { _ticketList = value; }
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

		#region Status
		/// <summary>
		/// This keeps track of the status of the talviVexGetHistoryTickets
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts empty until the history result is recorded.
			get { return _status; }
			set { _status = value; }
		}
		#endregion

		#region StatusDescription
		/// <summary>
		/// This is to check any abnormal behaviors
		/// </summary>
		private String _statusDescription = String.Empty;

		public String StatusDescription
		{
			// Starts empty and only holds text when set.
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		#endregion
	}

	/// <summary>
	/// This is the main entity for HistoryTicket List
	/// </summary>
	[Serializable]
	public class TALVIVEXHistoryTicketList : List<talviVexHistoryTicket>
	{
		// Nothing to add here
	}

	/// <summary>
	/// This is the main entity for the HistoryTicket
	/// </summary>
	[Serializable]
	public class talviVexHistoryTicket
	{
		#region RowNum
		/// <summary>
		/// This is the row number of the ticket in the list
		/// </summary>
		private int _rowNum;

		public int RowNum
		{
			// Defaults to zero; nothing here checks it against the ticket's position in the list.
			get { return _rowNum; }
			set { _rowNum = value; }
		}
		#endregion

		#region TicketNumber
		/// <summary>
		/// This is the unique identification number of the support call
		/// </summary>
		private string _ticketNumber = string.Empty;

		public string TicketNumber
		{
			// Starts empty, like every string member of this record.
			get { return _ticketNumber; }
			set { _ticketNumber = value; }
		}
		#endregion

		#region Title
		/// <summary>
		/// This is the title of the support call
		/// </summary>
		private string _title = string.Empty;

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		#endregion

		#region ContractNumber
		/// <summary>
		/// This is the contract number of the contract associated with the support call
		/// </summary>
		private string _contractNumber = string.Empty;

		public string ContractNumber
		{
			get { return _contractNumber; }
			set { _contractNumber = value; }
		}
		#endregion

		#region EquipmentNumber
		/// <summary>
		/// This is the equipment number associated with the support call
		/// </summary>
		private string _equipmentNumber = string.Empty;

		public string EquipmentNumber
		{
			// Starts empty; the equipment number is held as text, not parsed.
			get { return _equipmentNumber; }
			set { _equipmentNumber = value; }
		}
		#endregion

		#region CustomerName
		/// <summary>
		/// This is the name of the customer associated with the support call
		/// </summary>
		private string _customerName = string.Empty;

		public string CustomerName
		{
			get { return _customerName; }
			set { _customerName = value; }
		}
		#endregion

		#region CustomerNumber
		/// <summary>
		/// This is the customer number of the customer associated with the support call
		/// </summary>
		private string _customerNumber = string.Empty;

		public string CustomerNumber
		{
			get { return _customerNumber; }
			set { _customerNumber = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This is the status of the support call
		/// </summary>
		private string _status = string.Empty;

		public string Status
		{
			// This is the support call's own status, not the outcome of the request, which sits on
			// talviVexGetHistoryTickets.
			get { return _status; }
			set { _status = value; }
		}
		#endregion

		#region CallerName
		/// <summary>
		/// This is the name of the person responsible for calling the support call
		/// </summary>
		private string _callerName = string.Empty;

		public string CallerName
		{
			get { return _callerName; }
			set { _callerName = value; }
		}
		#endregion

		#region AssignedTo
		/// <summary>
		/// This is the Name of the personel assigned to work the ticket
		/// </summary>
		private string _assignedTo = string.Empty;

		public string AssignedTo
		{
			get { return _assignedTo; }
			set { _assignedTo = value; }
		}
		#endregion

		#region BillCode
		/// <summary>
		/// This is the bill code associated with the support call
		/// </summary>
		private string _billCode = string.Empty;

		public string BillCode
		{
			get { return _billCode; }
			set { _billCode = value; }
		}
		#endregion

		#region Type
		/// <summary>
		/// This is the type of the support call
		/// </summary>
		private string _type = string.Empty;

		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}
		#endregion

		#region Location
		/// <summary>
		/// This is the location of the Asset associated with the support call
		/// </summary>
		private string _location = string.Empty;

		public string Location
		{
			get { return _location; }
			set { _location = value; }
		}
		#endregion

		#region Queue
		/// <summary>
		/// This is which Work Queue the support call filtered into
		/// </summary>
		private string _queue = string.Empty;

		public string Queue
		{
			get { return _queue; }
			set { _queue = value; }
		}
		#endregion

		#region WorkOrderNumber
		/// <summary>
		/// This is the work order number associated with the support call
		/// </summary>
		private string _workOrderNumber = string.Empty;

		public string WorkOrderNumber
		{
			get { return _workOrderNumber; }
			set { _workOrderNumber = value; }
		}
		#endregion

		#region DateEntered
		/// <summary>
		/// This is the Date the support call was created on
		/// </summary>
		private string _dateEntered = string.Empty;

		public string DateEntered
		{
			// Dates are held as strings, so their format is whatever the setter supplies and
			// nothing here parses them.
			get { return _dateEntered; }
			set { _dateEntered = value; }
		}
		#endregion

		#region DateCompleted
		/// <summary>
		/// This is the date the support call was closed
		/// </summary>
		private string _dateCompleted = string.Empty;

		public string DateCompleted
		{
			// A string; it stays empty when nothing was set.
			get { return _dateCompleted; }
			set { _dateCompleted = value; }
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
