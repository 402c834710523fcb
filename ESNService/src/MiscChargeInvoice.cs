/*
 * Names a list of MiscChargeInvoiceResponse entries as a single serializable type.
 */
using System;
using System.Collections.Generic;
using QuaroVik.Models;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class MiscChargeInvoice : List<MiscChargeInvoiceResponse>
	{
	}
}
