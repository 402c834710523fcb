/*
 * Holds one service ticket row: its call and work order numbers, type, status, priority, cancel
 * and hold codes, linked calls, equipment, technician, dispatch flag and six dates.
 */
using System;
using QuaroVik.Models;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class getServiceTicketUpdateListArray
    {
		/// <summary>
		/// Every string field starts as "", so a new row never returns null text unless a caller
		/// sets null.
		/// </summary>
		private string callNumber = string.Empty;
		private string workOrderNumber = string.Empty;
		private string callType = string.Empty;
		private string status = string.Empty;
		private string priority = string.Empty;
		private string cancelCode = string.Empty;
		private string cancelDescription = string.Empty;
		private string description = string.Empty;
		private string onHoldCode = string.Empty;
		private string rescheduledCall = string.Empty;
		private string callbackCall = string.Empty;
		private string equipSerialNumber = string.Empty;
		private string equipmentNumber = string.Empty;
		private string masterCall = string.Empty;
		private string technician = string.Empty;
		/// <summary>
		/// Starts false, so a new row reads as not dispatched until a caller sets the flag.
		/// </summary>
		private bool dispatched = false;
		/// <summary>
		/// Not nullable, so an unset dispatch or close date stays DateTime.MinValue; code that
		/// needs to tell "no date" from a real date must test for that value.
		/// </summary>
		private DateTime dispatchDate;
		private DateTime closeDate;

		/// <summary>
		/// The same rule holds for these four dates; for example a ticket never updated returns
		/// DateTime.MinValue from LastUpdate, not null.
		/// </summary>
		private DateTime date;
		private DateTime reqDate;
		private DateTime estStartDate;
		private DateTime lastUpdate;

		public string CallNumber
		{
			get { return callNumber; }
			set { callNumber = value; }
		}
		
		public string WorkOrderNumber
		{
			get { return workOrderNumber; }
			set { workOrderNumber = value; }
		}
		
		public string CallType
		{
			get { return callType; }
			set { callType = value; }
		}
		
		public string Status
		{
			get { return status; }
			set { status = value; }
		}
		
		public string Priority
		{
			get { return priority; }
			set { priority = value; }
		}
		
		public string CancelCode
		{
			get { return cancelCode; }
			set { cancelCode = value; }
		}
		
		public string CancelDescription
		{
			get { return cancelDescription; }
			set { cancelDescription = value; }
		}
		
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		
		public string OnHoldCode
		{
			get { return onHoldCode; }
			set { onHoldCode = value; }
		}
		
		public string RescheduledCall
		{
			get { return rescheduledCall; }
			set { rescheduledCall = value; }
		}

		public string CallbackCall
		{
			get { return callbackCall; }
			set { callbackCall = value; }
		}
		
		public string EquipSerialNumber
		{
			get { return equipSerialNumber; }
			set { equipSerialNumber = value; }
		}
		
		public string EquipmentNumber
		{
			get { return equipmentNumber; }
			set { equipmentNumber = value; }
		}
		
		public string MasterCall
		{
			get { return masterCall; }
			set { masterCall = value; }
		}
		
		public string Technician
		{
			get { return technician; }
			set { technician = value; }
		}
		public bool Dispatched
		{
			get { return dispatched; }
			set { dispatched = value; }
		}

		public DateTime DispatchDate
		{
			get { return dispatchDate; }
			set { dispatchDate = value; }
		}
		
		public DateTime CloseDate
		{
			get { return closeDate; }
			set { closeDate = value; }
		}

		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}
		
		public DateTime ReqDate
		{
			get { return reqDate; }
			set { reqDate = value; }
		}

		public DateTime EstStartDate
		{
			get { return estStartDate; }
			set { estStartDate = value; }
		}
		
		public DateTime LastUpdate
		{
			get { return lastUpdate; }
			set { lastUpdate = value; }
		}
    }
}
