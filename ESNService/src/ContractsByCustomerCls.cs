/*
 * Result types for contracts looked up by customer: ContractsByCustomer is a list of responses,
 * each with Status, StatusDescription and a ContractsByCustomerArray of ContractByCustomer
 * records. Each contract carries customer and bill-to address fields, a type, billing cycle,
 * dates, an active flag and a list of ContractMeterDetail entries. The classes only hold values
 * through plain properties; the array starts empty, while the AdditionalParameters lists and
 * ContractMeterDetails start null.
 */
using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// Summary description for ContractsByCustomerCls.
	/// </summary>

	[Serializable]
	public class ContractsByCustomer:System.Collections.Generic.List<ContractsByCustomerResponse>
	{
		public ContractsByCustomer()
		{}
	}

	[Serializable]
	public class ContractsByCustomerResponse
	{
		
		#region " Operation "
		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<String, String>> AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}


		private string _status = string.Empty;
		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		private string _statusDescription = string.Empty;
		public string StatusDescription
		{
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}

		/// <summary>
		/// Created with the response so contracts can be added without a null check first.
		/// </summary>
		private ContractsByCustomerArray _contractsByCustomerArray = new ContractsByCustomerArray();

		public ContractsByCustomerArray ContractsByCustomerArray
		{
			get { return _contractsByCustomerArray; }
			set { _contractsByCustomerArray=value;}
		}

		#endregion
	}

	[Serializable]
	public class ContractsByCustomerArray:System.Collections.Generic.List<ContractByCustomer>
		{}


	/// <summary>
	/// One contract; strings start null, StartDate and ExpirationDate start at DateTime.MinValue
	/// and IsActive starts false, and since IsActive and ContractStatus are set separately nothing
	/// here keeps them consistent or compares the two dates.
	/// </summary>
	[Serializable]
	public class ContractByCustomer
	{
		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<String, String>> AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}

		private string _contractNumber;

		public string ContractNumber
		{
			get { return _contractNumber; }
			set { _contractNumber = value; }
		}

		private string _customerNumber;

		public string CustomerNumber
		{
			get { return _customerNumber; }
			set { _customerNumber = value; }
		}

		private string _customerAddress;

		public string CustomerAddress
		{
			get { return _customerAddress; }
			set { _customerAddress = value; }
		}

		private string _customerCity;

		public string CustomerCity
		{
			get { return _customerCity; }
			set { _customerCity = value; }
		}

		private string _customerState;

		/// <summary>
		/// The property CustomerSate stores into _customerState; serializers that map public
		/// properties by name, such as XmlSerializer, write and expect CustomerSate, so renaming it
		/// changes the serialized shape.
		/// </summary>
		public string CustomerSate
		{
			get { return _customerState; }
			set { _customerState = value; }
		}

		private string _customerZip;

		public string CustomerZip
		{
			get { return _customerZip; }
			set { _customerZip = value; }
		}

		private string _billToCustomerNumber;

		public string BillToCustomerNumber
		{
			get { return _billToCustomerNumber; }
			set { _billToCustomerNumber = value; }
		}

		private string _billToAddress;

		public string BillToAddress
		{
			get { return _billToAddress; }
			set { _billToAddress = value; }
		}

		private string _billToCity;

		public string BillToCity
		{
			get { return _billToCity; }
			set { _billToCity = value; }
		}

		private string _billToState;

		public string BillToState
		{
			get { return _billToState; }
			set { _billToState = value; }
		}

		private string _billToZip;

		public string BillToZip
		{
			get { return _billToZip; }
			set { _billToZip = value; }
		}

		private string _contractType;

		public string ContractType
		{
			get { return _contractType; }
			set { _contractType = value; }
		}

		private string _contractTypeDescription;

		public string ContractTypeDescription
		{
			get { return _contractTypeDescription; }
			set { _contractTypeDescription = value; }
		}

		private string _baseBillingCycle;

		public string BaseBillingCycle
		{
			get { return _baseBillingCycle; }
			set { _baseBillingCycle = value; }
		}

		private string _poNumber;

		public string PONumber
		{
			get { return _poNumber; }
			set { _poNumber = value; }
		}

		private DateTime _startDate;

		public DateTime StartDate
		{
			get { return _startDate; }
			set { _startDate = value; }
		}

		private DateTime _expirationDate;

		public DateTime ExpirationDate
		{
			get { return _expirationDate; }
			set { _expirationDate = value; }
		}

		private bool _isActive;

		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		private string _contractStatus;

		public string ContractStatus
		{
			get { return _contractStatus; }
			set { _contractStatus = value; }
		}


		/// <summary>
		/// Starts null, so a contract without meter details may hold either null or an empty list,
		/// and readers must handle both.
		/// </summary>
		private List<ContractMeterDetail> _contractMeterDetail;

		public List<ContractMeterDetail> ContractMeterDetails
		{
			get { return _contractMeterDetail; }
			set { _contractMeterDetail = value; }
		}


	}

	/// <summary>
	/// Carries no [Serializable] attribute, unlike the other types in this file, so serializers
	/// that demand it can fail on a graph holding a ContractMeterDetail, while property-based ones
	/// such as XmlSerializer do not need it.
	/// </summary>
	public class ContractMeterDetail
	{

		private string _contractMeterGroup;

		public string ContractMeterGroup
		{
			get { return _contractMeterGroup; }
			set { _contractMeterGroup = value; }
		}

		/// <summary>
		/// Nullable, so null means no allowance was supplied, distinct from an allowance of 0;
		/// reading .Value while it is null throws InvalidOperationException.
		/// </summary>
		private Nullable<int> _allowance;

		public Nullable<int> Allowance
		{
			get { return _allowance; }
			set { _allowance = value; }
		}

		/// <summary>
		/// Nullable for the same reason; in a lifted expression such as MeterRate * 2 a null rate
		/// yields null rather than 0, so check HasValue or use GetValueOrDefault() before
		/// arithmetic.
		/// </summary>
		private Nullable<decimal> _meterRate;

		public Nullable<decimal> MeterRate
		{
			get { return _meterRate; }
			set { _meterRate = value; }
		}

		private string _overagebillingCycle;

		public string OverageBillingCycle
		{
			get { return _overagebillingCycle; }
			set { _overagebillingCycle = value; }
		}


	}
 
}
