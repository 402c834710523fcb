/*
 * Turns a filter description held in XML into a SQL WHERE clause for a list dialog, and keeps the
 * saved filters and filterable columns for one dialog type, both read through stored procedures.
 * Load fills the saved-filter list and sets the dialog type. FilterColumns and FilterMacros are
 * built on first access and stay cached until Clear drops them. CreateWhereStatementFromXML walks
 * the filter nodes and maps each column key to a SQL alias through FilterColumns. It passes each
 * condition to GetRelationWherePiece, which resolves "?{...}" macro values through ResolveMacro,
 * adds LIKE wildcards and quoting, and returns one predicate.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using DG.Resources;

using DG;
using DG.Common.Utils;
using DG.Exceptions;
using DB = DG.DB;


namespace DG.DB.Utils.ControlBL

{
  //######################################################################
  //## CoFilterSet
  //######################################################################
  public class CoListDialogFilterSet
  {
    //#####
    //## Instance variables and member fields
    //#####
    private const string ME_NAME = "CoListDialogFilterSet";
    /// <summary>
    /// Backing store for the saved filters; code reaches it only through _col, which creates it on
    /// first use.
    /// </summary>
    private List<CoListDialogFilter> _m_col;

    /// <summary>
    /// Creating the list on demand lets Load, Add, Count and the indexers run on a fresh instance
    /// without any setup call.
    /// </summary>
    private List<CoListDialogFilter> _col { get { if (_m_col == null) { _m_col = new List<CoListDialogFilter>(); }  return _m_col; } set { _m_col = value; } }

    //#####
    //## Relation enum types
    //#####
    public enum enmRelationType
    {
      /// <summary>
      /// GetRelationWherePiece has no case for this value, so a condition using it adds nothing to
      /// the clause.
      /// </summary>
      LOGICONLY = 0,
      EQUAL = 1,
      LESS = 2,
      GREATER = 3,
      NOTEQUAL = 4,
      CONTAINS = 5,
      BEGINSWITH = 6,
      ENDSWITH = 7,
      NOTCONTAINS = 8,
      NOTBEGINSWITH = 9,
      NOTENDSWITH = 10,
      /// <summary>
      /// RANGE and NOTRANGE are the only relations that use a To value; GetCompatibleMacros and
      /// GetStringRelationWildcards test for exactly these two.
      /// </summary>
      RANGE = 101,
      NOTRANGE = 102
    }

    //#####
    //## Column types
    //#####
    public enum enmColumnType
    {
      /// <summary>
      /// FilterDataType falls back to this when the stored type name is not an enum member name.
      /// </summary>
      UNDEFINED = 0,
      STRING = 1,
      MONEY = 2,
      DATE = 3,
      BOOLEAN = 4,
      INTEGER = 5,
      NUMBER = 6,
      /// <summary>
      /// GetRelationWherePiece quotes only STRING and DATE values; values of other types, including
      /// this one, go into the clause as given.
      /// </summary>
      PREPAREDSTRING = 7
    }

    //#####
    //## Macro value retrieval sources
    //#####
    public enum enmFilterMacroValueSource
    {
      /// <summary>
      /// ResolveMacro substitutes the Value text for LITERAL, runs "SELECT " + Value for SFUNC and
      /// "EXEC " + Value for SPROC, and calls a static member named by Value for REFLECTION.
      /// </summary>
      LITERAL = 0,
      REFLECTION = 1,
      SPROC = 2,
      SFUNC = 3
    }

    //#####
    //## Macro Restriction
    //#####
    public enum enmFilterMacroRestriction
    {
      /// <summary>
      /// GetCompatibleMacros offers RANGEONLY macros only to RANGE/NOTRANGE relations, SINGLEONLY
      /// macros only to the other relations, and ANY macros to all of them.
      /// </summary>
      ANY = 0,
      RANGEONLY = 1,
      SINGLEONLY = 2

    }

    //#####
    //## Filter Macro Class
    //#####
    public class FilterMacroType
    {
      /// <summary>
      /// Column type the macro can be offered for; ResolveMacro also uses it to format the result,
      /// and a DATE macro must return a DateTime.
      /// </summary>
      public enmColumnType TypeCode;
      public enmFilterMacroRestriction Restriction;
      public string Value;
      /// <summary>
      /// Type of the resolved value; GetRelationWherePiece uses it instead of the column type to
      /// decide how From and To are quoted.
      /// </summary>
      public enmColumnType ValueType;
      public enmFilterMacroValueSource ValueSource;

      private string _sKey = "";
      private string _sDisplayKey = "";

      /// <summary>
      /// Key is set through its property so that DisplayKey is computed at construction.
      /// </summary>
      public FilterMacroType(string sKey, enmColumnType oTypeCode, enmFilterMacroRestriction enmRestriction, string sValue, enmColumnType enmValueType, enmFilterMacroValueSource enmValueSource)
      {
        this.Key = sKey;
        this.TypeCode = oTypeCode;
        this.Restriction = enmRestriction;
        this.Value = sValue;
        this.ValueSource = enmValueSource;
        this.ValueType = enmValueType;
      }

      public string Key
      {
        get
        {
          return _sKey;
        }
        set
        {
          _sKey = value;
          // The display form is built once, when Key is set. For key "Today" it is "?{" + the
          // localized text + "}", and ResolveMacro matches user input against this string.
          _sDisplayKey = _sMacroLeader + Localize(_sKey) + _sMacroTrailer;
        }
      }
      private string Localize(string sKey)
      {
        // Reads the key from the "MACROS" resource section.
        return DG.Resources.Strings.StringGet("MACROS", sKey);
      }

      /// <summary>
      /// Unlocalized form, such as "?{Today}"; ResolveMacro compares input with DisplayKey, not
      /// with this.
      /// </summary>
      public string SyntaxKey
      {
        get
        {
          return _sMacroLeader + _sKey + _sMacroTrailer;
        }
      }

      public string DisplayKey
      {
        get
        {
          return _sDisplayKey;
        }
      }
    }


    //#####
    //## Standard list of filter macros
    //#####
    private Dictionary<string, FilterMacroType> _objFilterMacros;

    //#####
    //## Multiple column support
    //#####
    private List<CoListDialogFilterColumn> _objFilterColumns;
    /// <summary>
    /// Built on first read for the dialog type current at that moment; later changes to the dialog
    /// type do not reload it until Clear sets it back to null.
    /// </summary>
    public List<CoListDialogFilterColumn> FilterColumns
    {
      get
      {
        if (_objFilterColumns == null)
        {
          _objFilterColumns = new List<CoListDialogFilterColumn>();
          // LoadFilterColumns replaces the list just created with a new one of its own.
          LoadFilterColumns();
        }
        return _objFilterColumns;
      }
    }

    //#####
    //## Dialog type
    //#####
    public string DialogType
    {
      get { return _sDialogType; }
    }

    //#####
    //## Standard list of available columns
    //#####
    private void LoadFilterColumns()
    {
      _objFilterColumns = new List<CoListDialogFilterColumn>();
      CoListDialogFilterColumn objColumn = null;
      string sSQL = string.Empty;
      DB.Results dbrs = null;
      // The dialog type is passed through SQLQuotedString before it goes into the EXEC text. When
      // GetResults fails, the column list stays empty.
      if (DB.Connection.GetResults("EXEC ListDialogFilterColumns_Load " + Basic.SQLQuotedString(_sDialogType), ref dbrs) == true)
      {
        while (dbrs.HasMoreRecords() == true)
        {
          objColumn = new CoListDialogFilterColumn();
          // Setting ColumnKey converts the title to a localization key, and setting FilterDataType
          // parses the type name into enmDataType.
          objColumn.ColumnKey = dbrs.FieldValueString("ColumnTitle");
          objColumn.FilterDataType = dbrs.FieldValueString("ColumnType");
          objColumn.SQLAlias = dbrs.FieldValueString("SQLName");
          objColumn.UseExtendedFrom = dbrs.FieldValueBool("UseExtendedFrom");
          dbrs.MoveNext();

          _objFilterColumns.Add(objColumn);
          objColumn = null;
        }
      }
      // Runs whether or not GetResults succeeded.
      DB.Connection.CloseResults(dbrs);
    }

    //#####
    //## Application defined filter macros
    //#####
    public static List<CoListDialogFilterSet.FilterMacroType> StaticAppFilterMacros = new List<CoListDialogFilterSet.FilterMacroType>();
   
    //#####
    //## Standard list of filter macros
    //#####
    public Dictionary<string, FilterMacroType> FilterMacros
    {
      get
      {
        if (_objFilterMacros == null)
        {
          _objFilterMacros = new Dictionary<string, FilterMacroType>();
          _objFilterMacros.Clear();
          // The built-in date macros are RANGEONLY SFUNC calls. SetRangeEnd replaces "[@RangeEnd]"
          // with 0 or 1, depending on which end of the range is being resolved.
          _objFilterMacros.Add("Today", new FilterMacroType("Today", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(0, [@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("Yesterday", new FilterMacroType("Yesterday", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(1, [@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("Last7Days", new FilterMacroType("Last7Days", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(2, [@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("LastFiscalQuarter", new FilterMacroType("LastFiscalQuarter", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(11,[@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("LastFiscalYear", new FilterMacroType("LastFiscalYear", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(7,[@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("LastMonth", new FilterMacroType("LastMonth", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(5,[@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("ThisFiscalQuarter", new FilterMacroType("ThisFiscalQuarter", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(10,[@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("ThisFiscalYear", new FilterMacroType("ThisFiscalYear", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(6,[@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));
          _objFilterMacros.Add("ThisMonth", new FilterMacroType("ThisMonth", enmColumnType.DATE, enmFilterMacroRestriction.RANGEONLY, "dbo.GetFiscalDate(4,[@RangeEnd])", enmColumnType.DATE, enmFilterMacroValueSource.SFUNC));

          // REFLECTION value: the text before the last dot names the type, and the text after it
          // names a static method or property.
          _objFilterMacros.Add("CurrentUserID", new FilterMacroType("CurrentUserID", enmColumnType.STRING, enmFilterMacroRestriction.ANY, "DG.Environment.Common.AppUserName", enmColumnType.STRING, enmFilterMacroValueSource.REFLECTION));

          //#####
          //## Add any application defined macros
          //#####
          foreach (FilterMacroType oMacro in StaticAppFilterMacros)
          {
            // Application macros are copied only when the dictionary is first built, so entries
            // added to StaticAppFilterMacros later appear only after Clear. A key that repeats a
            // built-in or another application macro makes Dictionary.Add throw ArgumentException.
            _objFilterMacros.Add(oMacro.Key, oMacro); 
          }
        }
        return _objFilterMacros;
      }
    }

    /// <summary>
    /// Example: a DATE column with RANGE gets all nine built-in date macros plus any application
    /// DATE macros, while a DATE column with EQUAL gets none of the built-ins, because they are all
    /// RANGEONLY.
    /// </summary>
    public List<FilterMacroType> GetCompatibleMacros(enmColumnType enmDataType, enmRelationType enmRelType)
    {
      List<FilterMacroType> lstMacros = new List<FilterMacroType>();
      foreach (KeyValuePair<string, FilterMacroType> kvp in this.FilterMacros)
      {
        FilterMacroType oMacro = kvp.Value;
        if (oMacro.TypeCode == enmDataType)
        {
          if (oMacro.Restriction == enmFilterMacroRestriction.RANGEONLY)
          {
            if (enmRelType == enmRelationType.RANGE || enmRelType == enmRelationType.NOTRANGE)
            {
              lstMacros.Add(oMacro);
            }
          }
          else if (oMacro.Restriction == enmFilterMacroRestriction.SINGLEONLY)
          {
            if (enmRelType != enmRelationType.RANGE && enmRelType != enmRelationType.NOTRANGE)
            {
              lstMacros.Add(oMacro);
            }
          }
          else
          {
            lstMacros.Add(oMacro);
          }
        }
      }
      return lstMacros;
    }


    //#####
    //## Load
    //#####
    public void Load(string sDialogType)
    {
      // Appends to the existing list without clearing it; Reload clears first. The dialog type
      // stored here also drives FilterColumns and CreateWhereStatementFromXML.
      _sDialogType = sDialogType;
      CoListDialogFilter oObj = null;
      string sSQL = string.Empty;
      DB.Results dbrs = null;
      if (DB.Connection.GetResults("EXEC ListDialogFilters_Load " + Basic.SQLQuotedString(_sDialogType), ref dbrs) == true)
      {
        while (dbrs.HasMoreRecords() == true)
        {
          oObj = new CoListDialogFilter();
          oObj.FilterName = dbrs.FieldValueString("FilterName");
          oObj.FilterWhereString = dbrs.FieldValueString("FilterString");
          // Any exception while reading FilterState is swallowed, so that filter keeps its default
          // empty state.
          try
          {
            oObj.FilterState = dbrs.NZFieldValueString("FilterState");
          }
          catch { };
          oObj.Complex = dbrs.FieldValueBool("Complex");
          dbrs.MoveNext();

          _col.Add(oObj);
          oObj = null;
        }
      }
      DB.Connection.CloseResults(dbrs);
    }

    /// <summary>
    /// Clears only the saved filters; cached columns and macros are kept.
    /// </summary>
    public void Reload(string sDialogType)
    {
      _col.Clear();
      Load(sDialogType);
    }

    //#####
    //## Count
    //#####
    public int Count
    {
      get { return _col.Count; }
    }

    /// <summary>
    /// Matches a stored name in either form, with apostrophes turned into tildes or tildes into
    /// apostrophes, so "Q1's" finds a filter stored as "Q1~s" or as "Q1's". Returns null when
    /// nothing matches.
    /// </summary>
    public CoListDialogFilter this[string sFilterName]
    {
      get
      {
        return _col.Find(filter => (filter.FilterName == sFilterName.Replace("'", "~") || filter.FilterName == sFilterName.Replace("~", "'")));
      }
    }
    public CoListDialogFilter this[int i]
    {
      get { return _col[i]; }
    }

    public void Add(CoListDialogFilter obj)
    {
      _col.Add(obj);
    }

    //#####
    //## Remove
    //#####
    public void Remove(int lIndex)
    {
      _col.RemoveAt(lIndex);
    }

    //#####
    //## Clear
    //#####
    public void Clear()
    {
      // Empties the saved filters and drops the column and macro caches, so the next access to
      // FilterColumns or FilterMacros rebuilds them. The dialog type is kept.
      while (_col.Count != 0)
      {
        _col.RemoveAt(0);
      }
      if (_objFilterColumns != null)
      {
        _objFilterColumns.Clear();
        _objFilterColumns = null;
      }
      if (_objFilterMacros != null)
      {
        _objFilterMacros.Clear();
        _objFilterMacros = null;
      }

    }

    //#####
    //## Get relation type text
    //#####
    public static string GetRelationTypeText(enmRelationType Type)
    {
      // Returns the localized label for a relation; LOGICONLY and undefined values give "".
      switch (Type)
      {
        case enmRelationType.CONTAINS:
          return DG.Resources.Strings.StringGet(ME_NAME, "Contains");
        case enmRelationType.NOTCONTAINS:
          return DG.Resources.Strings.StringGet(ME_NAME, "DoesNotContain");
        case enmRelationType.BEGINSWITH:
          return DG.Resources.Strings.StringGet(ME_NAME, "BeginsWith");
        case enmRelationType.ENDSWITH:
          return DG.Resources.Strings.StringGet(ME_NAME, "EndsWith");
        case enmRelationType.NOTBEGINSWITH:
          return DG.Resources.Strings.StringGet(ME_NAME, "DoesNotBeginWith");
        case enmRelationType.NOTENDSWITH:
          return DG.Resources.Strings.StringGet(ME_NAME, "DoesNotEndWith");
        case enmRelationType.EQUAL:
          return DG.Resources.Strings.StringGet(ME_NAME, "Equals");
        case enmRelationType.GREATER:
          return DG.Resources.Strings.StringGet(ME_NAME, "IsGreaterThan");
        case enmRelationType.LESS:
          return DG.Resources.Strings.StringGet(ME_NAME, "IsLessThan");
        case enmRelationType.NOTEQUAL:
          return DG.Resources.Strings.StringGet(ME_NAME, "IsNOTEqualTo");
        case enmRelationType.NOTRANGE:
          return DG.Resources.Strings.StringGet(ME_NAME, "IsNOTInTheRange");
        case enmRelationType.RANGE:
          return DG.Resources.Strings.StringGet(ME_NAME, "IsInTheRange");
        default:
          return "";
      }
    }

    private string SetRangeEnd(string sMacro, enmRangeEnd enmEnd)
    {
      // Example: "dbo.GetFiscalDate(0, [@RangeEnd])" with End becomes "dbo.GetFiscalDate(0, 1)".
      return sMacro.Replace("[@RangeEnd]", ((int)enmEnd).ToString()); 
    }

    public enum enmRangeEnd
    {
      Beginning = 0,
      End = 1
    }

    /// <summary>
    /// Finds the macro whose DisplayKey equals sMacro exactly and replaces sMacro in place with its
    /// resolved value. It returns the macro so the caller can read ValueType, and throws when no
    /// macro both matches and yields a usable value.
    /// </summary>
    public FilterMacroType ResolveMacro(ref string sMacro, enmRangeEnd enmEnd)
    {
      object oValue = null;
      foreach (FilterMacroType oMacro in this.FilterMacros.Values)
      {
        if (oMacro.DisplayKey == sMacro)
        {
          switch (oMacro.ValueSource)
          {
            case enmFilterMacroValueSource.LITERAL:
              // LITERAL returns the macro text itself, with the range end substituted, without
              // querying anything.
              sMacro = SetRangeEnd(oMacro.Value, enmEnd);
              return oMacro;
            case enmFilterMacroValueSource.SFUNC:
              // The function text becomes a single-value SELECT, and the result goes through the
              // type formatting below.
              oValue = DB.Connection.GetSingleDBValueObject("SELECT " + SetRangeEnd(oMacro.Value, enmEnd)); 
              break;
            case enmFilterMacroValueSource.SPROC:
              oValue = DB.Connection.GetSingleDBValueObject("EXEC " + SetRangeEnd(oMacro.Value, enmEnd));  
              break;
            case enmFilterMacroValueSource.REFLECTION:
              // Example: "DG.Environment.Common.AppUserName" splits into type
              // "DG.Environment.Common" and member "AppUserName".
              string sTypeName = oMacro.Value.Substring(0, oMacro.Value.LastIndexOf("."));
              string sMethodName = oMacro.Value.Substring(oMacro.Value.LastIndexOf(".") + 1);
              Type objType = GetType(sTypeName);
              if (objType != null)
              {
                object[] arParameters = null;
                // A parameterless method is tried first, then a property; the result's ToString
                // text becomes the value.
                if (objType.GetMethod(sMethodName, System.Type.EmptyTypes) != null)
                {
                  BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
                  sMacro = SetRangeEnd(objType.InvokeMember(sMethodName, flags, null, arParameters, null).ToString(), enmEnd);
                }
                else if (objType.GetProperty(sMethodName, System.Type.EmptyTypes) != null)
                {
                  BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty;
                  sMacro = SetRangeEnd(objType.InvokeMember(sMethodName, flags, null, arParameters, null).ToString(), enmEnd);
                }
                // Returns once the type is found, even when neither a method nor a property
                // matched; in that case sMacro keeps its display text.
                return oMacro;
              }
              // An unknown type leaves oValue null, so the loop moves on and the method ends in
              // the exception below.
              break;
          }
          if (oValue != null)
          {
            // A DATE macro whose result is not a DateTime is skipped, and the search goes on to
            // the other macros.
            switch (oMacro.TypeCode)
            {
              case enmColumnType.DATE:
                if (!(oValue is DateTime))
                {
                  continue;
                }
                // The date is written in the format produced by DateToStringRFC8601, and
                // GetRelationWherePiece later reads it back with DateTime.TryParse.
                sMacro = DG.Common.Utils.Format.DateToStringRFC8601((DateTime)oValue);
                return oMacro;
              default:
                sMacro = oValue.ToString();
                return oMacro;
            }
          }
        }
      }
      throw new ApplicationException("Macro could not be resolved: " + sMacro);
    }

    private Type GetType(string sTypeName)
    {
      // Searches every loaded assembly and returns the first type with that full name. Errors from
      // any one assembly are ignored, and null means no match.
      Assembly[] objAssemblies = AppDomain.CurrentDomain.GetAssemblies();
      foreach (Assembly objAssembly in objAssemblies)
      {
        try
        {
          string sAssemblyName = objAssembly.FullName.Split(',')[0];
          Type objType = objAssembly.GetType(sTypeName);
          if (objType != null)
          {
            return objType;
          }
        }
        catch (Exception ex)
        {
          //## Intentionally NOTHING
        }

      }
      return null;
    }

    //#####
    //## Create clause for syntax like
    //## Items[i].ColumnName [=, <, >, CONTAINS, BEGINSWITH, ENDSWITH, NOTEQUAL, NOTCONTAINS, NOTBEGINSWITH, NOTENDSWITH, RANGE NOTRANGE] Items[i].RelationRangeName
    //#####
    private void GetStringRelationWildcards(enmRelationType enmRelType, ref string sFrom, ref string sTo)
    {
      // Only called for STRING columns. Example: CONTAINS with "abc" becomes "%" +
      // GetSQLLikeString("abc") + "%", and empty values are left empty so the null checks in the
      // caller still apply.
      switch (enmRelType)
      {
        case enmRelationType.CONTAINS:
        case enmRelationType.NOTCONTAINS:
          if (!string.IsNullOrEmpty(sFrom))
          {
            sFrom = "%" + Basic.GetSQLLikeString(sFrom) + "%";
          }
          if (!string.IsNullOrEmpty(sTo))
          {
            sTo = "%" + Basic.GetSQLLikeString(sTo) + "%";
          }
          break;
        case enmRelationType.ENDSWITH:
        case enmRelationType.NOTENDSWITH:
          if (!string.IsNullOrEmpty(sFrom))
          {
            sFrom = "%" + Basic.GetSQLLikeString(sFrom);
          }
          if (!string.IsNullOrEmpty(sTo))
          {
            sTo = "%" + Basic.GetSQLLikeString(sTo);
          }
          break;
        case enmRelationType.BEGINSWITH:
        case enmRelationType.NOTBEGINSWITH:
          if (!string.IsNullOrEmpty(sFrom))
          {
            sFrom = Basic.GetSQLLikeString(sFrom) + "%";
          }
          if (!string.IsNullOrEmpty(sTo))
          {
            sTo = Basic.GetSQLLikeString(sTo) + "%";
          }
          break;
        case enmRelationType.RANGE:
        case enmRelationType.NOTRANGE:
          // For string columns, a range without a To value stops the query with a message shown to
          // the user.
          if (sTo.Trim().Length == 0)
          {
            throw new InformationalException(DG.Resources.Strings.MessageStringGet(ME_NAME, "ToValueIsRequiredForRangeQueries"));
          }
          break;
      }
    }

    /// <summary>
    /// Matches by substring of the unlocalized Key, not by DisplayKey, and returns the first
    /// dictionary entry found inside the text, or null.
    /// </summary>
    public FilterMacroType FindMacro(string sMacroSyntax)
    {
      foreach (KeyValuePair<string, FilterMacroType> KVP in this.FilterMacros)
      {
        FilterMacroType oMacro = KVP.Value;
        if (sMacroSyntax.Contains(oMacro.Key))
        {
          return oMacro;
        }
      }
      return null;
    }

    /// <summary>
    /// Only the leader is checked, so any value containing "?{" is sent to ResolveMacro, which
    /// throws if it names no known macro.
    /// </summary>
    public bool IsMacro(string s)
    {
      return s.Contains(_sMacroLeader);
    }

    /// <summary>
    /// Leader and trailer wrap each key to form SyntaxKey and DisplayKey.
    /// </summary>
    private const string _sMacroLeader = "?{";    //## Right now, we are using two non-alpha-num characters as the leader for the macro
    private const string _sMacroTrailer = "}";   //## Ditto for the trailer


    /// <summary>
    /// Set by Load and by the dialogtype attribute of the filter XML; it chooses which columns
    /// LoadFilterColumns reads.
    /// </summary>
    private string _sDialogType = "";
   
    private string GetRelationWherePiece(string sDataType, string sRelType, string sSQLAlias, string sFrom, string sTo)
    {
      string sWhereDone = "";

      // Both texts must be enum member names, because Enum.Parse throws on anything else.
      enmRelationType enmRelType =  (enmRelationType)System.Enum.Parse(typeof(enmRelationType), sRelType);
      enmColumnType enmType = (enmColumnType)System.Enum.Parse(typeof(enmColumnType), sDataType);
      enmColumnType enmFromValueType = enmType;
      enmColumnType enmToValueType = enmType;

      // From resolves against the start of the range and To against its end, so one range macro
      // can fill both bounds.
      if (IsMacro(sFrom))
      {
        enmFromValueType = ResolveMacro(ref sFrom, enmRangeEnd.Beginning).ValueType;
      }
      if (IsMacro(sTo))
      {
        enmToValueType = ResolveMacro(ref sTo, enmRangeEnd.End).ValueType;
      }

      bool bNullChecking = false;
      bool bEmptyChecking = false;

      // The empty flags come from the values after macro resolution but before wildcards and
      // quoting are added.
      if (enmType == enmColumnType.STRING)
      {
        bNullChecking = string.IsNullOrEmpty(sFrom);
        bEmptyChecking = string.IsNullOrEmpty(sTo);
        GetStringRelationWildcards(enmRelType, ref sFrom, ref sTo);
      }

      switch (enmFromValueType)
      {
        case enmColumnType.STRING:
          sFrom = Basic.SQLQuotedString(sFrom);
          break;
        case enmColumnType.DATE:
          // A value that does not parse becomes DateTime.MinValue through TryParse. The alias is
          // cast to DATE so that the time part of the column is ignored.
          DateTime dtFrom = Basic.DateNull;
          DateTime.TryParse(sFrom, out dtFrom);
          sSQLAlias = "CAST(" + sSQLAlias + " AS DATE)";
          sFrom = "'" + Basic.GetSQLDateString(dtFrom) + "'";
          break;
      }

      if (!string.IsNullOrEmpty(sTo))
      {
        switch(enmToValueType)
        {
          case enmColumnType.STRING:
            sTo = Basic.SQLQuotedString(sTo);
            break;
          case enmColumnType.DATE:
            DateTime dtTo = Basic.DateNull;
            DateTime.TryParse(sTo, out dtTo);
            // Moves the upper bound to the last second of that day, so a To of midnight becomes
            // 23:59:59 of the same day and BETWEEN includes the whole day.
            sTo = "'" + Basic.GetSQLDateString(dtTo.Date.AddDays(1).AddSeconds(-1)) + "'";
            break;
        }
      }
        // True only when From is empty and the relation is NOTCONTAINS or NOTEQUAL; it switches
        // Prefix from "IS NULL OR" to "IS NOT NULL OR".
        bool bNeedParenWrap = (bNullChecking == true)
                        && (enmRelType == enmRelationType.NOTCONTAINS
                          || enmRelType == enmRelationType.NOTEQUAL);

        string Prefix = sSQLAlias + (bNeedParenWrap == true ? " IS NOT NULL OR " : " IS NULL OR ");
        // Only EQUAL and the LIKE relations use this optional check; the negated relations always
        // use Prefix.
        string sNullCheck = (bNullChecking == true) ? Prefix : "";

        switch (enmRelType)
        {
          case enmRelationType.EQUAL:
            sWhereDone += " (" + sNullCheck + sSQLAlias + " = " + sFrom + ") ";
            break;
          case enmRelationType.NOTEQUAL:
            // Example: NOTEQUAL with From "x" on column c gives " (c IS NULL OR c <> 'x') ", so
            // rows where c is NULL stay in the result.
            sWhereDone += " (" + Prefix + sSQLAlias + " <> " + sFrom + ") ";
            break;
          case enmRelationType.LESS:
            // LESS and GREATER add no null handling and no parentheses.
            sWhereDone += sSQLAlias + " < " + sFrom + " ";
            break;
          case enmRelationType.GREATER:
            sWhereDone += sSQLAlias + " > " + sFrom + " ";
            break;
          case enmRelationType.CONTAINS:
          case enmRelationType.BEGINSWITH:
          case enmRelationType.ENDSWITH:
            sWhereDone += " (" + sNullCheck + sSQLAlias + " LIKE " + sFrom + ") ";
            break;
          case enmRelationType.NOTCONTAINS:
          case enmRelationType.NOTBEGINSWITH:
          case enmRelationType.NOTENDSWITH:
            sWhereDone += " (" + Prefix + sSQLAlias + " NOT LIKE " + sFrom + ") ";
            break;
          case enmRelationType.RANGE:
          case enmRelationType.NOTRANGE:
            if (enmRelType == enmRelationType.RANGE)
            {
              // BETWEEN includes both bounds, which together with the end-of-day To covers the
              // whole last day.
              sWhereDone += sSQLAlias + " BETWEEN " + sFrom + " AND " + sTo + " ";
            }
            else
            {
              sWhereDone += " (" + Prefix + sSQLAlias + " NOT BETWEEN " + sFrom + " AND " + sTo + ") ";
            }
            break;
        }
      return sWhereDone;
    }

    //#############################
    //## Create WHERE statement from XML
    //#############################
    public string CreateWhereStatementFromXML(string sFilterXML)
    {
      bool bDummy;
      // Callers that do not need to know about the extended FROM use this overload.
      return CreateWhereStatementFromXML(sFilterXML, out bDummy);
    }

    public string CreateWhereStatementFromXML(string sFilterXML, out bool bNeededFromEx)
    {
      XmlDocument doc = new XmlDocument();
      // With no resolver, the parser does not fetch external DTDs or entities while loading the
      // filter text.
      doc.XmlResolver = null;
      doc.LoadXml(sFilterXML);

      return CreateWhereStatementFromXML(doc, out bNeededFromEx);
    }


    //#############################
    //## Create WHERE statement from XML
    //#############################
    public string CreateWhereStatementFromXML(XmlDocument doc, out bool bNeededFromEx)
    {
      // The root must have a "complex" attribute (bool.Parse throws otherwise). Its children with
      // more than one child node are conditions made of field, relation, values and logic
      // elements. Children with exactly one child node are group separators.
      bNeededFromEx = false;

      //#####
      //## Get the document element (Filters)
      //#####
      bool bComplex = bool.Parse(doc.DocumentElement.Attributes["complex"].Value);
      string sName = null;
      if (doc.DocumentElement.Attributes["name"] != null)
      {
        sName = doc.DocumentElement.Attributes["name"].Value;
      }
      if (doc.DocumentElement.Attributes["dialogtype"] != null)
      {
        // The dialog type given in the XML replaces the one set by Load.
        _sDialogType = doc.DocumentElement.Attributes["dialogtype"].Value;
      }

      if (bComplex == true)
      {
        // A complex filter returns the first child's value attribute as it is, with no " WHERE"
        // added.
        return doc.DocumentElement.ChildNodes[0].Attributes["value"].Value;
      }

      string sColumnKey = "";
      string sSQLAlias = "";

      string sDataType = "";
      string sRelation = "";
      string sValueFrom = "";
      string sValueTo = "";
      string sLogic = "";
      string sWhereString = "";
      int lParenCount = 0;

      //#####
      //## Get all of the filters
      //#####
      foreach (XmlNode node in doc.DocumentElement.ChildNodes)
      {
        //## Opening nodes will have a lot of child items
        if (node.ChildNodes.Count > 1)
        {
          //#####
          //## Get the column name
          //#####
          sColumnKey = node.SelectSingleNode("field").Attributes["value"].Value;
          sSQLAlias = "";

          // With a dialog type and known columns, the alias comes from the column whose key
          // matches; the last match wins, and no match leaves the alias empty. Otherwise the
          // field's own alias attribute is used.
          if (string.IsNullOrEmpty(_sDialogType) == false && this.FilterColumns.Count > 0)
          {
            foreach (CoListDialogFilterColumn oColumn in this.FilterColumns)
            {
              if (oColumn.ColumnKey == sColumnKey)
              {
                if (oColumn.UseExtendedFrom == true)
                {
                  // Reports to the caller that this column needs the extended FROM clause.
                  bNeededFromEx = true;
                }
                sSQLAlias = oColumn.SQLAlias;
              }
            }
          }
          else if (node.SelectSingleNode("field").Attributes["alias"] != null)
          {
            sSQLAlias = node.SelectSingleNode("field").Attributes["alias"].Value;
          }
          else
          {
            throw new ApplicationException("Insufficient information to process query.");
          }


          //#####
          //## Get the relationship type
          //#####
          sRelation = node.SelectSingleNode("relation").Attributes["value"].Value;

          //#####
          //## Get the DataType
          //#####
          sDataType = node.SelectSingleNode("relation").Attributes["datatype"].Value;

          //#####
          //## Get the FROM value
          //#####
          sValueFrom = node.SelectSingleNode("values").Attributes["from"].Value;

          //#####
          //## Get the TO value
          //#####
          if (node.SelectSingleNode("values").Attributes["to"] != null)
          {
            sValueTo = node.SelectSingleNode("values").Attributes["to"].Value;
          }
          else
          {
            sValueTo = "";
          }

          //#####
          //## Get the LOGIC
          //#####
          sLogic = node.SelectSingleNode("logic").Attributes["value"].Value;

          //#####
          //## Add to the where string
          //#####
          sWhereString += GetRelationWherePiece(sDataType, sRelation, sSQLAlias, sValueFrom, sValueTo);
          if (string.IsNullOrEmpty(sLogic) == false)
          {
            // The logic text, such as "AND", joins this condition to the next one; an empty value
            // adds nothing.
            sWhereString += " " + sLogic + " ";
          }
        }
        //#####
        //## closing node
        // #####
        else if (node.ChildNodes.Count == 1)
        {
          //#####
          //## Wrap up the last ) if there is one
          //#####
          if (lParenCount > 0)
          {
            // Closes the group opened by the previous separator, so at most one group is open at a
            // time.
            lParenCount--;
            sWhereString += ")";
          }

          //#####
          //## Get the logic
          //#####
          sLogic = " " + node.ChildNodes[0].Attributes["value"].Value + " ";
          // Example: after condition A, a separator with "OR" and then condition B, the text
          // becomes "(A) OR (B", and the loop below closes it to "(A) OR (B)".
          sWhereString = "(" + sWhereString + ")" + sLogic + "(";
          lParenCount++;
        }

      }

      //#####
      //## Wrap up the last parens
      //#####
      while (lParenCount > 0)
      {
        // Runs at most once, because each separator closes the open group before it opens a new
        // one.
        lParenCount--;
        sWhereString += ")";
      }

      // With no conditions the result is "", not an empty WHERE.
      if (string.IsNullOrEmpty(sWhereString) == false)
      {
        sWhereString = " WHERE (" + sWhereString + ")";
      }

      return sWhereString;
    }
  }

  //######################################################################
  //## CoFilter
  //######################################################################
  public class CoListDialogFilter
  {
    public string FilterName = "";
    /// <summary>
    /// Stored WHERE text for the filter, read from the FilterString column.
    /// </summary>
    public string FilterWhereString = "";
    public string FilterState = "";
    /// <summary>
    /// Mirrors the Complex column: when true, the filter's XML holds raw WHERE text rather than a
    /// list of conditions.
    /// </summary>
    public bool Complex = false;
  }

  //######################################################################
  //## CoFilterColumn
  //######################################################################
  public class CoListDialogFilterColumn : ControlBL.IListFilterColumnMetaInfo 
  {
    private string _sColumnKey = "";
    private string _sDisplayName;
    private string _sSQLAlias = "";
    private string _sDataType = "";
    /// <summary>
    /// Kept in step with FilterDataType by that property's setter.
    /// </summary>
    public CoListDialogFilterSet.enmColumnType enmDataType;

    public string ColumnKey
    {
      get { return _sColumnKey; }
      set
      {
        // The key is converted into a localization key, and the cached display name is cleared so
        // that it is looked up again.
        _sColumnKey = Resources.Strings.ConvertStringToLocalizationKey(value);
        _sDisplayName = null;
      }
    }

    public string DisplayName
    {
      get
      {
        if (_sDisplayName == null)
        {
          // Looked up in the "FilterColumn" resource section with missing entries ignored, then
          // cached until ColumnKey changes.
          _sDisplayName = LocalizeFilterColumnByKey(this.ColumnKey);
        }
        return _sDisplayName;
      }
    }

    [Obsolete("This method may not be localization friendly, avoid use in new code at this time")]
    public void SetOverrideDisplayName(string sDisplayName)
    {
      // The override lasts until ColumnKey is set again, which clears it.
      _sDisplayName = sDisplayName; 
    }

    public string SQLAlias
    {
      get
      {
        return _sSQLAlias;
      }
      set
      {
        _sSQLAlias = value;
      }
    }


    public static string LocalizeFilterColumnByKey(string sColumnKey)
    {
      return DG.Resources.Strings.StringGet("FilterColumn", sColumnKey, DG.Resources.Ops.IgnoreMissing);
    }

    public string FilterDataType
    {
      get
      {
        return _sDataType;
      }
      set
      {
        _sDataType = value;
        // Matches member names only, and case-sensitively: "DATE" gives DATE, while "Date" or "3"
        // gives UNDEFINED.
        if (System.Enum.IsDefined(typeof(CoListDialogFilterSet.enmColumnType), value) == true)
        {
          enmDataType = (CoListDialogFilterSet.enmColumnType)System.Enum.Parse(typeof(CoListDialogFilterSet.enmColumnType), value);
        }
        else
        {
          enmDataType = CoListDialogFilterSet.enmColumnType.UNDEFINED;
        }
      }
    }

    private bool _bUseExtendedFrom = false;
    public bool UseExtendedFrom
    {
      get
      {
        return _bUseExtendedFrom;
      }
      set
      {
        _bUseExtendedFrom = value;
      }
    }

    public override string ToString()
    {
      // Returns the localized name, so a list of columns shows readable text.
      return DisplayName;
    }


  }
}
