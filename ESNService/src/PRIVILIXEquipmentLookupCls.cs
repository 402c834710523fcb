using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// Summary description for PRIVILIXEquipmentLookupCls.
	/// </summary>
	/// 
	/// Custom Type for PRIVILIX Equipment Lookup
	/// 

	[Serializable]
	public class PRIVILIXEquipmentLookUpList:System.Collections.Generic.List<privilixEquipmentLookUpList>
	{
		/// <summary>
		/// List of privilixEquipmentLookUpList items, a type declared elsewhere in the namespace.
		/// </summary>
		public PRIVILIXEquipmentLookUpList()
		{}
	}

	[Serializable]
	public class PRIVILIXEquipmentLookUpArray:System.Collections.Generic.List<privilixEquipmentLookUpArray>
	{
		/// <summary>
		/// List of privilixEquipmentLookUpArray items, also declared elsewhere.
		/// </summary>
		public PRIVILIXEquipmentLookUpArray()
		{}
	}


}
