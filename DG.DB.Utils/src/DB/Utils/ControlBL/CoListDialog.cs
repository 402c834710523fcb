/*
 * Loads a list dialog's definition (its SQL select, from and extended-from parts, column layout,
 * title and filters) and exposes it to callers that build list queries. Load reads one row through
 * the ListDialogTypes_Load procedure, parses the select text with SQLParser, then assigns
 * ColumnStringEx, whose setter rebuilds the ordered ColumnSettings collection; InitQueryValues
 * follows the same parse-then-columns order from values supplied by the caller. Column and ID data
 * fields are read back from the parsed select list, where position 0 is the ID column and column i
 * sits at position i + 1. Links, reports, add-ins and filters are loaded lazily by DialogType on
 * first access and cached. Static helpers convert saved filter definitions between an XML form and
 * a JSON form with the same field order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Xml;
using System.Runtime.Serialization.Json;

using DG.Exceptions;
using DG.Resources;
using static DG.Common.Utils.Format;
using DG.DB;
using DG.DB.Parsing;

namespace DG.DB.Utils.ControlBL
{
    /// <summary>
    /// Holds one dialog definition; DialogType must be set before ColumnStringEx is assigned,
    /// because display names are looked up under it.
    /// </summary>
    public class CoListDialog : IListMetaInfo
    {
        private const  string ME_NAME = "CoListDialog";
        
        #region "Class Properties"

        public string DialogType=string.Empty;
        public string SQLSelect=string.Empty;
        public string SQLFromEx= string.Empty;
        public string SQLFrom = string.Empty;
        public bool IsProcType;
        public int InterfaceObjectID;
        public int InterfaceObjectMode;
        /// <summary>
        /// Backing field for ColumnStringEx; assign through the property so ColumnSettings stays in
        /// step with it.
        /// </summary>
        private string _sColumnStringEx=string.Empty;

        public bool HasCheckboxColumnHint;

        //Turns the old column string into the extended column setting string
        public static string ConvertColumnString(string sColumnString)
        {
            // Rewrites name,justification pairs into name,justification,formatHint triples with a
            // format hint of 0, e.g. "Name,1,Code,02" becomes "Name,1,0,Code,2,0"; null or empty
            // input is returned unchanged, an odd entry count throws IndexOutOfRangeException and
            // a non-numeric justification throws FormatException.
            if (string.IsNullOrEmpty(sColumnString))
                return sColumnString;
            string sConverted = sColumnString;
            string sNewColumnString = "";
            string[] sSplitColStringAyy = sConverted.Split(new string[] { "," }, StringSplitOptions.None);
            for (int x = 0; x < sSplitColStringAyy.Length; x += 2)
            {
                sNewColumnString += sSplitColStringAyy[x] + ",";
                sNewColumnString += int.Parse(sSplitColStringAyy[x + 1]).ToString();
                sNewColumnString += ",0,";
            }
            // Removes the comma left after the last triple.
            return sNewColumnString.TrimEnd(new Char[] { ',' });
        }

        
        //Builds the column settings collection from the extended column string
        private void LoadColumnSettings()
        {
            // Reads the string as name,justification,formatHint triples; an entry count that is
            // not a multiple of three makes the i + 1 or i + 2 index throw, and the collection has
            // already been cleared by then.
            string[] sSplitColStringAyy = ColumnStringEx.Split(new string[] { "," }, StringSplitOptions.None);
            //clear existing
            this.ColumnSettings.Clear();
            
            for (int i = 0; i < sSplitColStringAyy.Length; i += 3)
            {
                ColumnInfo cInfo = new ColumnInfo();
                cInfo.ColumnName = sSplitColStringAyy[i];
                cInfo.ColumnJustification = int.Parse(sSplitColStringAyy[i + 1]);
                cInfo.FormatHint = (DataFormatHint)int.Parse(sSplitColStringAyy[i + 2]);
                // Width is always reset to 100 here; the string carries no width.
                cInfo.ColumnWidth = 100;
                cInfo.DisplayName = "";
                // Blank column names keep an empty display name; other names are looked up under
                // DialogType.
                if (cInfo.ColumnName.Trim() != "")
                    cInfo.DisplayName =Strings.StringGet(DialogType, Strings.ConvertStringToLocalizationKey(cInfo.ColumnName));

                // Duplicate names get numeric suffixes so every key is unique: three columns named
                // "Name" are stored as "Name", "Name1" and "Name2", while ColumnName stays "Name"
                // on each.
                int n = 1;
                string key = cInfo.ColumnName;
                while (this.ColumnSettings.Contains(key))
                    key = cInfo.ColumnName + n++;
                ColumnSettings.Add(key, cInfo);
            }
        }
        public string ColumnStringEx
        {
            get
            {
                return _sColumnStringEx;
            }
            set
            {
                // Rebuilds only on a changed value, so assigning the same string again keeps the
                // current ColumnSettings, including any edits made to its entries.
                if (value != _sColumnStringEx)
                {
                    _sColumnStringEx = value;
                    LoadColumnSettings();
                }
            }
        }

        public string ColumnsSummary = string.Empty;
        public string ProcName = string.Empty;
        public string BranchFilter = string.Empty;
        private string _sDialogTitle = string.Empty;
        /// <summary>
        /// Insertion order matters: entry i describes the column whose data field is select field i
        /// + 1 (see ColumnDataField).
        /// </summary>
        public OrderedDictionary _ColumnSettings = new OrderedDictionary();
        /// <summary>
        /// These four collections are created on first use by their properties; Load does not reset
        /// them, so after loading a different type they still hold the earlier type's data until
        /// replaced (ClearFilters does this for filters).
        /// </summary>
        CoListDialogLinks _objLinks = null;
        CoAddIns _objAddIns = null;
        CoListDialogReports _objReports = null;
        CoListDialogFilterSet _objFilters = null;

        //Used to parse the the select part for column information
        private DG.DB.Parsing.SQLParser _queryObj = new DG.DB.Parsing.SQLParser();

        #endregion

        #region "Class Functions"

        /// <summary>
        /// Parses select, from and extended-from together, whereas Load and InitQueryValues parse
        /// only the select text.
        /// </summary>
        public void FullParse()
        {
            _queryObj.Parse(this.SQLSelect + " " + this.SQLFrom + " " + this.SQLFromEx, true);
        }

        /// <summary>
        /// Sets the query from caller values instead of the database; the extended column string
        /// wins when non-empty, otherwise the old pair format is converted.
        /// </summary>
        public void InitQueryValues(string _sSQLSelect, string _sSQLFrom, string _sSQLFromEx, string _sColumnString, string _sColumnStringEx, string _sColumnSummary)
        {
            this.SQLSelect = _sSQLSelect;
            this.SQLFrom = _sSQLFrom;
            this.SQLFromEx = _sSQLFromEx;
            _queryObj.Parse(this.SQLSelect, true);

            if (!string.IsNullOrEmpty(_sColumnStringEx))
                ColumnStringEx = _sColumnStringEx;
            else
                ColumnStringEx = CoListDialog.ConvertColumnString(_sColumnString);
            this.ColumnsSummary = _sColumnSummary;
            // Compares the first six characters of the trimmed select with "SELECT", e.g. "EXEC
            // MyProc" gives "EXEC M" and IsProcType true; a trimmed select shorter than six
            // characters throws ArgumentOutOfRangeException.
            this.IsProcType = !_sSQLSelect.Trim().Substring(0, 6).ToUpper().StartsWith("SELECT");

        }

        /// <summary>
        /// The summary columns are cleared and only the extended column string is used as the
        /// column source.
        /// </summary>
        public void InitQueryValues(string _sSQLSelect, string _sSQLFrom, string _sSQLFromEx, string _sColumnString, string _sColumnStringEx)
        {
            InitQueryValues(_sSQLSelect, _sSQLFrom, _sSQLFromEx, "", _sColumnStringEx, "");
        }

        #region Basic Dialog Functionality

        /// <summary>
        /// Leaves every field empty; call Load or InitQueryValues before any member that reads
        /// ColumnSettings or the parsed query.
        /// </summary>
        public CoListDialog() { }

        /// <summary>
        /// Throws ApplicationException when the type has no row.
        /// </summary>
        public CoListDialog(string sListDialogType)
        {
            Load(sListDialogType);
        }

        /// <summary>
        /// Overwrites the SQL parts, title, branch filter, interface settings and columns of this
        /// instance with the named type's row.
        /// </summary>
        public void Load(string strDialogType)
        {
            DG.DB.Results rs = null;

            this.DialogType = strDialogType;

            // The type name is passed through Basic.SQLQuotedString before being placed into the
            // EXEC text.
            string sSelect = "EXEC ListDialogTypes_Load " + Basic.SQLQuotedString(strDialogType);
            string sTmp = "";
            if (DG.DB.Connection.GetResults(sSelect, ref rs))
            {
                this.SQLSelect = rs.FieldValueString("SQLSelect");
                this.SQLFrom = rs.FieldValueString("SQLFrom");
                this.SQLFromEx = rs.FieldValueString("SQLFromEx");
                this.IsProcType = rs.FieldValueBool("IsProcType");


                this.DialogTitle = Strings.StringGet(strDialogType, Strings.ConvertStringToLocalizationKey(rs.FieldValueString("DialogTitle")));
                this.BranchFilter = rs.NZFieldValueString("BranchFilter");
                this.InterfaceObjectID = rs.NZFieldValueInt("InterfaceObjectID");
                this.InterfaceObjectMode = rs.NZFieldValueInt("InterfaceObjectMode");
                this.ColumnsSummary = rs.FieldValueString("SummaryColumns");
                sTmp = rs.NZFieldValueString("ColumnStringEx");
 
                // Falls back to converting the old pair-format ColumnString when no extended
                // string is stored.
                if (string.IsNullOrEmpty(sTmp))
                     sTmp = CoListDialog.ConvertColumnString(rs.NZFieldValueString("ColumnString"));

                // For procedure types the select text is the procedure name.
                if (this.IsProcType)
                    this.ProcName = this.SQLSelect;
            }
            else
            {
                // The exception is thrown before CloseResults is reached.
                throw new System.ApplicationException("List dialog type " + strDialogType + " does not appear to exist in this company database.");
            }

            DG.DB.Connection.CloseResults(rs);

            // The parse must come before the column assignment, and DialogType was set above so
            // the column display names use this type.
            _queryObj.Parse(this.SQLSelect, true);
            this.ColumnStringEx = sTmp;

        }

        /// <summary>
        /// Strips every occurrence of "SELECT" and "DISTINCT" (case-sensitive, anywhere in the
        /// text) and returns what precedes the first comma, e.g. "SELECT DISTINCT Incident_ID,
        /// Incident_No" gives "Incident_ID".
        /// </summary>
        public string GetIDColumnSQL
        {
            get
            {
                string sSQLText = string.Empty;
                int iSepLoc = 0;
                sSQLText = this.SQLSelect.Replace("SELECT", "").Trim();
                sSQLText = sSQLText.Replace("DISTINCT", "").Trim();
                //Try to find comma and add short cut to remove rest of string, ie Select Incident_ID, Incident_No, Case when....1000 characters worth of columns
                //Does not cover cases such as, select f1(a, b)
                iSepLoc = sSQLText.IndexOf(',') + 1;
                // With no comma IndexOf gives -1, so iSepLoc - 1 is -1 and Substring throws
                // ArgumentOutOfRangeException; a comma inside a function call ends the result
                // early.
                return sSQLText.Substring(0, Math.Min(sSQLText.Length, iSepLoc - 1));
            }
        }

        public string DialogTitle
        {
            get
            {
                return _sDialogTitle;
            }
            set
            {
                _sDialogTitle = value;
            }
        }
        #endregion

        #region Dialog Related Objects

        #region Links

        /// <summary>
        /// Loaded once per instance for the current DialogType and then cached.
        /// </summary>
        public CoListDialogLinks Links
        {
            get
            {
                if(_objLinks==null)
                {
                    _objLinks=new CoListDialogLinks();
                    _objLinks.Load(this.DialogType);
                }
                return _objLinks;
            }
        }

        #endregion

        #region Reports

        public CoListDialogReports Reports
        {
            get
            {
                if(_objReports==null)
                {
                    _objReports=new CoListDialogReports();
                    _objReports.Load(this.DialogType);
                }
                return _objReports;
            }
        }

        #endregion

        #region Addins

        public CoAddIns AddIns
        {
            get
            {
                if(_objAddIns==null)
                {
                    _objAddIns=new CoAddIns();
                    _objAddIns.Load(CoAddIn.enmDestinationTypeID.aiDialogType,this.DialogType);
                }
                return _objAddIns;
            }
        }

        #endregion

        #region Filters

        public CoListDialogFilterSet Filters
        {
            get
            {
                if(_objFilters==null)
                {
                    _objFilters=new CoListDialogFilterSet();
                    _objFilters.Load(this.DialogType);
                }

                return _objFilters;
            }
        }
        
        /// <summary>
        /// Drops the cached set so the next Filters access reloads it for DialogType; the old
        /// collection object and any changes made to it are discarded.
        /// </summary>
        public void ClearFilters()
        {
            _objFilters = null;
        }
        /// <summary>
        /// Changes the first filter named sOldFilterName; no match does nothing, and a complex
        /// filter is left unchanged.
        /// </summary>
        public void UpdateFilter(string sOldFilterName, string sNewFilterName, string sFilterWhereString, string sXMLState)
        {

            int i = 0;
            // Loop body is empty: it only advances i to the first matching index, or to Count when
            // none matches.
            for (i = 0; i < Filters.Count && (Filters[i].FilterName != sOldFilterName); i++);
           
            if (i < Filters.Count)
            {
                if (!Filters[i].Complex)
                {
                    Filters[i].FilterName = sNewFilterName;
                    Filters[i].FilterWhereString = sFilterWhereString;
                    Filters[i].FilterState = sXMLState;
                }
            }
        }
        /// <summary>
        /// Always adds a simple filter; names are not checked, so with duplicates UpdateFilter and
        /// DeleteFilter act on the first match only.
        /// </summary>
        public void AddFilter(string sFilterName, string sFilterWhereString, string sXMLState)
        {
            CoListDialogFilter objFilter = new CoListDialogFilter();
            objFilter.Complex = false;
            objFilter.FilterName = sFilterName;
            objFilter.FilterWhereString = sFilterWhereString;
            objFilter.FilterState = sXMLState;
            Filters.Add(objFilter);
            objFilter = null;
        }

        /// <summary>
        /// Removes only the first filter with this name; no match does nothing.
        /// </summary>
        public void DeleteFilter(string FilterName)
        {
            int i = 0;
            for (i = 0; i < Filters.Count && Filters[i].FilterName != FilterName; i++);

            if (i < Filters.Count)
            {
                Filters.Remove(i);
            }
        }

        /// <summary>
        /// Reloads this instance as sDialogType, then wraps the caller's where text in a DISTINCT
        /// ID subquery, e.g. select "SELECT Incident_ID, Incident_No", from "FROM Incidents" and
        /// where "WHERE X=1" give " (SELECT DISTINCT Incident_ID FROM Incidents  WHERE X=1) ".
        /// </summary>
        public void GetFilterTableSQLForSQLWhere(string sDialogType, bool bUseExt, string sWhere, ref string sFilterTable)
        {
            // Kept because sWhere is reused below to build the subquery.
            string sRightSide = sWhere;

            Load(sDialogType);
            sWhere = " (SELECT DISTINCT " + GetIDColumnSQL + " " + this.SQLFrom + " ";
            if (bUseExt)
            {
                sWhere += this.SQLFromEx;
            }
            sWhere = sWhere + " " + sRightSide + ") ";

            sFilterTable = sWhere;
        }

        #region XML/JSON helpers
        /// <summary>
        /// Parse failures and conversion failures return ""; a null argument throws at Trim,
        /// outside the try.
        /// </summary>
        public static string XMLFilterToJSON(string xml)
        {
            xml = xml.Trim();
            if (!string.IsNullOrEmpty(xml))
            {

                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    return XMLFilterDocToJSON(doc);
                }
                catch { }
            }
            return "";
        }

        /// <summary>
        /// Expects a root with an optional name and a required complex attribute; any missing
        /// required attribute or child falls into the catch and the whole result is "".
        /// </summary>
        public static string XMLFilterDocToJSON(XmlDocument doc)
        {
            Dictionary<string, object> json = new Dictionary<string, object>();

            try
            {
                if (doc.DocumentElement.Attributes["name"] != null)
                    json.Add("name", doc.DocumentElement.Attributes["name"].Value);
                bool complex = bool.Parse(doc.DocumentElement.Attributes["complex"].Value);
                json.Add("complex", complex);

                // A complex filter stores its whole where text in the value attribute of the first
                // child.
                if (complex)
                {
                    XmlNode whereThing = doc.DocumentElement.ChildNodes[0];
                    json.Add("where", whereThing.Attributes["value"].Value);
                }
                else
                {
                    List<Dictionary<string, object>> rowsDict = new List<Dictionary<string, object>>();
                    json.Add("rows", rowsDict);
                    foreach (XmlNode row in doc.DocumentElement.ChildNodes)
                    {
                        Dictionary<string, object> rowDict = new Dictionary<string, object>();
                        rowsDict.Add(rowDict);
                        string fieldValue = "";
                        string fieldAlias = "";
                        string relationValue = "";
                        string relationDatatype = "";
                        string logicValue = "";
                        string valuesFrom = "";
                        string valuesTo = "";
                        // A row with no children is still added and serializes as {}; a row with
                        // one child is taken as a logic-only row.
                        if (row.ChildNodes.Count > 0)
                        {
                            if (row.ChildNodes.Count == 1)
                            {
                                logicValue = row.ChildNodes[0].Attributes["value"].Value;
                                Dictionary<string, object> logicDict = new Dictionary<string, object>();
                                logicDict.Add("value", logicValue);
                                rowDict.Add("logic", logicDict);
                            }
                            else
                            {
                                // Otherwise children are read by position as field, relation,
                                // values and logic, so their order in the XML matters.
                                fieldValue = row.ChildNodes[0].Attributes["value"].Value;
                                fieldAlias = row.ChildNodes[0].Attributes["alias"].Value;
                                relationValue = row.ChildNodes[1].Attributes["value"].Value;
                                relationDatatype = row.ChildNodes[1].Attributes["datatype"].Value;
                                valuesFrom = row.ChildNodes[2].Attributes["from"].Value;
                                // The to attribute is optional and becomes "" when absent.
                                if (row.ChildNodes[2].Attributes["to"] != null)
                                    valuesTo = row.ChildNodes[2].Attributes["to"].Value;
                                logicValue = row.ChildNodes[3].Attributes["value"].Value;

                                Dictionary<string, object> fieldDict = new Dictionary<string, object>();
                                fieldDict.Add("value", fieldValue);
                                fieldDict.Add("alias", fieldAlias);
                                rowDict.Add("field", fieldDict);

                                Dictionary<string, object> relationDict = new Dictionary<string, object>();
                                relationDict.Add("value", relationValue);
                                relationDict.Add("datatype", relationDatatype);
                                rowDict.Add("relation", relationDict);

                                Dictionary<string, object> valuesDict = new Dictionary<string, object>();
                                valuesDict.Add("from", valuesFrom);
                                valuesDict.Add("to", valuesTo);
                                rowDict.Add("values", valuesDict);

                                Dictionary<string, object> logicDict = new Dictionary<string, object>();
                                logicDict.Add("value", logicValue);
                                rowDict.Add("logic", logicDict);
                            }
                        }
                    }
                }
                return ConvertToJSON(json);
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Builds JSON by hand, recursing into nested dictionaries and lists; string values have
        /// each double quote preceded by a backslash and no other character is changed.
        /// </summary>
        private static string ConvertToJSON(Dictionary<string, object> obj)
        {
            string ret = "{";
            foreach (KeyValuePair<string, object> pair in obj)
            {

                if (pair.Value is Dictionary<string, object>)
                {
                    ret += "\"" + pair.Key + "\":" + ConvertToJSON((Dictionary<string, object>)pair.Value) + ",";
                }
                else if (pair.Value is List<Dictionary<string, object>>)
                {
                    ret += "\"" + pair.Key + "\":[";
                    foreach (Dictionary<string, object> innerpair in (List<Dictionary<string, object>>)pair.Value)
                    {
                        ret += ConvertToJSON(innerpair) + ",";
                    }
                    // Removes the comma after the last element; an empty list gives [].
                    ret = ret.TrimEnd(new char[] { ',' });
                    ret += "],";

                }
                else if (pair.Value is string)
                {
                    ret += "\"" + pair.Key + "\":\"" + pair.Value.ToString().Replace("\"", "\\\"") + "\",";
                }
                else if (pair.Value is bool)
                {
                    ret += "\"" + pair.Key + "\":" + ((bool)pair.Value ? "true" : "false") + ",";
                }
                else
                {
                    // Any other value type is written through ToString without quotes.
                    ret += "\"" + pair.Key + "\":" + pair.Value.ToString() + ",";
                }
            }
            // An empty dictionary yields {}.
            ret = ret.TrimEnd(new char[] { ',' });
            ret += "}";
            return ret;
        }

        /// <summary>
        /// JsonReaderWriterFactory maps each JSON member to an XML element named after its key, so
        /// members are read below by position and the JSON must keep the key order
        /// XMLFilterDocToJSON writes: field, relation, values, logic, and value before alias or
        /// datatype.
        /// </summary>
        public static XmlDocument JSONFilterToXMLDoc(string json)
        {
            XmlReader reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), new XmlDictionaryReaderQuotas());
            XmlDocument jsonXmlDoc = new XmlDocument();
            XmlDocument doc = new XmlDocument();
            jsonXmlDoc.Load(reader);

            XmlElement filterElem = doc.CreateElement("filter");
            doc.AppendChild(filterElem);

            // Takes the first element named complex anywhere in the document; a missing one makes
            // the indexer return null and InnerText throw NullReferenceException.
            string complex = jsonXmlDoc.GetElementsByTagName("complex")[0].InnerText;
            filterElem.SetAttribute("complex", complex);

            // The name attribute is copied only when exactly one name element exists.
            if (jsonXmlDoc.GetElementsByTagName("name").Count == 1)
            {
                filterElem.SetAttribute("name", jsonXmlDoc.GetElementsByTagName("name")[0].InnerText);
            }

            // A JSON boolean true reads back as the text "true"; any other text takes the simple
            // branch.
            if (complex == "true")
            {
                // complex xml
                // '<filter complex="true" name="Test">
                // 		<where value=""/>
                // 	</filter>'
                XmlElement where = doc.CreateElement("where");
                filterElem.AppendChild(where);

                where.SetAttribute("value", jsonXmlDoc.GetElementsByTagName("where")[0].InnerText);
            }
            else
            {
                // simple xml
                // '<filter complex="false">
                //		<row>
                //			<field value="Incident_ID" alias="Incident_ID" />
                //			<relation value="=" datatype="NUMERIC" />
                //			<values from="1" to="" />
                //			<logic value="" />
                //		</row>
                //	</filter>'    

                XmlNodeList rows = jsonXmlDoc.GetElementsByTagName("rows")[0].ChildNodes;

                for (int i = 0; i < rows.Count; i++)
                {
                    XmlElement row = doc.CreateElement("row");
                    filterElem.AppendChild(row);

                    // A one-member row is the logic-only form written by XMLFilterDocToJSON; its
                    // first member's first child is the logic value.
                    if (rows[i].ChildNodes.Count == 1)
                    {
                        // This is the last element in the row, logic should only contain value
                        XmlElement logic = doc.CreateElement("logic");
                        row.AppendChild(logic);

                        logic.SetAttribute("value", rows[i].ChildNodes[0].ChildNodes[0].InnerText);
                    }
                    else
                    {
                        XmlElement field = doc.CreateElement("field");
                        row.AppendChild(field);

                        field.SetAttribute("value", rows[i].ChildNodes[0].ChildNodes[0].InnerText);
                        field.SetAttribute("alias", rows[i].ChildNodes[0].ChildNodes[1].InnerText);

                        XmlElement relation = doc.CreateElement("relation");
                        row.AppendChild(relation);

                        relation.SetAttribute("value", rows[i].ChildNodes[1].ChildNodes[0].InnerText);
                        relation.SetAttribute("datatype", rows[i].ChildNodes[1].ChildNodes[1].InnerText);

                        XmlElement values = doc.CreateElement("values");
                        row.AppendChild(values);

                        values.SetAttribute("from", rows[i].ChildNodes[2].ChildNodes[0].InnerText);

                        string to = "";
                        // The to value is read only when values has both members, and written only
                        // when non-empty, so to="" in the source XML comes back as no to
                        // attribute.
                        if (rows[i].ChildNodes[2].ChildNodes.Count == 2)
                            to = rows[i].ChildNodes[2].ChildNodes[1].InnerText;

                        if (!string.IsNullOrEmpty(to))
                            values.SetAttribute("to", to);

                        XmlElement logic = doc.CreateElement("logic");
                        row.AppendChild(logic);

                        logic.SetAttribute("value", rows[i].ChildNodes[3].ChildNodes[0].InnerText);
                    }
                }
            }
            return doc;
        }
        #endregion 
        /// <summary>
        /// Builds select, from, optional extended-from and the filter's where clause, in that
        /// order; the filter set reports through useExtFrom whether the extended from is needed.
        /// </summary>
        public SQLString GetFilteredQuery(XmlDocument xml)
        {

            // An empty ColumnSettings is taken to mean the dialog was never loaded, and
            // AssertionFailedException is thrown.
            if(ColumnSettings.Count > 0)  
            {
                SQLString ret = new DB.SQLString();

                ret.Append(this.SQLSelect);
                ret.Append(this.SQLFrom);

                bool useExtFrom;
                string where = Filters.CreateWhereStatementFromXML(xml, out useExtFrom);

                if (useExtFrom)
                {
                    ret.Append(this.SQLFromEx);
                }
                ret.Append(where);

                return ret;
            }
            else
                throw new AssertionFailedException("Must load CoListDialog object before using this method.");     
        }

        #endregion

        /// <summary>
        /// Keys may carry numeric suffixes for duplicate names; look columns up by position or
        /// through ColumnDataField(string).
        /// </summary>
        public System.Collections.Specialized.OrderedDictionary ColumnSettings
        {
            get
            {
                return _ColumnSettings;
            }
        }

        /// <summary>
        /// First field of the parsed select list, so a parse by Load, InitQueryValues or FullParse
        /// must have run.
        /// </summary>
        public string IDDataField
        {
            get
            {
                return _queryObj.oQuery.selectPart.selectFields[0].value;
            }
        }

        /// <summary>
        /// Column 0, which is select field 1.
        /// </summary>
        public string PrimaryDataField
        {
            get
            {
                return  this.ColumnDataField(0);
            }
        }

        /// <summary>
        /// Load and InitQueryValues parse only the select text, so the from sources come from
        /// FullParse unless the select text itself holds the FROM clause.
        /// </summary>
        public string PrimaryTableName
        {
            get
            {
                return _queryObj.oQuery.fromPart.fromSources[0].value;
            }
        }
        
        public string ColumnDataField(int iCol)
        {
            // The + 1 skips the ID field at position 0, e.g. iCol 0 reads selectFields[1].
            return _queryObj.oQuery.selectPart.selectFields[iCol + 1].value;
        }
        
        public string ColumnDataField(string sColName)
        {
            // Matches ColumnName rather than the dictionary key, returning the first match; an
            // unknown name gives "".
            for (int i = 0; i < this.ColumnSettings.Count; i++)
            {
                if (((ColumnInfo)_ColumnSettings[i]).ColumnName == sColName)
                    return this.ColumnDataField(i);
            }
            
            return "";        
        }

        #endregion

        #endregion


    }

    #region Column Info Class
    /// <summary>
    /// Settings for one displayed column, built by LoadColumnSettings from one triple of the
    /// extended column string.
    /// </summary>
    public class ColumnInfo
    {
        public string ColumnName;
        public string DisplayName;
        public object Tag;
        /// <summary>
        /// Parsed from the second entry of each triple.
        /// </summary>
        public int ColumnJustification;
        /// <summary>
        /// LoadColumnSettings also assigns 100, so the width is 100 unless changed after loading.
        /// </summary>
        public int ColumnWidth = 100;
        public DataFormatHint FormatHint;

    }
    #endregion
}
