/*
 * Names a list of MeterSourcesResponse entries as a single serializable type.
 */
using System;
using System.Collections.Generic;
using QuaroVik.Models;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class MeterSources : List<MeterSourcesResponse>
	{
	}
}
