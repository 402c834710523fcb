/*
 * Builds INSERT, UPDATE and DELETE text for one table from two parallel lists. Each add method
 * appends a column name and, at the same index, the value already formatted as a SQL literal
 * through the Basic helpers. The statement methods read both lists in order, and the WHERE clause
 * comes from a lazily created SQLString whose placeholders are filled when the statement is
 * generated. UPDATE and DELETE refuse to build without WHERE text unless the caller passes
 * bIgnoreWhere, and Reset clears everything for reuse on another table.
 */
namespace DG.DB
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Web;
	using System.Data.SqlTypes;
	using DG.DB;
	using DG.DB.Utils;

	public class SQLStatement
	{
		/// <summary>
		/// Names and values must stay the same length; unlike SQLString, adding a name twice
		/// appends a second entry rather than replacing the first.
		/// </summary>
		private ArrayList _arNames = new ArrayList();//collection of statement names
		private ArrayList _arValues = new ArrayList();//collection of statement values
		private string _sTable;

		private SQLString _oWhere;
	
		public SQLStatement()
		{
			_sTable = "";
		}

		public SQLStatement(string sTableName)
		{
			_sTable = sTableName;
		}

		//
		// Single Add
		//

		public void addString(string sName, string sValue)
		{
			_arNames.Add(sName);
			if (sValue != null)
			{
				_arValues.Add(Basic.SQLQuotedString(sValue));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addString(string sName, string sValue, int iLength)
		{
			_arNames.Add(sName);
			if (sValue != null)
			{
				_arValues.Add(Basic.SQLQuotedString(sValue, iLength));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addInt(string sName, int iValue)
		{
			_arNames.Add(sName);
			_arValues.Add(iValue.ToString());
		}

		public void addBinary(string sName, byte[] bValue)
		{
			_arNames.Add(sName);
			// BitConverter gives hex pairs joined by dashes, so {0x0A, 0xFF} becomes "0A-FF" and
			// is emitted as the literal 0x0AFF.
			_arValues.Add("0x" + System.BitConverter.ToString(bValue).Replace("-", String.Empty));
		}

		public void addBool(string sName, bool bValue)
		{
			_arNames.Add(sName);
			_arValues.Add(bValue ? "1" : "0");
		}

		public void addSingle(string sName, float fValue)
		{
			_arNames.Add(sName);
			_arValues.Add(Basic.GetSQLDecimalString(fValue));
			
		}
		public void addDouble(string sName, double dValue)
		{
			_arNames.Add(sName);
			_arValues.Add(Basic.GetSQLDecimalString(dValue));
		}

		public void addCurrency(string sName, currency curValue)
		{
			_arNames.Add(sName);
			_arValues.Add(Basic.GetSQLDecimalString((double)curValue));
		}

		public void addDecimal(string sName, decimal dValue)
		{
			_arNames.Add(sName);
			_arValues.Add(Basic.GetSQLDecimalString(dValue));
		}

		public void addDateTime(string sName, System.DateTime dValue)
		{
			_arNames.Add(sName);
			_arValues.Add("'" + Basic.GetSQLDateString(dValue) + "'");
		}

		public void addDate(string sName, System.DateTime dValue)
		{
			_arNames.Add(sName);
			_arValues.Add("'" + Basic.GetSQLDateString(dValue.Date) + "'");
		}
	
		public void addFloat(string sName, float fValue)
		{
			_arNames.Add(sName);
			_arValues.Add(Basic.GetSQLDecimalString(fValue));
		}

		#region Zero -- Null
		/// <summary>
		/// The ZN variants write NULL instead of the value when it is the type's zero: "" for
		/// strings, 0 for numbers, and for dates any value not later than SqlDateTime.MinValue,
		/// which covers default(DateTime).
		/// </summary>
		public void addZNString(string sName, string sValue)
		{
			_arNames.Add(sName);
			if (sValue != "")
			{
				_arValues.Add(Basic.SQLQuotedString(sValue));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNString(string sName, string sValue, int iLength)
		{
			_arNames.Add(sName);
			if (sValue != "")
			{
				_arValues.Add(Basic.SQLQuotedString(sValue, iLength));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNInt(string sName, int iValue)
		{
			_arNames.Add(sName);
			if (iValue != 0)
			{
				_arValues.Add(iValue.ToString());
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNDouble(string sName, double dValue)
		{
			_arNames.Add(sName);
			if (dValue != 0)
			{
				_arValues.Add(Basic.GetSQLDecimalString(dValue));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNCurrency(string sName, currency dValue)
		{
			_arNames.Add(sName);
			if (dValue != (currency)0d)
			{
				_arValues.Add(Basic.GetSQLDecimalString((double)dValue));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNDecimal(string sName, decimal dValue)
		{
			_arNames.Add(sName);
			if (dValue != 0)
			{
				_arValues.Add(Basic.GetSQLDecimalString(dValue));
			}
			else
			{
					_arValues.Add("NULL");
			}
		}

		public void addZNDateTime(string sName, System.DateTime dValue)
		{
			_arNames.Add(sName);
			
			if (dValue > System.Data.SqlTypes.SqlDateTime.MinValue.Value)
			{
				_arValues.Add("'" +  Basic.GetSQLDateString(dValue) + "'");
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNDate(string sName, System.DateTime dValue)
		{
			_arNames.Add(sName);
			
			if (dValue > SqlDateTime.MinValue.Value)
			{
				_arValues.Add("'" +  Basic.GetSQLDateString(dValue.Date) + "'");
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		public void addZNFloat(string sName, float fValue)
		{
			_arNames.Add(sName);
			if (fValue != 0)
			{
				_arValues.Add(Basic.GetSQLDecimalString(fValue));
			}
			else
			{
				_arValues.Add("NULL");
			}
		}

		/// <summary>
		/// The value is stored unchanged, so the caller must supply text that is already a valid
		/// SQL literal.
		/// </summary>
		public void addPreparedString(string sName, string sPreparedValue)
		{
			_arNames.Add(sName);
			_arValues.Add(sPreparedValue);
		}
		#endregion

		/// <summary>
		/// Dispatches on the runtime type's full name; only the seven listed types are accepted and
		/// anything else throws, while a null obj fails at GetType, so NULL must go through
		/// addString(name, null).
		/// </summary>
		public void add(string sName, Object obj)
		{
			switch (obj.GetType().FullName) 
			{
				case "System.Int32":
					addInt(sName, (int) obj);
					break;

				case "System.String":
					addString(sName, (string) obj);
					break;

				case "System.DateTime":
					addDateTime(sName, (DateTime) obj);
					break;

				case "System.Decimal":
					addDecimal(sName, (Decimal) obj);
					break;

				case "System.Double":
					addDouble(sName, (Double) obj);					
					break;

				case "System.Single":
					addFloat(sName, (float) obj);
					break;

				case "System.Boolean":
					addBool(sName, (bool) obj);
			
					break;

				default :
					throw new ApplicationException("Unsupported Type Added to Statement in SQLStatement.add().");
			}
		}

		/// <summary>
		/// debugPrint's switch compares values, so every alias behaves as the member it equals.
		/// </summary>
		public enum StatementType
		{
			INSERT = 0,
			UPDATE,
			DELETE,
			// Other spellings its callers use.
			Insert = INSERT, stINSERT = INSERT, stInsert = INSERT, STATE_INSERT = INSERT, statementInsert = INSERT,
			Update = UPDATE, stUPDATE = UPDATE, stUpdate = UPDATE, STATE_UPDATE = UPDATE, statementUpdate = UPDATE,
			Delete = DELETE, stDELETE = DELETE
		}

		/// <summary>
		/// Reading this property is what creates the WHERE clause; if it is never read, or is left
		/// with no text, getUpdateStatement and getDeleteStatement throw unless told to ignore
		/// WHERE.
		/// </summary>
		public SQLString Where
		{
			get
			{
				if (_oWhere == null)
				{
					_oWhere = new SQLString();
				}
				return _oWhere;
			}
		}

		#region Debug Print

		/// <summary>
		/// Turns tabs into five spaces, drops carriage returns and writes the statement one line
		/// per newline.
		/// </summary>
		public void debugPrint(StatementType type)
		{
			string sStatement = "";

			switch (type)
			{
				case StatementType.INSERT:
					sStatement = getInsertStatement().Replace("\t", "     ").Replace("\r", "");
					break;

				case StatementType.DELETE:
					sStatement = getDeleteStatement().Replace("\t", "     ").Replace("\r", "");
					break;

				case StatementType.UPDATE:
					sStatement = getUpdateStatement().Replace("\t", "     ").Replace("\r", "");
					break;
			}

			DG.Common.Diagnostics.WriteDebugLines(sStatement.Split('\n'));
		}

		#endregion

		#region Statement Generation
		
		/// <summary>
		/// The trailing comma after the last name and the last value is removed, so names a, b with
		/// values 1, 'x' give INSERT INTO t(a,b) VALUES (1,'x'); at least one column must be added
		/// first.
		/// </summary>
		public string getInsertStatement()
		{
			StringBuilder sbStatement = new StringBuilder();
		
			sbStatement.Append("INSERT INTO ");
			sbStatement.Append(_sTable);
			sbStatement.Append("(");

			foreach ( string sName in _arNames )
			{
				sbStatement.Append(sName);
				sbStatement.Append(",");
			}	
	
			sbStatement.Remove( 
				sbStatement.Length - 1, 1 );
	
			sbStatement.Append(")");
			sbStatement.Append(" VALUES (");

			foreach( string sName in _arValues )
			{
				sbStatement.Append(sName);
				sbStatement.Append(",");
			}
	
			sbStatement.Remove( 
				sbStatement.Length - 1, 1 );

			sbStatement.Append(")"); 	
	
			return sbStatement.ToString();
		}

		public string getUpdateStatement()
		{
			return getUpdateStatement(false);
		}

		public string getUpdateStatement(bool bIgnoreWhere)
		{
			StringBuilder sbStatement = new StringBuilder();
			 
			sbStatement.Append("UPDATE ");
			sbStatement.Append(_sTable);
			sbStatement.Append(" SET ");

			for (int i1 = _arNames.Count , i = 0; i < i1; i++)
			{
				sbStatement.Append((string) _arNames[i]);
				sbStatement.Append("=");
				sbStatement.Append((string)_arValues[i]);
				sbStatement.Append(",");
			}

			sbStatement.Remove(
				sbStatement.Length - 1 , 1 );

			if (!bIgnoreWhere)
			{
				if (_oWhere != null)
				{
					string sSQL = _oWhere.getSQLString();
					if (sSQL.Length>0)
					{
						sbStatement.Append(" WHERE "+sSQL);
					}
					else
					{
						throw new ApplicationException("UPDATE statement requested with no WHERE specified.");
					}
				}
				else
				{
					throw new ApplicationException("UPDATE statement requested with no WHERE specified.");
				}
			}
			

			return sbStatement.ToString();
		}

		public string getDeleteStatement()
		{
			return getDeleteStatement(false);
		}

		/// <summary>
		/// Emits DELETE followed directly by the table name with no FROM, e.g. DELETE t WHERE id=5;
		/// the same WHERE rule as for updates applies.
		/// </summary>
		public string getDeleteStatement(bool bIgnoreWhere)
		{
			StringBuilder sbStatement = new StringBuilder();
			sbStatement.Append("DELETE ");
			sbStatement.Append(_sTable);

			if (!bIgnoreWhere)
			{
				if (_oWhere != null)
				{
					string sSQL = _oWhere.getSQLString();
					if (sSQL.Length>0)
					{
						sbStatement.Append(" WHERE "+sSQL);
					}
					else
					{
						throw new ApplicationException("DELETE statement requested with no WHERE specified.");
					}
				}
				else
				{
					throw new ApplicationException("DELETE statement requested with no WHERE specified.");
				}
			}

			return sbStatement.ToString();
		}
		#endregion

		/// <summary>
		/// Keeps the Where object but empties its text and values, so a later statement starts with
		/// no WHERE text and must set one again.
		/// </summary>
		public void Reset(string sTableName)
		{
			_arNames.Clear();
			_arValues.Clear();
			_sTable = sTableName;

			if (_oWhere != null)
			{
				_oWhere.Reset();
			}

			
		}

	}
}
