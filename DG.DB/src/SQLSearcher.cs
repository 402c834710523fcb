/*
 * Builds a search query in three steps. It starts from the base SQL held in an SQLString and adds
 * a WHERE clause that ANDs an optional BaseWhere with a group of LIKE tests over the registered
 * columns. It then adds an optional ORDER BY. The shape of the LIKE group comes from
 * enPatternMatchType, and placeholders in the base SQL, BaseWhere and OrderBy are filled by each
 * SQLString's getSQLString when the query is built.
 */
namespace DG.DB
{
	using System;
	using System.Collections;
	using System.Data.SqlClient;
    
	
	public class SQLSearcher
	{

		#region SQL Pattern Match Enum
		public enum enPatternMatchType 
		{
			/// <summary>
			///  PHRASE       will find the given sPattern in the provided fields.
			/// </summary>
			PHRASE			= 0, 
			///   ANY         will find any of the given words sPattern in the provided fields.
			ANY				= 1, 
			/// ALL           will find the intersection of all the given words in each provided field. 
			ALL				= 2, 
			/// ALL_CROSS     will find the intersection of all the given words in ANY one of the provided fields. 
			ALL_CROSS		= 3
		}
		#endregion
    
		#region private fields 
		private SQLString _sqlString = new SQLString();
		private SQLString _oOrderBy;
		/// <summary>
		/// Column expressions registered by AddSearchColumnString, tested in insertion order by
		/// every LIKE group.
		/// </summary>
		private ArrayList _arNames = new ArrayList();
		private SQLString _oBaseWhere;
		#endregion

		#region public properties

		/// <summary>
		/// The first read creates the SQLString, and from then on getSearchQuery appends " ORDER BY
		/// " plus its text, because that method tests the field rather than whether it holds any
		/// text.
		/// </summary>
		public SQLString OrderBy
		{
			get
			{
				if (_oOrderBy == null)
				{
					_oOrderBy = new SQLString();
				}
				return _oOrderBy ;

			}
		}
		
	    /// <summary>
	    /// Created lazily like OrderBy; once read, its text is wrapped in parentheses and ANDed
	    /// ahead of the search group.
	    /// </summary>
	    public SQLString BaseWhere
		{
			get
			{
				if (_oBaseWhere == null)
				{
					_oBaseWhere = new SQLString();
				}
				return _oBaseWhere ;

			}
		}
		#endregion

		#region public methods

		/// <summary>
		/// Clears the base SQL, its named values and the search columns; OrderBy and BaseWhere are
		/// kept.
		/// </summary>
		public void Reset()
		{
			_sqlString.Reset();
			_arNames.Clear();
		}

		public void Append(string sSQLPart)
		{
			_sqlString.Append(sSQLPart);
		}

		public void addInt(string sName, int iValue)
		{
			_sqlString.addInt(sName, iValue);
		}

		public void addBool(string sName, bool bValue)
		{
			_sqlString.addBool(sName, bValue);
		}

		public void addString(string sName, string sValue)
		{
			_sqlString.addString(sName, sValue);
		}

		public void addDateTime(string sName, DateTime dtValue)
		{
			_sqlString.addDateTime(sName, dtValue);
		}

		public void addDouble(string sName, double dblValue)
		{
			_sqlString.addDouble(sName, dblValue);
		}


		public void AddSearchColumnString(string sColumn)
		{
			_arNames.Add(sColumn);
		}


		/// <summary>
		/// The base SQL gets " WHERE " added directly, so it must not end in its own WHERE. With
		/// columns A and B and pattern "red car", PHRASE gives ((A LIKE '%red car%' OR B LIKE '%red
		/// car%')), and ANY ORs every word in every column: A LIKE '%red%' OR A LIKE '%car%' OR B
		/// LIKE '%red%' and so on.
		/// </summary>
		public string getSearchQuery(string sPattern, enPatternMatchType PatternMatch)
		{
			string sSearchWhere  = " ((" ;
		
			switch ( PatternMatch )
			{

				case enPatternMatchType.PHRASE     :
					string sPreparedPattern = DG.DB.Utils.Basic.PrepareStringSQL(sPattern);

					for (int i = 0; i < _arNames.Count; i++) 
					{
						if (i > 0) 
						{
							sSearchWhere += " OR " ;
						}
						sSearchWhere +=(string)_arNames[i] + " LIKE '%" 
							+ sPreparedPattern + "%'";
					}

					break; 
        
				case enPatternMatchType.ANY	:

					string [] patterns;

					// Split on whitespace, dropping empty words so runs of spaces do not become
					// LIKE '%%' terms. Blank text still gives one empty word, which matches any
					// non-null value.
					patterns = sPattern.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (patterns.Length == 0)
					{
						patterns = new string[] { "" };
					}
					
					for (int i = 0; i < _arNames.Count; i++) 
					{
						
						if (i > 0) 
						{
							sSearchWhere += " OR " ;
						}
						
						for (int j=0 ; j < patterns.Length ; j++) 
						{
						
							sPreparedPattern = DG.DB.Utils.Basic.PrepareStringSQL(patterns[j]);

							if ( j > 0 )
							{
								sSearchWhere += " OR ";
							}

							sSearchWhere += (string)_arNames[i] + " LIKE '%" + sPreparedPattern + "%' ";

						}
					}
					break; 
        
				// ALL ANDs the words within one column and ORs the columns, e.g. ((A LIKE '%red%'
				// AND A LIKE '%car%' ) OR (B LIKE '%red%' AND B LIKE '%car%' )); Split() keeps
				// empty words, so two spaces in a row add a LIKE '%%' term.
				case enPatternMatchType.ALL	:

					patterns = sPattern.Split();
					
					for (int i = 0; i < _arNames.Count; i++) 
					{
						if (i > 0) 
						{
							sSearchWhere += ") OR (" ;
						}
						for (int j=0 ; j < patterns.Length ; j++) 
						{
						
							sPreparedPattern = DG.DB.Utils.Basic.PrepareStringSQL(patterns[j]);

							if ( j > 0 )
							{
								sSearchWhere += " AND ";
							}
							sSearchWhere += (string)_arNames[i] + " LIKE '%" + sPreparedPattern + "%' ";

						}
	
					}
					break;

				// ALL_CROSS turns the nesting around so each word must appear in at least one
				// column, e.g. ((A LIKE '%red%' OR B LIKE '%red%' ) AND (A LIKE '%car%' OR B LIKE
				// '%car%' )).
				case enPatternMatchType.ALL_CROSS :

					patterns = sPattern.Split();
				
					for (int j=0 ; j < patterns.Length ; j++) 
					{
						if ( j > 0 ) 
						{
							sSearchWhere += ") AND (" ;
						}

						for (int i = 0;i < _arNames.Count; i++) 
						{
						
							sPreparedPattern = DG.DB.Utils.Basic.PrepareStringSQL(patterns[j]);

							if (i > 0) 
							{
								sSearchWhere += " OR " ;
							}
							sSearchWhere += (string)_arNames[i] + " LIKE '%" 
								+ sPreparedPattern + "%' ";

						}

					}
					break;
			}
    
			sSearchWhere += ")) ";
    
			string sWhere = _sqlString.getSQLString();

			sWhere += " WHERE " ;

			if (_oBaseWhere !=null)
			{
				sWhere += " (" + BaseWhere.getSQLString() + ") AND " ;
			}

			sWhere += sSearchWhere;

			if (_oOrderBy != null)
			{
				sWhere += " ORDER BY " +OrderBy.getSQLString();
 			}

			return sWhere;
  
		}

		#endregion

	}
}
