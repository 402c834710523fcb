/*
 * GetContractBillGroupList is a list of getContractBillGroupList entries, each holding an _Active
 * flag, a _Description, a _BillGroup and a pair list. Only the entry constructor does work: it
 * creates the pair list, so unlike most such types here the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// Summary description for GetContractBillGroupListCls.
	/// </summary>
	/// 
	/// Custom Type for GetContractBillGroupList
	/// 
	[Serializable]
	public class GetContractBillGroupList: System.Collections.Generic.List<getContractBillGroupList>
	{
		public GetContractBillGroupList()
		{}
	}

	[Serializable]
	public class getContractBillGroupList
	{
		public getContractBillGroupList()
		{
			// Goes through the _AdditionalParameters property, which writes _additionalParameters;
			// _Description and _BillGroup already start as string.Empty and _Active as false.
			_AdditionalParameters = new List<KeyValuePair<String, String>>();
		}

		private bool _active;

		public bool _Active
		{
			get { return _active; }
			set { _active = value; }
		}

		private string _description = string.Empty;

		public string _Description
		{
			get { return _description; }
			set { _description = value; }
		}

		private string _billGroup = string.Empty;

		public string _BillGroup
		{
			get { return _billGroup; }
			set { _billGroup = value; }
		}

		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<String, String>> _AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
	}


}
