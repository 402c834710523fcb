using System;
using System.Collections.Generic;
using PriviLix.GARBERO.SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// The shared reply fields come from StandardResponse; this class adds only the vendor list.
	/// </summary>
	[Serializable]
	public class VendorsResponse : PriviLix.GARBERO.QuaroVik.Models.StandardResponse
	{
		/// <summary>
		/// Null until assigned.
		/// </summary>
		private List<PriviLix.GARBERO.SyviZo.Models.ESN_Vendor> _vendors;

		public List<PriviLix.GARBERO.SyviZo.Models.ESN_Vendor> Vendors
		{
			get { return _vendors; }
			set { _vendors = value; }
		}
	}
}
