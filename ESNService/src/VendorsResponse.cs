/*
 * Extends StandardResponse with a list of ESN_Vendor entries; the list starts as null until
 * assigned.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class VendorsResponse : QuaroVik.Models.StandardResponse
	{
		private List<SyviZo.Models.ESN_Vendor> _vendors;

		public List<SyviZo.Models.ESN_Vendor> Vendors
		{
			get { return _vendors; }
			set { _vendors = value; }
		}
	}
}
