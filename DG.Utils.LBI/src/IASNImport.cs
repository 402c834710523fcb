/*
 * The ASN import contract. ImportASNs reports the retrieved and added counts through its ref
 * parameters.
 */
using System;

namespace DG.Utils.LBI
{
	public interface IASNImport
	{
        bool ImportASNs(string sConnectString, int iExportModuleID, DateTime dtFromDate, DateTime dtToDate, int iPSNVendorID, ref int iRecordsRetrieved, ref int iRecordsAdded);
    }
}
