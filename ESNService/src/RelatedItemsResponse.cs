/*
 * Holds the items and contracts related to one piece of equipment, with a record count, a status
 * pair and extra key/value pairs.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class RelatedItemsResponse
	{
		private List<KeyValuePair<string, string>> _additionalparameters;
		private string _status = string.Empty;
		private string _statusDescription = string.Empty;
		/// <summary>
		/// Set by the caller and not derived from either list, so it need not equal
		/// RelatedItems.Count or Contracts.Count.
		/// </summary>
		private int _recordCount;
		/// <summary>
		/// Both lists start as null; readers must check each before iterating.
		/// </summary>
		private List<EquipmentRelatedItem> _relatedItems;
		private List<ESN_EquipmentContract> _contracts;

		/// <summary>
		/// Starts as "" unlike the lists, so EquipmentNumber never reads null unless a caller sets
		/// null.
		/// </summary>
		private string _equipmentNumber = string.Empty;

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			get { return _additionalparameters; }
			set { _additionalparameters = value; }
		}
		
		public int RecordCount
		{
			get { return _recordCount; }
			set { _recordCount = value; }
		}

		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		public string StatusDescription
		{
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}

		public string EquipmentNumber
		{
			get { return _equipmentNumber; }
			set { _equipmentNumber = value; }
		}

		public List<EquipmentRelatedItem> RelatedItems
		{
			get { return _relatedItems; }
			set { _relatedItems = value; }
		}

		public List<ESN_EquipmentContract> Contracts
		{
			get { return _contracts; }
			set { _contracts = value; }
		}
	}
}
