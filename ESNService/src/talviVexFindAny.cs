using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexFindAny
	/// <summary>
	/// This is the main entity for Find Any Method
	/// </summary>
	[Serializable]
	public class talviVexFindAny
	{
		#region MoreCustomers
		/// <summary>
		/// This keeps track if there are more customers in search
		/// </summary>
		private Boolean _moreCustomers;

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>
		/// The status.
		/// </value>
		public Boolean MoreCustomers
		{
			// Defaults to false, so a result built without setting this reports no further
			// customers.
			get { return _moreCustomers; }
			set { _moreCustomers = value; }
		}
		#endregion

		#region MoreContacts
		/// <summary>
		/// This keeps track if there are more contacts in search
		/// </summary>
		private Boolean _moreContacts;

		public Boolean MoreContacts
		{
			// Defaults to false when unset, which reads the same as no more contacts.
			get { return _moreContacts; }
			set { _moreContacts = value; }
		}
		#endregion

		#region MoreEquipmentContracts
		/// <summary>
		/// This keeps track if there are more equipment contracts in search
		/// </summary>
		private Boolean _moreEquipmentContracts;

		public Boolean MoreEquipmentContracts
		{
			// Defaults to false when unset, so callers cannot tell an unset flag from a complete
			// equipment contract list.
			get { return _moreEquipmentContracts; }
			set { _moreEquipmentContracts = value; }
		}
		#endregion

		#region MoreItems
		/// <summary>
		/// This keeps track if there are more Items Not On Contract in search
		/// </summary>
		private Boolean _moreItems;

		public Boolean MoreItems
		{
			// Defaults to false when unset, like the other three More flags.
			get { return _moreItems; }
			set { _moreItems = value; }
		}
		#endregion

		#region Customers
		/// <summary>
		/// This is the list of Customers 
		/// </summary>
		private TALVIVEXFindAnyCustomerArray _customers;

		public TALVIVEXFindAnyCustomerArray Customers
		{
			// No initializer, so this stays null unless set; check for null before counting or
			// iterating.
			get { return _customers; }
			set { _customers = value; }
		}
		#endregion

		#region Contacts
		/// <summary>
		/// This is the list of Contacts 
		/// </summary>
		private TALVIVEXFindAnyContactArray _contacts;

		public TALVIVEXFindAnyContactArray Contacts
		{
			// Stays null unless set, so a search with no contacts may return null rather than an
			// empty list.
			get { return _contacts; }
			set { _contacts = value; }
		}
		#endregion

		#region EquipmentContracts
		/// <summary>
		/// This is the list of Equipment Contracts 
		/// </summary>
		private TALVIVEXFindAnyEquipmentContractArray _equipmentContracts;

		public TALVIVEXFindAnyEquipmentContractArray EquipmentContracts
		{
			// Stays null unless set; read it with a null check.
			get { return _equipmentContracts; }
			set { _equipmentContracts = value; }
		}
		#endregion

		#region ItemsNotOnContractArray
		/// <summary>
		/// This is the list of Items Not On Contract 
		/// </summary>
		private TALVIVEXFindAnyItemsNotOnContractArray _itemsNotOnContractArray;
		
		/// <summary>
		/// The property name drops the Array suffix that the backing field carries, so serialized
		/// output uses ItemsNotOnContract.
		/// </summary>
		public TALVIVEXFindAnyItemsNotOnContractArray ItemsNotOnContract
		{
			get { return _itemsNotOnContractArray; }
			set { _itemsNotOnContractArray = value; }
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
			// Never initialized here, so this is null unless the service fills it; the list allows
			// duplicate keys.
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the actual Status
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts as an empty string rather than null, so an unset status serializes as empty.
			get { return _status; }
			set { _status = value; }
		}
		#endregion

		#region StatusDescription
		/// <summary>
		/// This keeps track of the Status Description. In case of any abnormal behaviour
		/// </summary>
		private String _statusDescription = String.Empty;

		public String StatusDescription
		{
			// Starts as an empty string, so it only carries text when something set it.
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		#endregion
	}
	#endregion

	#region talviVexFindAnyCustomer
	/// <summary>
	/// This is the main entity for Customers in Find Any Method
	/// </summary>
	[Serializable]
	public class TALVIVEXFindAnyCustomerArray : List<talviVexFindAnyCustomer>
	{
		// Nothing to add here
	}
	#endregion

	#region talviVexFindAnyContact
	/// <summary>
	/// This is the main entity for Contacts in Find Any Method
	/// </summary>
	[Serializable]
	public class TALVIVEXFindAnyContactArray : List<talviVexFindAnyContact>
	{
		// Nothing to add here
	}
	#endregion

	#region talviVexFindAnyEquipmentContract
	/// <summary>
	/// This is the main entity for Equipment Contracts in Find Any Method
	/// </summary>
	[Serializable]
	public class TALVIVEXFindAnyEquipmentContractArray : List<talviVexFindAnyEquipmentContract>
	{
		// Nothing to add here
	}

	/// <summary>
	/// This is the main entity for Equipement Contract
	/// </summary>
	[Serializable]
	public class talviVexFindAnyEquipmentContract
	{
		#region ContractDetailID
		/// <summary>
		/// This is the unique identification number of the equipment contract record
		/// </summary>
		private int _contractDetailID;

		public int ContractDetailID
		{
			// An int with no initializer, so an unset record reports zero.
			get { return _contractDetailID; }
			set { _contractDetailID = value; }
		}
		#endregion

		#region ContractNumber
		/// <summary>
		/// This is the contract number of this equipment contract record
		/// </summary>
		private string _contractNumber = string.Empty;

		public string ContractNumber
		{
			// String members of this record all start as empty strings, never null, until a caller
			// assigns null.
			get { return _contractNumber; }
			set { _contractNumber = value; }
		}
		#endregion

		#region Description
		/// <summary>
		/// This is the description of this equipment contract record
		/// </summary>
		private string _description = string.Empty;

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		#endregion

		#region EquipmentNumber
		/// <summary>
		/// This is the equipment number of this equipment contract record
		/// </summary>
		private string _equipmentNumber = string.Empty;

		public string EquipmentNumber
		{
			get { return _equipmentNumber; }
			set { _equipmentNumber = value; }
		}
		#endregion

		#region SerialNumber
		/// <summary>
		/// This is the serial number of this equipment
		/// </summary>
		private string _serialNumber = string.Empty;

		public string SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}
		#endregion

		#region CustomerNumber
		/// <summary>
		/// This is the customer number of this equipment contract record
		/// </summary>
		private string _customerNumber = string.Empty;

		public string CustomerNumber
		{
			get { return _customerNumber; }
			set { _customerNumber = value; }
		}
		#endregion

		#region CustomerName
		/// <summary>
		/// This is the customer name of this equipment contract record
		/// </summary>
		private string _customerName = string.Empty;

		public string CustomerName
		{
			get { return _customerName; }
			set { _customerName = value; }
		}
		#endregion

		#region CustomerAddress
		/// <summary>
		/// This is the address of associated customer
		/// </summary>
		private string _customerAddress = string.Empty;

		public string CustomerAddress
		{
			get { return _customerAddress; }
			set { _customerAddress = value; }
		}
		#endregion

		#region IsItem
		/// <summary>
		/// This keeps track if the entity is an Item or Not
		/// </summary>
		private Boolean _isItem;

		public Boolean IsItem
		{
			// Defaults to false; when true, ItemNumber and ItemDescription describe the item.
			get { return _isItem; }
			set { _isItem = value; }
		}
		#endregion

		#region ItemNumber
		/// <summary>
		/// This is the item number of the item with the given equipment contract record
		/// </summary>
		private string _itemNumber = string.Empty;

		public string ItemNumber
		{
			get { return _itemNumber; }
			set { _itemNumber = value; }
		}
		#endregion

		#region ItemDescription
		/// <summary>
		/// This is the item description of the item with the given equipment contract record
		/// </summary>
		private string _itemDescription = string.Empty;

		public string ItemDescription
		{
			get { return _itemDescription; }
			set { _itemDescription = value; }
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
			// Stays null unless set; duplicate keys are allowed because this is a list of pairs,
			// not a dictionary.
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
		#endregion
	}
	#endregion

	#region talviVexFindAnyItemsNotOnContractArray
	/// <summary>
	/// This is the main entity for Items Not On Contract in Find Any Method
	/// </summary>
	[Serializable]
	public class TALVIVEXFindAnyItemsNotOnContractArray : List<talviVexFindAnyItemsNotOnContract>
	{
		// Nothing to add here
	}

	/// <summary>
	/// This is the main entity for Items Not On Contract
	/// </summary>
	[Serializable]
	public class talviVexFindAnyItemsNotOnContract
	{
		#region ItemNumber
		/// <summary>
		/// This is the item number of the item with the given equipment contract record
		/// </summary>
		private string _itemNumber = string.Empty;

		public string ItemNumber
		{
			// Starts as an empty string, so an unset item number serializes as empty rather than
			// missing.
			get { return _itemNumber; }
			set { _itemNumber = value; }
		}
		#endregion

		#region ItemDescription
		/// <summary>
		/// This is the item description of the item with the given equipment contract record
		/// </summary>
		private string _itemDescription = string.Empty;

		public string ItemDescription
		{
			get { return _itemDescription; }
			set { _itemDescription = value; }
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
