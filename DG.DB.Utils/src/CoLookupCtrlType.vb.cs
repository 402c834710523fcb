/*
 * Describes one lookup control type read from the database and builds the SQL used to search it.
 * Load reads LookupCtrlTypesEx when that table exists; otherwise LoadLegacy derives the same
 * fields from LookupCtrlTypes. Both paths then parse SQLSelect and split ColumnStringEx into
 * ColumnSettings. The column accessors map display column n to select field n + 1, because select
 * field 0 is the ID. GetAutoFillQuery combines the ID and column fields with SQLFrom, then lets
 * GetQueryWhere add a WHERE clause built from the search text, filter level and the stored
 * constraints.
 */
using System;
using System.Collections.Specialized;
using System.Text;

namespace DG
{
	namespace DB
	{
		namespace Utils
		{
			namespace ControlBL
			{
				public class CoLookupCtrlType : IListMetaInfo
				{
					private const string ME_NAME = "CoLookupCtrlType";

					/// <summary>
					/// Chooses which comparison GetQueryWhere builds from the search text.
					/// </summary>
					public enum enmFilterLevel : int
					{
						ID = 0,
						PrimaryFull = 1,
						PrimaryStart = 2,
						PrimaryContains = 3,
						SecondaryStart = 4,
						SecondaryContains = 5,
						Any = 6
					}

					/// <summary>
					/// Code and Quick fetch a single row ordered by the primary field. Only List
					/// and Quick add SelectionConstraints.
					/// </summary>
					public enum enmFilterSource : int
					{
						Code = 0,
						Quick = 1,
						List = 2
					}
					public string LookupType = string.Empty;
					public string SQLSelect = string.Empty;
					public string SQLFrom = string.Empty;
					public bool HideSystemCodes;
					public int InterfaceObjectID;
					public int InterfaceObjectMode;
					public string ColumnStringEx = string.Empty;
					public string StaticBaseConstraints = string.Empty;
					public string SelectionConstraints = string.Empty;
					public string SearchCriteria = string.Empty;
					public string Grouping = string.Empty;
					public string BranchFilter = string.Empty;
					public int LookupTypeFlags;
					/// <summary>
					/// Holds the parsed SQLSelect. IDDataField, ColumnDataField and OrderBy read
					/// its select fields, so they depend on Load having parsed first.
					/// </summary>
					private DB.Parsing.SQLParser _queryObj = new DB.Parsing.SQLParser();

					private CoAddIns _objAddIns;
					private bool _bDisplaySecondaryField = true;
					private bool _bQuickSearchSecondaryField = true;
					private int _lColumnsWidth;
					/// <summary>
					/// Keyed by column name, with a numeric suffix for duplicates. The insertion
					/// order follows ColumnStringEx, so entry i matches select field i + 1.
					/// </summary>
					private OrderedDictionary _ColumnSettings = new OrderedDictionary();

					public CoLookupCtrlType()
					{
					}

					/// <summary>
					/// Loads at once. This throws ApplicationException when the Ex table exists but
					/// holds no row for the type.
					/// </summary>
					public CoLookupCtrlType(string sLookupType)
					{
						Load(sLookupType);
					}

					public void LoadLegacy(string strLookupType)
					{
						DB.Results qr = null;
						string strWhere = "";
						DB.SQLString sq = new DB.SQLString();

						LookupType = strLookupType;

						// The REPLACE chain appends a zero format hint after every justification
						// so the column string reads in triples. For example, "Code,0,Desc,1"
						// becomes "Code,0,0,Desc,1,0".
						sq.Append("SELECT *, ColumnStringEx = REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ColumnString, ', 0, ',',0,'), ', 0',',0'), ',0',',0,XX'), ',1',',1,XX'), ',2',',2,XX'), ',XX',',0') FROM LookupCtrlTypes WHERE Type = [@Type] ");
						sq.addString("@Type", strLookupType, 0);
						if (Connection.ExecuteSQLStringWithRs(sq, out qr)) {
							LookupType = strLookupType;
							InterfaceObjectID = qr.NZFieldValueInt("InterfaceObjectID");
							InterfaceObjectMode = qr.NZFieldValueInt("InterfaceObjectMode");
							SQLSelect = qr.FieldValueString("SQLSelect");
							SQLFrom = qr.FieldValueString("SQLFrom");
							strWhere = qr.FieldValueString("SQLWhere");
							ColumnStringEx = qr.FieldValueString("ColumnStringEx");
							BranchFilter = qr.NZFieldValueString("BranchFilter");
							LookupTypeFlags = qr.NZFieldValueInt("LookupTypeFlags");

							// An empty char array trims whitespace. The leading WHERE keyword is
							// then dropped so only the condition is stored in SearchCriteria.
							strWhere = strWhere.TrimStart(new char[0]);
							if (strWhere.Length >= 5 && strWhere.Substring(0, 5).ToUpper() == "WHERE") {
								strWhere = strWhere.Substring(5);
							}
							SearchCriteria = strWhere;
							// Legacy rows carry no static or selection constraints.
							StaticBaseConstraints = "";
							SelectionConstraints = "";
							Grouping = "";

							string upper = strWhere.ToUpper();
							// Grouping is cut from the upper-cased text, so it is stored in upper
							// case. For example, "A = 1 group by X" gives Grouping "GROUP BY X"
							// and SearchCriteria "A = 1".
							if (upper.Contains("GROUP BY ")) {
								Grouping = upper.Substring(upper.IndexOf("GROUP BY "), upper.Length - upper.IndexOf("GROUP BY ")).Trim();
								strWhere = strWhere.Substring(0, upper.IndexOf("GROUP BY ")).Trim();
								SearchCriteria = strWhere;
							}
						}
						Connection.CloseResults(qr);
					}

					/// <summary>
					/// An empty or null type leaves every field unchanged. When LookupCtrlTypesEx
					/// is absent the legacy table is used, and that path skips width setup.
					/// </summary>
					public void Load(string sLookupType)
					{
						DB.SQLString sq = null;
						DB.Results qr = null;

						if (string.IsNullOrEmpty(sLookupType)) {
							return;
						}

						LookupType = sLookupType;

						sq = new DB.SQLString();
						// The probe returns true only when the Ex table exists. In the fallback,
						// DisplaySecondaryField and QuickSearchSecondaryField stay true and
						// ColumnsWidth stays 0.
						sq.Append("SELECT CAST(1 AS BIT) FROM sys.objects WHERE object_id = OBJECT_ID('[dbo].[LookUpCtrlTypesEx]')");
						if (!Connection.GetSingleDBValueBool(sq.getSQLString())) {
							LoadLegacy(sLookupType);
							_queryObj.Parse(SQLSelect, true);
							LoadColumnSettings();
							return;
						}

						sq.Reset();
						sq.Append("SELECT * FROM LookupCtrlTypesEx WHERE Type = [@Type] ");
						sq.addString("@Type", sLookupType);
						if (Connection.ExecuteSQLStringWithRs(sq, out qr)) {
							LookupType = sLookupType;
							InterfaceObjectID = qr.NZFieldValueInt("InterfaceObjectID");
							InterfaceObjectMode = qr.NZFieldValueInt("InterfaceObjectMode");
							SQLSelect = qr.FieldValueString("SQLSelect");
							SQLFrom = qr.FieldValueString("SQLFrom");
							BranchFilter = qr.NZFieldValueString("BranchFilter");
							LookupTypeFlags = qr.NZFieldValueInt("LookupTypeFlags");
							StaticBaseConstraints = qr.FieldValueString("StaticBaseConstraints");
							SelectionConstraints = qr.FieldValueString("SelectionConstraints");
							SearchCriteria = qr.FieldValueString("SearchCriteria");
							Grouping = qr.FieldValueString("Grouping");
							ColumnStringEx = qr.FieldValueString("ColumnStringEx");
							HideSystemCodes = qr.FieldValueBool("HideSystemCodes");
						} else {
							throw new ApplicationException("Unable to initialize lookup type provided:  " + sLookupType);
						}
						Connection.CloseResults(qr);
						sq = null;

						// Parse the list columns so that we can alter the where clause as needed.
						_queryObj.Parse(SQLSelect, true);

						// Parse out the column attributes / settings
						LoadColumnSettings();

						// i counts from 1, so i == 2 is the second column, the one used as the
						// secondary field.
						int i = 1;
						foreach (ColumnInfo objColSetting in ColumnSettings.Values) {
							if (i == 2) {
								if (global::DG.Common.Utils.Enum.HasFlag(objColSetting.FormatHint, global::DG.Common.Utils.Format.DataFormatHint.NoSecondaryDisplay)) {
									_bDisplaySecondaryField = false;
								}
								// For AR_INVOICE_NUMBER, quick search never uses the secondary
								// field, whatever its format hint says.
								if (LookupType == "AR_INVOICE_NUMBER" || global::DG.Common.Utils.Enum.HasFlag(objColSetting.FormatHint, global::DG.Common.Utils.Format.DataFormatHint.NoSecondaryQuickSearch)) {
									_bQuickSearchSecondaryField = false;
								}
							}

							// Every column gets width 100 in LoadColumnSettings, so three columns
							// give 300, and 317 after the addition below.
							_lColumnsWidth += objColSetting.ColumnWidth;
							i += 1;
						}

						// 17 is the forced scroll bar width.
						_lColumnsWidth += 17;
					}

					/// <summary>
					/// This satisfies IListMetaInfo. It always reads empty, and the setter discards
					/// the value.
					/// </summary>
					public string DialogTitle {
						get { return ""; }
						set {}
					}

					public bool DisplaySecondaryField {
						get { return _bDisplaySecondaryField; }
					}

					public bool QuickSearchSecondaryField {
						get { return _bQuickSearchSecondaryField; }
					}

					public int ColumnsWidth {
						get { return _lColumnsWidth; }
					}

					/// <summary>
					/// Select field 0 is the ID column, which is not part of ColumnSettings.
					/// </summary>
					public string IDDataField {
						get { return _queryObj.oQuery.selectPart.selectFields[0].value; }
					}

					public string PrimaryDataField {
						get { return ColumnDataField(0); }
					}

					public string SecondaryDataField {
						get { return ColumnDataField(1); }
					}

					/// <summary>
					/// iCol is a zero-based display column. Column 0 is the primary field and
					/// column 1 the secondary field.
					/// </summary>
					public string ColumnDataField(int iCol)
					{
						return _queryObj.oQuery.selectPart.selectFields[iCol + 1].value;
					}

					/// <summary>
					/// This matches on ColumnInfo.ColumnName, not the suffixed dictionary key, so
					/// the first column with that name wins. It returns "" when no column matches.
					/// </summary>
					public string ColumnDataField(string sColName)
					{
						for (int i = 0; i < ColumnSettings.Count; i++) {
							if (((ColumnInfo)_ColumnSettings[i]).ColumnName == sColName) {
								return ColumnDataField(i);
							}
						}

						return "";
					}

					/// <summary>
					/// col is a zero-based display column. For example, 0 gives " ORDER BY
					/// &lt;primary field&gt; ASC", while a negative or too-large value gives "".
					/// </summary>
					public string OrderBy(int col)
					{
						col += 1;
						if (col > 0 && col < _queryObj.oQuery.selectPart.selectFields.Count) {
							string field = _queryObj.oQuery.selectPart.selectFields[col].value;
							return " ORDER BY " + field + " ASC";
						} else {
							return "";
						}
					}

					public OrderedDictionary ColumnSettings {
						get { return _ColumnSettings; }
					}

					/// <summary>
					/// Splits ColumnStringEx by commas and reads it in triples: name, justification
					/// and format hint. A non-numeric justification or hint makes int.Parse throw,
					/// and a count that is not a multiple of three runs past the array.
					/// </summary>
					private void LoadColumnSettings()
					{
						string[] asCol = ColumnStringEx.Split(',');
						ColumnInfo objColInfo = null;

						ColumnSettings.Clear();

						for (int i = 0; i < asCol.Length; i += 3) {
							objColInfo = new ColumnInfo();
							objColInfo.ColumnName = asCol[i];
							objColInfo.ColumnJustification = int.Parse(asCol[i + 1]);
							objColInfo.FormatHint = (global::DG.Common.Utils.Format.DataFormatHint)int.Parse(asCol[i + 2]);
							objColInfo.ColumnWidth = 100;
							objColInfo.DisplayName = "";

							// Blank names get no localized display name.
							if (objColInfo.ColumnName.Trim() != "") {
								objColInfo.DisplayName = global::DG.Resources.Strings.StringGet(LookupType, global::DG.Resources.Strings.ConvertStringToLocalizationKey(objColInfo.ColumnName), global::DG.Resources.Ops.LeaveAlone);
							}

							int j = 1;

							string strColName = objColInfo.ColumnName;

							// Repeated names get a suffix. A second "Code" is keyed "Code1" and a
							// third "Code2".
							while (ColumnSettings.Contains(strColName)) {
								strColName = objColInfo.ColumnName + j;
								j += 1;
							}
								
							ColumnSettings.Add(strColName, objColInfo);
						}

					}

					public DB.SQLString GetAutoFillQuery(string strQueryText, enmFilterSource enmSource, enmFilterLevel enmFilter)
					{
						int i = 0;

						DB.SQLString sqQuery = new DB.SQLString();

						// Code and Quick search need only the first match. List returns every
						// matching row.
						if (enmSource != enmFilterSource.List) {
							sqQuery.Append("SELECT TOP 1 ");
						} else {
							sqQuery.Append("SELECT ");
						}

						sqQuery.Append(IDDataField);

						// i follows the column order, so the select list is the ID followed by
						// each column's field.
						foreach (ColumnInfo objCol in ColumnSettings.Values) {
							sqQuery.Append(", ");
							sqQuery.Append(ColumnDataField(i++));
						}

						sqQuery.Append(" ");
						sqQuery.Append(SQLFrom);

						GetQueryWhere(sqQuery, strQueryText, enmSource, enmFilter);

						if (enmSource != enmFilterSource.List) {
							sqQuery.Append(" ORDER BY ");
							sqQuery.Append(PrimaryDataField);
							sqQuery.Append(" ASC");
						}

						return sqQuery;
					}

					private void GetQueryWhere(DB.SQLString sqQuery, string strQueryText, enmFilterSource enmSource, enmFilterLevel enmFilter)
					{
						bool bFirstDone = false;
						bool bAddsecondary = true;
						StringBuilder sb = new StringBuilder();

						// Outside List, the secondary filter levels depend on the
						// QuickSearchSecondaryField setting.
						if (enmSource != enmFilterSource.List) {
							bAddsecondary = _bQuickSearchSecondaryField;
						}

						// Doubling single quotes keeps the text inside the quoted literals. A null
						// text throws here, before the empty check.
						strQueryText = strQueryText.Replace("'", "''");

						if (!string.IsNullOrEmpty(strQueryText)) {
							// The placeholders are filled in at the end. An unusable secondary
							// field yields (0 = 1), which matches no rows.
							switch (enmFilter) {
								case enmFilterLevel.PrimaryFull:
									sb.Append(" ( ");
									sb.Append(PrimaryDataField);
									sb.Append(" = '<varfull>' ) ");
									break;
								case enmFilterLevel.PrimaryStart:
									sb.Append(" ( ");
									sb.Append(PrimaryDataField);
									sb.Append(" LIKE '<varstart>') ");
									break;
								case enmFilterLevel.PrimaryContains:
									sb.Append(" ( ");
									sb.Append(PrimaryDataField);
									sb.Append(" LIKE '<var>' ) ");
									break;
								case enmFilterLevel.SecondaryStart:
									if (bAddsecondary && !string.IsNullOrEmpty(SecondaryDataField)) {
										sb.Append(" ( ");
										sb.Append(SecondaryDataField);
										sb.Append(" LIKE '<varstart>' ) ");
									} else {
										sb.Append(" (0 = 1) ");
									}
									break;
								case enmFilterLevel.SecondaryContains:
									if (bAddsecondary && !string.IsNullOrEmpty(SecondaryDataField)) {
										sb.Append(" ( ");
										sb.Append(SecondaryDataField);
										sb.Append(" LIKE '<var>' ) ");
									} else {
										sb.Append(" (0 = 1) ");
									}
									break;
								case enmFilterLevel.ID:
									sb.Append(" ( ");
									sb.Append(IDDataField);
									sb.Append(" = '" + strQueryText + "' ) ");
									break;
								case enmFilterLevel.Any:
									// Do the query as is.
									if (!string.IsNullOrEmpty(SearchCriteria)) {
										sb.Append(" ( ");
										sb.Append(SearchCriteria);
										sb.Append(" ) ");
									}
									break;
							}
						}

						switch (enmSource) {
							case enmFilterSource.List:
							case enmFilterSource.Quick:
								// From the list or Quick search, add any selection constraints.
								if (!string.IsNullOrEmpty(SelectionConstraints)) {
									// Selection constraints are always bracketed, and ANDed only
									// when a filter came before.
									bFirstDone = sb.Length > 0;
									if (bFirstDone) {
										sb.Append(" AND ");
									}

									sb.Append(" ( ");
									sb.Append(SelectionConstraints);
									sb.Append(" ) ");
								}
								break;
							case enmFilterSource.Code:
								// Do nothing with this.
								break;
						}

						// Now, if we have any static constraints, add them in.
						if (!string.IsNullOrEmpty(StaticBaseConstraints)) {
							// Static constraints are bracketed only when ANDed after earlier text;
							// on their own they are added bare.
							bFirstDone = sb.Length > 0;
							if (bFirstDone) {
								sb.Append(" AND (");
							}

							sb.Append(StaticBaseConstraints);

							if (bFirstDone) {
								sb.Append(" ) ");
							}
						}

						// This is measured before Grouping is added.
						bFirstDone = sb.Length > 0;

						if (!string.IsNullOrEmpty(Grouping)) {
							sb.Append(" ");
							sb.Append(Grouping);
						}

						// The replacements run over the whole builder, so placeholders inside
						// SearchCriteria or the constraints are filled too. For example,
						// PrimaryStart with "ab" gives "( <primary field> LIKE 'ab%')".
						sb.Replace("<varfull>", strQueryText);
						sb.Replace("<varstart>", strQueryText + "%");
						sb.Replace("<var>", "%" + strQueryText + "%");

						if (bFirstDone) {
							// WHERE is added only when a filter or constraint was built; when only
							// Grouping is present, no WHERE is added.
							sb.Insert(0, " WHERE ");
						}

						sqQuery.Append(sb);
					}

					/// <summary>
					/// The collection is built on first read and then reused. Lookup add-ins are
					/// loaded only when bit 1 of LookupTypeFlags is set; otherwise the collection
					/// stays empty.
					/// </summary>
					public CoAddIns AddIns {
						get {
							if (_objAddIns == null) {
								_objAddIns = new CoAddIns();

								if ((LookupTypeFlags & 1) == 1) {
									_objAddIns.Load(CoAddIn.enmDestinationTypeID.aiLookup, LookupType);
								}
							}

							return _objAddIns;
						}
					}
				}

				public interface IListFilterColumnMetaInfo
				{
					string ColumnKey { get; }
					string DisplayName { get; }
					string FilterDataType { get; }
					string SQLAlias { get; }
					bool UseExtendedFrom { get; }
				}

				/// <summary>
				/// CoLookupCtrlType implements this with an always-empty DialogTitle.
				/// </summary>
				public interface IListMetaInfo
				{
					string DialogTitle { get; }
					string IDDataField { get; }
					OrderedDictionary ColumnSettings { get; }
				}
			}
		}
	}
}
