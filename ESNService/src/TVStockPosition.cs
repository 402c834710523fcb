/*
 * Names a list of tvStockPosition entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class TVStockPosition : List<tvStockPosition>
	{
	}
}
