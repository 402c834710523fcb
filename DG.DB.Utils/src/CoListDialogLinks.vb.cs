/*
 * Loads the dialog links offered for one source dialog type and keeps them in an in-memory list.
 * Load runs the ListDialogLinks_Load procedure with the dialog type and the trimmed application
 * user name. It builds one CoListDialogLink per returned row and appends it to the list. Load
 * never clears the list, so calling it twice keeps the earlier rows, and Add appends to the same
 * list. Count and the indexer read that list.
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
				public class CoListDialogLinks
				{
					private const string ME_NAME = "CoListDialogLinks";
					private List<CoListDialogLink> _m_col;

					/// <summary>
					/// The list is created on first use, so Count, the indexer and Add work even if
					/// Load was never called.
					/// </summary>
					private List<CoListDialogLink> _col {
						get {
							if (_m_col == null) {
                                _m_col = new List<CoListDialogLink>();
							}
							return _m_col;
						}
						set { _m_col = value; }
					}

					public void Load(string strDialogType)
					{
						CoListDialogLink objListDialogLink = null;
						Results qr = null;
						string strSQL = string.Empty;

						// Both arguments pass through SQLQuotedString before being joined into the
						// EXEC text. The user name is trimmed here but not in the reports loader.
						strSQL = "EXEC ListDialogLinks_Load " + Basic.SQLQuotedString(strDialogType) + "," + Basic.SQLQuotedString(global::DG.Environment.Common.AppUserName.Trim());
						if (Connection.GetResults(strSQL, ref qr)) {
							while (qr.HasMoreRecords()) {
								objListDialogLink = new CoListDialogLink();
								objListDialogLink.ListDialogLinkID = qr.FieldValueInt("ListDialogLinkID");
								objListDialogLink.SourceDialogType = strDialogType;
								objListDialogLink.DestDialogType = qr.FieldValueString("DestDialogType");
								// The title is looked up under the source dialog type, using the
								// row's title converted to a localization key.
								objListDialogLink.DestDialogTitle = global::DG.Resources.Strings.StringGet(strDialogType, global::DG.Resources.Strings.ConvertStringToLocalizationKey(qr.FieldValueString("DestDialogTitle")), global::DG.Resources.Ops.LeaveAlone);
								// Assigning through the property converts the value to a key and
								// resets the cached localized column, as it does for the
								// destination key below.
								objListDialogLink.SourceFilterColumnKey = qr.FieldValueString("SourceFilterColumn");
								objListDialogLink.SourceFilterColumnSQL = qr.FieldValueString("SourceFilterColumnSQL");
								objListDialogLink.SourceUseExtendedFrom = qr.FieldValueBool("SourceUseExtendedFrom");
								objListDialogLink.DestFilterColumnKey = qr.FieldValueString("DestFilterColumn");
								objListDialogLink.DestFilterColumnSQL = qr.FieldValueString("DestFilterColumnSQL");
								objListDialogLink.DestUseExtendedFrom = qr.FieldValueBool("DestUseExtendedFrom");
								objListDialogLink.DestSecuredObjectID = qr.FieldValueString("DestSecuredObjectID");
								objListDialogLink.DestInterfaceObjectID = qr.FieldValueInt("DestInterfaceObjectID");
								// The link is already filled from the current row, so advancing
								// before the Add does not change what is stored.
								qr.MoveNext();
								_col.Add(objListDialogLink);
								objListDialogLink = null;
							}
						}
						// CloseResults is called whether or not GetResults succeeded.
						Connection.CloseResults(qr);
					}

					public int Count {
						get { return _col.Count; }
					}

					/// <summary>
					/// The index runs from 0 to Count - 1, and the underlying List throws outside
					/// that range.
					/// </summary>
					public CoListDialogLink this[int i] {
						get { return _col[i]; }
					}

					public void Add(CoListDialogLink obj)
					{
						_col.Add(obj);
					}
				}
			}
		}
	}
}
