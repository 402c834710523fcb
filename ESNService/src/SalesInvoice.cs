/*
 * Names a list of SalesInvoiceResponse entries as a single serializable type.
 */
using System;
using System.Collections.Generic;
using QuaroVik.Models;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class SalesInvoice : List<SalesInvoiceResponse>
	{
	}
}
