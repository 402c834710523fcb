using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// Summary description for CustomerListExtCls.
	/// </summary>
	/// 
	/// Custom Type for GetCustomerListExt 
	/// 

	[Serializable]
	public class CustomerListExt:System.Collections.Generic.List<CustomerListExtResponse>
	{
		/// <summary>
		/// Outer list of CustomerListExtResponse items, declared elsewhere in the namespace.
		/// </summary>
		public CustomerListExt()
		{}
	}

  
}
