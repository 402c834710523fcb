/*
 * Named serializable List<T> of talviVexFindCEIAnyContracts entries, with a public parameterless
 * constructor.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class TALVIVEXFindCEIAnyContractsArray : System.Collections.Generic.List<talviVexFindCEIAnyContracts>
	{
		public TALVIVEXFindCEIAnyContractsArray() {}
	}
}
