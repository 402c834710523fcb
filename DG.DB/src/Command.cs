using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DG.DB;

namespace DG.DB
{
	/// <summary>
	/// Builds one stored-procedure SqlCommand; parameters are added by name and read back after
	/// execution. The connection and execution are set elsewhere through the internal command.
	/// </summary>
	public class Command
	{
        public enum ParameterDirection { IN, OUT, INOUT, RET,
            // Other spellings its callers use.
            Input = IN, Output = OUT, Out = OUT, pdOutput = OUT, InputOutput = INOUT, compdInputOutput = INOUT, ReturnValue = RET };
		internal SqlCommand _InternalCmd;

		/// <summary>
		/// Out-of-range dates are sent as the nearest SQL datetime bound instead of failing: for
		/// example DateTime.MinValue, before 1753-01-01, as that lower bound, and DateTime.MaxValue
		/// as the upper bound.
		/// </summary>
		private SqlDateTime DBDate(DateTime input)
		{

            if (input >= SqlDateTime.MinValue.Value && input <= SqlDateTime.MaxValue.Value)
			    return new SqlDateTime(input);
            else if (input < SqlDateTime.MinValue.Value)
                return SqlDateTime.MinValue;
            else
                return SqlDateTime.MaxValue;
		}

        private System.Data.ParameterDirection ConvertDirection(Command.ParameterDirection direction)
        {
            switch (direction)
            {
                case Command.ParameterDirection.IN:
                    return System.Data.ParameterDirection.Input;
                case Command.ParameterDirection.OUT:
                    return System.Data.ParameterDirection.Output;
                case Command.ParameterDirection.INOUT:
                    return System.Data.ParameterDirection.InputOutput;
                case Command.ParameterDirection.RET:
                    return System.Data.ParameterDirection.ReturnValue;
                default:
                    return System.Data.ParameterDirection.Input;
            }
        }
        /// <summary>
        /// A null value is sent as DBNull; the SQL type comes from AddWithValue's inference from
        /// the CLR type.
        /// </summary>
        private void Add(string sName, object oValue, Command.ParameterDirection direction)
        {
            SqlParameter p = _InternalCmd.Parameters.AddWithValue(sName, NDBN(oValue));
            p.Direction = ConvertDirection(direction);
        }
        private void Add(string sName, object oValue, int iLen, Command.ParameterDirection direction)
        {
            SqlParameter p = _InternalCmd.Parameters.AddWithValue(sName, NDBN(oValue));
            p.Direction = ConvertDirection(direction);
            p.Size = iLen;
        }
		private void NzAddParameter(string sName, object oValue, object oDefault)
		{
			if (oValue == null)
				_InternalCmd.Parameters.AddWithValue(sName,oDefault);
			else
				_InternalCmd.Parameters.AddWithValue(sName,oValue);
		}
		

		private void Initialize()
		{
			_InternalCmd = new SqlCommand();
			_InternalCmd.CommandType = CommandType.StoredProcedure;
		}

        private void ZNAdd(string sName, object oValue)
        {
            AddZNInternal(sName, oValue);
        }
        private void ZNAdd(string sName, object oValue, int iLen)
        {
            AddZNInternal(sName, oValue).Size = iLen;
        }
        /// <summary>
        /// Sends "empty" values as DBNull: null, 0, "", dates at or below the SQL minimum, and
        /// false. The DbType is set explicitly because inference from DBNull would lose the column
        /// type.
        /// </summary>
        private SqlParameter AddZNInternal(string sName, object oValue)
        {
            SqlParameter p = null;
            if (oValue == null)
                return _InternalCmd.Parameters.AddWithValue(sName, System.DBNull.Value);

            switch (oValue.GetType().FullName)
            {
                case "System.Int32":
                case "System.Int16":
                    // A boxed short would fail this cast to int, so only Int32 values reach the
                    // int path safely.
                    if ((int)oValue == 0)
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.Int32;
                    break;
                case "System.String":
                    if ((string)oValue == "")
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.String;
                    break;
                case "System.DateTime":
                    if ((DateTime)oValue <= SqlDateTime.MinValue.Value)
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.DateTime;
                    break;
                case "System.Decimal":
                    if (Convert.ToDouble(oValue) == 0)
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.Decimal;
                    break;
                case "System.Double":
                    if ((double)oValue == 0)
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.Double;
                    break;
                // No .NET type has this full name, so float values take the default branch and are
                // sent as given, with no zero-to-null rule.
                case "System.Float":
                    if ((float)oValue == 0)
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.Single;
                    break;
                case "System.Boolean":
                    if (!(bool)oValue)
                        oValue = System.DBNull.Value;
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    p.DbType = DbType.Boolean;
                    break;
                default:
                    p = _InternalCmd.Parameters.AddWithValue(sName, oValue);
                    break;
            }

            return p;

        }

		private object NDBN(object input)
		{
		// 'outputs  DBValue passed in or if o Null then Null value is sent
			if ( input == null)
				return System.DBNull.Value;
			else
				return input;


		}

		/// <summary>
		/// Returns the value, or a typed default when it is DBNull or its text is "Null", as a null
		/// SqlType such as SqlInt32.Null prints. Unlisted types return the raw value, which may be
		/// DBNull.
		/// </summary>
		private object NZ(SqlParameter o)
		{
		/* 'takes the input parm and checks if it is Null,
		'if it is then the value of null of the datatype of the parameter are passed out

		'if it is NOT null then the value is passed out

		'this is to normalize the db data in the developer*/

    /* .NET based type check */
			if (o.Value != System.DBNull.Value && o.Value.ToString() != "Null")
				return o.Value;
			else
				switch (o.DbType)
                {
					case DbType.Int32:
						return 0;

					case DbType.String:
						return "";

					case DbType.DateTime:
						return DateTime.MinValue;

					case DbType.Decimal:
						return Decimal.Zero;

					case DbType.Double:
						return 0.0;

					case DbType.Boolean:
						return false;

					default:
						return o.Value;

				} //end switch
		}

		private object ParameterValue(string sName)
        {
	  // 'Returns the passed stored procedures parameter value
			return _InternalCmd.Parameters[sName].Value;
		}

		private object NzParameterValue(string sName)
        {
	  // 'Returns the passed stored procedures parameter value or zero or empty string based on the parameter's datatype NULL

			return NZ(_InternalCmd.Parameters[sName]);
		}


		public Command()
		{
			Initialize();
		}

		public void Dispose()
		{
			if (_InternalCmd != null)
				_InternalCmd.Dispose();
			
			_InternalCmd = null;
		}


		public void ClearParameters()
		{
			if (  _InternalCmd == null)
				Initialize();
			else
				_InternalCmd.Parameters.Clear();
		}

		public void SetProcedure(string sProcName, int iNumParams)
        {
			//sets the procedure name for the stored procedure; the number of parameters is not used
			SetProcedure(sProcName);
		}
		public void SetProcedure(string sProcName)
        {
			//sets the procedure name for the stored procedure
			_InternalCmd.CommandText = sProcName;
		}

        public void debugPrint()
        {
            string sql = this.getSQLString().Replace("\t", "     ").Replace("\r", "");
            DG.Common.Diagnostics.WriteDebugLines(sql.Split('\n'));
        }
        /// <summary>
        /// Renders a printable EXECUTE statement for debugging only, with parameters in the order
        /// they were added and the trailing ", " removed.
        /// </summary>
        public string getSQLString()
        {
            StringBuilder sqlcmd = new StringBuilder();
            sqlcmd.Append("EXECUTE ");
            sqlcmd.Append(_InternalCmd.CommandText + " ");

            for (int i = 0; i < _InternalCmd.Parameters.Count; i++)
            {
                switch (_InternalCmd.Parameters[i].DbType)
                {
                    case DbType.Date:
                    case DbType.DateTime:
                    case DbType.DateTime2:
                    case DbType.DateTimeOffset:
                        // Values stored by the date helpers are SqlDateTime, so that case comes
                        // first; the others cover DateTime and anything convertible.
                        if (_InternalCmd.Parameters[i].Value is SqlDateTime)
                            sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=" + DG.DB.Utils.Basic.SQLQuotedDateString(((SqlDateTime)_InternalCmd.Parameters[i].Value).Value) + ", ");
                        else if (_InternalCmd.Parameters[i].Value is DateTime)
                            sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=" + DG.DB.Utils.Basic.SQLQuotedDateString((DateTime)_InternalCmd.Parameters[i].Value) + ", ");
                        else if (_InternalCmd.Parameters[i].Value == System.DBNull.Value)
                            sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=NULL, ");
                        else
                            sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=" + DG.DB.Utils.Basic.SQLQuotedDateString(Convert.ToDateTime(_InternalCmd.Parameters[i].Value)) + ", ");
                        break;

                    case DbType.AnsiString:
                    case DbType.String:
                    case DbType.AnsiStringFixedLength:
                    case DbType.StringFixedLength:
                        // A DBNull value prints as an empty quoted string here, not as NULL.
                        sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=" + DG.DB.Utils.Basic.SQLQuotedString(_InternalCmd.Parameters[i].Value.ToString()) + ", ");
                        break;
                    case DbType.Boolean:
                        sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=" + (_InternalCmd.Parameters[i].Value == System.DBNull.Value ? "NULL" : (Convert.ToBoolean(_InternalCmd.Parameters[i].Value) ? "1" : "0")) + ", ");
                        break;
                    default:
                        sqlcmd.Append(_InternalCmd.Parameters[i].ParameterName + "=" + _InternalCmd.Parameters[i].SqlValue.ToString() + ", ");
                        break;
                }
            }
            string rtn = sqlcmd.ToString();
            if (rtn.EndsWith(", "))
                rtn = rtn.Substring(0, rtn.Length - 2);
            return rtn;
        }

		public void AddInt(string sName, int iValue, ParameterDirection direction)
        {
			//adds an integer parameter to the stored procedure
			Add(sName, iValue, direction);
		}

		public void AddInt(string sName, int iValue)
        {
			// Default direction = INPUT
			Add(sName, iValue, ParameterDirection.IN);
		}
		public void AddID(string sName, int iValue, ParameterDirection direction)
        {
			//adds an ID parameter to the stored procedure
			Add(sName, iValue, direction);
		}

		public void AddID(string sName, int iValue)
        {
			//adds an ID parameter to the stored procedure
			// Default direction = INPUT
			Add(sName, iValue, ParameterDirection.IN);
		}

        /// <summary>
        /// Scale and precision are accepted but not applied to the parameter.
        /// </summary>
        public void AddDecimal(string sName, decimal dcValue, int iScale, int iPrecision, ParameterDirection direction)
        {
            //adds a decimal parameter to the stored procedure
            Add(sName, dcValue, direction);
        }

        public void AddBinary(string sName, Byte[] binValue)
        {
            Add(sName, binValue, ParameterDirection.IN);
        }
		public void AddDecimal(string sName, decimal dcValue, ParameterDirection direction)
        {
			//adds a Decimal parameter to the stored procedure
			Add(sName, dcValue, direction);
		}
		public void AddDecimal(string sName, decimal dcValue)
        {
			// Default direction = INPUT
			Add(sName, dcValue, ParameterDirection.IN);
		}
		public void AddDouble(string sName, double dblValue, ParameterDirection direction)
        {
			//adds a Double parameter to the stored procedure
			Add(sName, dblValue, direction);
		}

		public void AddDouble(string sName, double dblValue)
        {
			// Default direction = INPUT
			Add(sName, dblValue, ParameterDirection.IN);
		}

		/// <summary>
		/// Sent as a double, so the value goes through binary floating point on the way in.
		/// </summary>
		public void AddCurrency(string sName, currency curValue)
        {
			//adds a Currency parameter to the stored procedure
			// Default direction = INPUT
			Add(sName, (double)curValue, ParameterDirection.IN);
		}

		public void AddCurrency(string sName, currency curValue, ParameterDirection direction)
        {
			//adds a currency parameter to the stored procedure
			Add(sName, (double)curValue, direction);
		}

		/// <summary>
		/// Fixes the type to varchar of the given length instead of the nvarchar that AddWithValue
		/// infers for strings.
		/// </summary>
		public void AddAnsiString(string sName, string sValue, int iLen)
        {
			//adds an ansi string parameter to the stored procedure
			SqlParameter p = _InternalCmd.Parameters.Add(sName,SqlDbType.VarChar,iLen);
			p.Value = NDBN(sValue);
			p.Direction = System.Data.ParameterDirection.Input;
		}

		public void AddString(string sName, string sValue, ParameterDirection direction)
        {
			//adds a string parameter to the stored procedure
			Add(sName, sValue, direction);
		}
		public void AddString(string sName, string sValue)
        {
			//adds a string parameter to the stored procedure
			// Default direction = INPUT
			Add(sName, sValue, ParameterDirection.IN);
		}
		public void AddString(string sName, string sValue, int iLen, ParameterDirection direction)
        {
			//adds a string parameter to the stored procedure
			Add(sName, sValue, iLen, direction);
		}

		public void AddString(string sName, string sValue, int iLen)
        {
			//adds a string parameter to the stored procedure
			// Default direction = INPUT
			Add(sName, sValue, iLen, ParameterDirection.IN);
		}

		public void AddBool(string sName, bool bValue, ParameterDirection direction)
        {
			//adds a bool parameter to the stored procedure
            Add(sName, bValue, direction);
		}
		public void AddBool(string sName, bool bValue)
        {
			// Default direction = INPUT
            Add(sName, bValue, ParameterDirection.IN);
		}
		public void AddDateTime(string sName, DateTime dtValue, ParameterDirection direction)
        {
			//adds a DateTime parameter to the stored procedure
			Add(sName, DBDate(dtValue), direction);
		}
		public void AddDateTime(string sName, DateTime dtValue)
        {
			// Default direction = INPUT
			Add(sName, DBDate(dtValue), ParameterDirection.IN);
		}

		public void AddDate(string sName, DateTime dtValue, ParameterDirection direction)
        {
			//adds a Date parameter to the stored procedure
			Add(sName, DBDate(dtValue.Date), direction);
		}
		public void AddDate(string sName, DateTime dtValue)
        {
			// Default direction = INPUT
			Add(sName, DBDate(dtValue.Date), ParameterDirection.IN);
		}

		/// <summary>
		/// Keeps only the time of day by round-tripping through current-culture text. The parsed
		/// date takes today's date, and seconds survive only as the long time pattern prints them.
		/// </summary>
		public void AddTime(string sName, DateTime dtValue, ParameterDirection direction)
        {
			//adds a Time parameter to the stored procedure
			Add(sName, DBDate(DateTime.Parse(dtValue.ToLongTimeString())), direction);
		}
		public void AddTime(string sName, DateTime dtValue)
        {
			// Default direction = INPUT
			Add(sName, DBDate(DateTime.Parse(dtValue.ToLongTimeString())), ParameterDirection.IN);
		}
		public void AddZNString(string sName, string sValue)
        {
			//adds a string parameter to the stored procedure, sent as null when empty
            ZNAdd(sName, sValue);
		}
		public void AddZNString(string sName, string sValue, int iLen)
        {
            ZNAdd(sName, sValue, iLen);
		}
		public void AddZNDouble(string sName, double dblValue)
        {
			//adds a double parameter to the stored procedure, sent as null when zero
            ZNAdd(sName, dblValue);
		}
		public void AddZNDateTime(string sName, DateTime dtValue)
        {
			//adds a DateTime parameter to the stored procedure, sent as null when at or below the minimum
            ZNAdd(sName, dtValue);
		}
		/// <summary>
		/// Truncated to midnight before the null check, so only dates at or below the SQL minimum
		/// become null.
		/// </summary>
		public void AddZNDate(string sName, DateTime dtValue)
        {
			//adds a Date parameter to the stored procedure, sent as null when at or below the minimum
            ZNAdd(sName, dtValue.Date);
		}
		public void AddZNInt(string sName, int iValue)
        {
			//adds a Integer Parameter to the stored procedure, sent as null when zero
			// Default direction = INPUT
            ZNAdd(sName, iValue);
		}
		public void AddZNID(string sName, int iValue)
        {
			//adds an ID Parameter to the stored procedure, sent as null when zero
			// Default direction = INPUT
            ZNAdd(sName, iValue);
		}
		public void AddZNBool(string sName, bool bValue)
        {
			//adds a Boolean Parameter to the stored procedure, sent as null when false
			// Default direction = INPUT
            ZNAdd(sName, bValue);
		}
		public bool ParameterIsNull(string sName)
        {
			//determines if passed parameter is null
			object value = _InternalCmd.Parameters[sName].Value;
			return (value == System.DBNull.Value || value == null);
		}

		public decimal ParameterDecimal(string sName)
        {
			return Convert.ToDecimal(_InternalCmd.Parameters[sName].Value);
		}

		public double ParameterDouble(string sName)
        {
			return Convert.ToDouble(_InternalCmd.Parameters[sName].Value);
		}
		
		public currency ParameterCurrency(string sName)
        {
			// will return parameters that are of the Numeric data types
			return (currency)Convert.ToDouble(_InternalCmd.Parameters[sName].Value);
		}
		
		public bool ParameterBool(string sName)
        {
			//will return parameters that are of the Boolean data type
			return (bool)_InternalCmd.Parameters[sName].Value;
		}
		
		public string ParameterString(string sName)
        {
			//will return parameters that are of the String data type
			return (string)_InternalCmd.Parameters[sName].Value;
		}
		public DateTime ParameterDateTime(int iIndex)
        {
			//will return parameters that are of DateTime
			return (DateTime)(SqlDateTime)this._InternalCmd.Parameters[iIndex].Value;
		}
		public DateTime ParameterDateTime(string sName)
        {
			//will return parameters that are of DateTime
			return (DateTime)(SqlDateTime)(_InternalCmd.Parameters[sName].Value);
		}

		public int ParameterID(string sName)
        {
			//will return parameters that are of ID
			return (int)_InternalCmd.Parameters[sName].Value;
		}
		public int ParameterInt(int iIndex)
        {
			//will return parameters that are of Int
			return (int)_InternalCmd.Parameters[iIndex].Value;
		}
		public int ParameterInt(string sName)
        {
			//will return parameters that are of Int
			return (int)_InternalCmd.Parameters[sName].Value;
		}

		public string NZParameterString(string sName)
        {
			//will return parameters that are of the String data type
			return (String)NzParameterValue(sName);
		}
		
		public decimal NZParameterDecimal(string sName)
        {
			//will return parameters that are of the Numeric data types
			return Convert.ToDecimal(NzParameterValue(sName));
		}
		
		public double NZParameterDouble(string sName)
        {
			//will return parameters that are of the Double data type
			return Convert.ToDouble(NzParameterValue(sName));
		}
		
		public currency NZParameterCurrency(string sName)
        {
			//will return parameters that are of the Currency data type
			return (currency)Convert.ToDouble(NzParameterValue(sName));
		}
		
		public bool NZParameterBool(string sName)
        {
			//will return parameters that are of the Bool data type
			return (bool)NzParameterValue(sName);
		}
		
		public DateTime NZParameterDateTime(string sName)
        {
            // will return the parameter or an empty it if is Nothing

            object value = NzParameterValue(sName);
            // Output date parameters may come back as SqlDateTime or DateTime; other values go
            // through their text, which fails for anything that is not a parseable date.
            if (value is SqlDateTime)
                return ((SqlDateTime)value).Value;
            else if (value is DateTime)
                return (DateTime)value;
            else
                return Convert.ToDateTime(value.ToString());

        }

        public int NZParameterID(string sName)
        {
            //will return parameters that are of the ID data type
            return (int)NzParameterValue(sName);
        }
        public int NZParameterInt(string sName)
        {
            //will return parameters that are of the Int data type
            return (int)NzParameterValue(sName);
        }
	}
}
