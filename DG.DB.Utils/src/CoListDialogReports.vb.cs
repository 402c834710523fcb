/*
 * Loads the reports offered for one dialog type into an in-memory list. Load runs the
 * ListDialogReports_Load procedure with the dialog type and the untrimmed application user name.
 * It builds one CoListDialogReport per row and appends it. Load does not clear earlier entries,
 * and Add appends to the same list. Count and the indexer read that list, which is created on
 * first use.
 */
using System;
using System.Collections.Generic;
using DG.DB;
namespace DG
{
	namespace DB
	{
		namespace Utils
		{
			namespace ControlBL
			{
				public class CoListDialogReports
				{
					private const string ME_NAME = "CoListDialogReports";
					private List<CoListDialogReport> _m_col;

					private List<CoListDialogReport> _col {
						get {
							if (_m_col == null) {
                                _m_col = new List<CoListDialogReport>();
							}
							return _m_col;
						}
						set { _m_col = value; }
					}

					public void Load(string strDialogType)
					{
						CoListDialogReport objListDialogReport = null;
						Results qr = null;
						string strSQL = string.Empty;

						// Unlike the links loader, the user name is passed without trimming.
						strSQL = "EXEC ListDialogReports_Load " + Basic.SQLQuotedString(strDialogType) + "," + Basic.SQLQuotedString(global::DG.Environment.Common.AppUserName);
						if (Connection.GetResults(strSQL, ref qr)) {
							while (qr.HasMoreRecords()) {
								objListDialogReport = new CoListDialogReport();
								// Every object gets the dialog type it was loaded for, not a value
								// read from the row.
								objListDialogReport.ListDialogReportID = qr.FieldValueInt("ListDialogReportID");
								objListDialogReport.DialogType = strDialogType;
								objListDialogReport.ReportName = qr.FieldValueString("ReportName");
								objListDialogReport.Description = qr.FieldValueString("Description");
								objListDialogReport.ReportParamName = qr.FieldValueString("ReportParamName");
								objListDialogReport.ReportParamTypeID = qr.FieldValueInt("ReportParamTypeID");
								// The result column is named DisplayName, and GetGUILinkName
								// returns it.
								objListDialogReport.ReportDisplayName = qr.FieldValueString("DisplayName");
								qr.MoveNext();
								_col.Add(objListDialogReport);
								objListDialogReport = null;
							}
						}
						// CloseResults is called whether or not GetResults succeeded.
						Connection.CloseResults(qr);
					}

					public int Count {
						get { return _col.Count; }
					}

					public CoListDialogReport this[int nIndex] {
						get { return _col[nIndex]; }
					}

					public void Add(CoListDialogReport obj)
					{
						_col.Add(obj);
					}
				}
			}
		}
	}
}
