/*
 * Wraps a DataSet of one or more result tables in a forward cursor, where a current table index
 * and a current row index select the row that every field accessor reads. A read loop calls
 * HasMoreRecords and MoveNext, then NextResults to step to the following table, which resets the
 * row to zero. Typed accessors either cast or convert the raw value, and the NZ variants first
 * replace DBNull with a default chosen from the column's declared data type. Schema lookups read a
 * separate table named SchemaTable in the same DataSet.
 */
using System;
using System.Data;
using DG.DB;
using DG.Utils;

namespace DG.DB
{
	public class Results : IDisposable
	{
		/// <summary>
		/// Holds the result tables the cursor reads; both indexes start at zero, so the first row
		/// of the first table is current until the cursor moves.
		/// </summary>
		public DataSet _InternalRs;
		private int _iCurrentTable;
		private int _iCurrentRow;

		public Results()
        {
		}

		/// <summary>
		/// Clears and drops the DataSet; afterwards HasMoreRecords and HasMoreResults return false,
		/// while accessors that index _InternalRs directly will throw.
		/// </summary>
		public void Dispose()
        {
			if (_InternalRs != null) {
				_InternalRs.Clear();
				_InternalRs = null;
			}
		}
		
		public void MoveFirst()
        {
			_iCurrentRow = 0;
		}
        /// <summary>
        /// No bounds check: an index past the last row makes HasMoreRecords return false, and field
        /// reads at that position throw from the row collection.
        /// </summary>
        public void MoveTo(int iIndex)
        {
            _iCurrentRow = iIndex;
        }
		public void MoveNext()
        {
			_iCurrentRow++;
		}
		/// <summary>
		/// Advances only when a later table exists, resetting the row to zero, and returns whether
		/// that new table has rows, so an empty following table yields false even though the move
		/// happened. Example: with three tables and the cursor on table 0, the call moves to table
		/// 1.
		/// </summary>
		public bool NextResults()
        {
			if (_InternalRs.Tables.Count > _iCurrentTable + 1) {
				_iCurrentRow = 0;
				_iCurrentTable++;
				return HasMoreRecords();
			}
			
			return false;
		}
		public bool HasMoreResults()
        {
			// Unlike NextResults, this checks for a null DataSet and never moves the cursor.
			if (_InternalRs != null && _InternalRs.Tables.Count > _iCurrentTable + 1)
				return true;
			
			return false;
		}
		/// <summary>
		/// Looks ahead without moving the cursor: true if rows remain in the current table or any
		/// later table has at least one row, so empty tables in between are passed over.
		/// </summary>
		public bool DoAnyRemainingResultsHaveRecords()
        {
			if (HasMoreRecords())
				return true;
				
			if (HasMoreResults()) {
				for (int i = _iCurrentTable + 1; i < _InternalRs.Tables.Count; i++) {
					if (_InternalRs.Tables[i].Rows.Count > 0)
						return true;
				}	
			}
			return false;
			
		}
		
		/// <summary>
		/// Counts all rows of the current table, not only those left after the cursor.
		/// </summary>
		public int RecordCount()
        {
			//returns number of records.
			return this._InternalRs.Tables[this._iCurrentTable].Rows.Count;
		}
		public int ColumnCount()
        {
			//returns number of columns.
			return _InternalRs.Tables[_iCurrentTable].Columns.Count;
		}
		public virtual bool HasMoreRecords()
        {
			//Determines if there are more records to retrieve
			try {
				// The catch turns an out-of-range table index into false, so this works as a loop
				// guard even when the DataSet holds no tables.
				return ((_InternalRs != null) && (this._InternalRs.Tables[this._iCurrentTable].Rows.Count > _iCurrentRow));
			} catch (IndexOutOfRangeException) {
				return false;
			}
		}
		public String FieldName(int iIndex)
        {
            return _InternalRs.Tables[_iCurrentTable].Columns[iIndex].ColumnName;
            
		}

		/// <summary>
		/// Returns the runtime type of the current row's value, not the column's declared type, so
		/// a null field gives System.DBNull; ColumnType gives the declared type. The Tables.Count
		/// guard covers only an empty DataSet, not a row past the end.
		/// </summary>
		public Type FieldType(string sField)
        {
            if (_InternalRs != null && _InternalRs.Tables.Count > 0)
                return _InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][sField].GetType();
            return null;
		}
		public Type FieldType(int iIndex)
        {
            if (_InternalRs != null && _InternalRs.Tables.Count > 0)
                return _InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][iIndex].GetType();
            return null;
		}

        /// <summary>
        /// Return the maximum number of characters that a column can hold in string-form.
        /// </summary>
        /// <param name="iIndex">column index</param>
        /// <returns>maximum number of characters</returns>
        public int MaxLength(int iIndex)
        {
            // DataColumn.MaxLength is -1 for a column with no limit set; 0 here means there is no
            // DataSet or no table.
            if (_InternalRs != null && _InternalRs.Tables.Count > 0)
                return _InternalRs.Tables[_iCurrentTable].Columns[iIndex].MaxLength;
            return 0;
        }

        /// <summary>
        /// Returns the type of a column.
        /// </summary>
        /// <param name="iIndex">column index</param>
        /// <returns>the type of the column value</returns>
        public Type ColumnType(int iIndex)
        {
            if (_InternalRs != null && _InternalRs.Tables.Count > 0)
                return _InternalRs.Tables[_iCurrentTable].Columns[iIndex].DataType;
            return null;
        }
        /// <summary>
        /// SchemaParam names a column of SchemaTable; the value is read as text, and each overload
        /// converts that text to its own type.
        /// </summary>
        public string GetSchemaDataString(string ColumnName, string SchemaParam)
        {
            return FindSchemaRow(ColumnName)[SchemaParam].ToString();
        }
        public bool GetSchemaDataBool(string ColumnName, string SchemaParam)
        {
            return DG.Utils.Conversion.General.ConvertToBool(FindSchemaRow(ColumnName)[SchemaParam].ToString());
        }
        public int GetSchemaDataInt(string ColumnName, string SchemaParam)
        {
            return Convert.ToInt32(FindSchemaRow(ColumnName)[SchemaParam].ToString());
        }
        /// <summary>
        /// Scans SchemaTable for the first row whose first column equals ColumnName ignoring case,
        /// and returns null when none matches; any failure during the scan, such as SchemaTable
        /// being absent, is rethrown as a GeneralException carrying the original as inner
        /// exception.
        /// </summary>
        private DataRow FindSchemaRow(string ColumnName)
        {
            DataRow rtn = null;
            try
            {
                for (int i = 0; i < _InternalRs.Tables["SchemaTable"].Rows.Count; i++)
                {
                    if (_InternalRs.Tables["SchemaTable"].Rows[i][0].ToString().ToLower() == ColumnName.ToLower())
                    {
                        rtn = _InternalRs.Tables["SchemaTable"].Rows[i];
                        break;
                    }

                }
            }
            catch (Exception e)
            {
                DG.Exceptions.GeneralException ex = new DG.Exceptions.GeneralException("Could not retrieve data from schema table.", e);
                throw ex;
            }

            return rtn;



        }
		/// <summary>
		/// Reads from the current row of the current table; an unknown column name or index throws
		/// from the DataRow indexer.
		/// </summary>
		public object FieldValue(string sField)
        {
    		return _InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][sField];
		}
		public object FieldValue(int iIndex)
        {
            return _InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][iIndex];
		}

        public bool FieldValueIsNull(string sField)
        {
            return _InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][sField] == DBNull.Value;
        }

        public bool FieldValueIsNull(int iIndex)
        {
            return _InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][iIndex] == DBNull.Value;
        }

		/// <summary>
		/// Unboxing cast: the field must hold a boxed Int32 exactly, so a smallint or bigint column
		/// throws InvalidCastException; FieldValueForceInt converts instead, turning a boxed Int64
		/// 5 into 5.
		/// </summary>
		public int FieldValueInt(int iIndex)
        {
			return (int)FieldValue(iIndex);
		}
		public int FieldValueInt(string sField)
        {
			return (int)FieldValue(sField);
		}
		
		public int FieldValueID(int iIndex)
        {
			return (int)FieldValue(iIndex);
		}
		public int FieldValueID(string sField)
        {
			return (int)FieldValue(sField);
		}
        public int FieldValueForceInt(int iIndex)
        {
            return Convert.ToInt32(FieldValue(iIndex));
        }
        public int FieldValueForceInt(string sField)
        {
            return Convert.ToInt32(FieldValue(sField));
        }
		public String FieldValueString(int iIndex)
        {
			return (String)FieldValue(iIndex);
		}
		public virtual String FieldValueString(string sField)
        {
			return (String)FieldValue(sField);
		}
        public string ForceFieldValueStringFormatted(int iIndex)
        {
            return ForceFieldValueStringFormatted(iIndex, DG.Common.Utils.Format.DataFormatHint.SIMPLE);
        }
        public string ForceFieldValueStringFormatted(int iIndex, DG.Common.Utils.Format.DataFormatHint hint)
        {
            return DG.Common.Utils.Format.ObjectToString(FieldValue(iIndex), hint);
        }
        public string ForceFieldValueStringFormatted(string sField)
        {
            return ForceFieldValueStringFormatted(sField, DG.Common.Utils.Format.DataFormatHint.SIMPLE);
        }
        public string ForceFieldValueStringFormatted(string sField, DG.Common.Utils.Format.DataFormatHint hint)
        {
            return DG.Common.Utils.Format.ObjectToString(FieldValue(sField),hint);
        }
        public byte[] FieldValueBinary(string sField)
        {
            return (byte[])FieldValue(sField);
        }
        public byte[] FieldValueBinary(int iField)
        {
            return (byte[])FieldValue(iField);
        }
        /// <summary>
        /// BitConverter writes bytes as hyphen-separated hex pairs; removing the hyphens and
        /// prefixing gives literal form, so bytes 0x0A and 0xFF become "0x0AFF".
        /// </summary>
        public string FieldValueBinaryToHexString(string sField)
        {
            return "0x" + BitConverter.ToString(FieldValueBinary(sField)).Replace("-", "");
        }
        public string FieldValueBinaryToHexString(int iField)
        {
            return "0x" + BitConverter.ToString(FieldValueBinary(iField)).Replace("-", "");
        }

		/// <summary>
		/// Casts, so the field must hold a boxed bool; the name-based overload below uses
		/// Convert.ToBoolean, which also accepts numeric values such as 1.
		/// </summary>
		public bool FieldValueBool(int iIndex)
        {
			return (bool)FieldValue(iIndex);
		}
		public bool FieldValueBool(string sField)
        {
			return Convert.ToBoolean(FieldValue(sField));
		}
		public DateTime FieldValueDateTime(int iIndex)
        {
			return (DateTime)FieldValue(iIndex);
		}
		public DateTime FieldValueDateTime(string sField)
        {
			return (DateTime)FieldValue(sField);
		}
		
		public float FieldValueSingle(int iIndex)
        {
			return Convert.ToSingle(FieldValue(iIndex));
		}
		public float FieldValueSingle(string sField)
        {
			return Convert.ToSingle(FieldValue(sField));
		}
		
		public double FieldValueDouble(int iIndex)
        {
			return Convert.ToDouble(FieldValue(iIndex));
		}
		public double FieldValueDouble(string sField)
        {
			return Convert.ToDouble(FieldValue(sField));
		}
		
		public currency FieldValueCurrency(int iIndex)
        {
			return (currency)Convert.ToDouble(FieldValue(iIndex));
		}
		public currency FieldValueCurrency(string sField)
        {
			return (currency)Convert.ToDouble(FieldValue(sField));
		}

		public int NZFieldValueInt(int iIndex)
        {
			return (int)NZFieldValue(iIndex);
		}
		public int NZFieldValueInt(string sField)
        {
			return (int)NZFieldValue(sField);
		}
        public int NZFieldValueForceInt(int iIndex)
        {
            return Convert.ToInt32(NZFieldValue(iIndex));
        }
        public int NZFieldValueForceInt(string sField)
        {
            return Convert.ToInt32(NZFieldValue(sField));
        }
		public int NZFieldValueID(int iIndex)
        {
			return (int)NZFieldValue(iIndex);
		}
		public int NZFieldValueID(string sField)
        {
			return (int)NZFieldValue(sField);
		}
		/// <summary>
		/// The default from NZ goes through ToString, so a null integer column gives "0" and a null
		/// date column gives DateTime.MinValue as text.
		/// </summary>
		public String NZFieldValueString(int iIndex)
        {
			return NZFieldValue(iIndex).ToString();
		}
		public virtual String NZFieldValueString(string sField)
        {
			return NZFieldValue(sField).ToString();
		}
        
        /// <summary>
        /// Checks for null first so a null field yields an empty string instead of failing on the
        /// byte-array cast.
        /// </summary>
        public string NZFieldValueBinaryToHexString(string sField)
        {
            if (FieldValueIsNull(sField))
                return "";
            else
            {
                byte[] b = (byte[])FieldValue(sField);
                return "0x" + BitConverter.ToString(b).Replace("-", "");
            }
        }
        public string NZFieldValueBinaryToHexString(int iField)
        {
            if (FieldValueIsNull(iField))
                return "";
            else
            {
                byte[] b = (byte[])FieldValue(iField);
                return "0x" + BitConverter.ToString(b).Replace("-","");
            }
        }
		public bool NZFieldValueBool(int iIndex)
        {
			return (bool)NZFieldValue(iIndex);
		}
		public bool NZFieldValueBool(string sField)
        {
			return (bool)NZFieldValue(sField);
		}
		public DateTime NZFieldValueDateTime(int iIndex)
        {
			return (DateTime)NZFieldValue(iIndex);
		}
		public DateTime NZFieldValueDateTime(string sField)
        {
			return (DateTime)NZFieldValue(sField);
		}

		public double NZFieldValueDouble(int iIndex)
        {
			return Convert.ToDouble(NZFieldValue(iIndex));
		}
		public double NZFieldValueDouble(string sField)
        {
			return Convert.ToDouble(NZFieldValue(sField));
		}
        public long NZFieldValueLong(string sField)
        {
            return Convert.ToInt64(NZFieldValue(sField));
        }

		public currency NZFieldValueCurrency(int iIndex)
        {
			return (currency)Convert.ToDouble(NZFieldValue(iIndex));
		}
		public currency NZFieldValueCurrency(string sField)
        {
			return (currency)Convert.ToDouble(NZFieldValue(sField));
		}
		public object NZFieldValue(int iIndex)
        {
			//Returns the passed record field's value or zero or empty string based on the field's datatype
            return NZ(_InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][iIndex], iIndex);
		}
		public object NZFieldValue(string sField)
        {
			//Returns the passed record field's value or zero or empty string based on the field's datatype
            return NZ(_InternalRs.Tables[_iCurrentTable].Rows[_iCurrentRow][sField], sField);
		}
        
		/// <summary>
		/// colIndex is either the int index or the column name; a name is resolved with
		/// Columns.IndexOf, and the column's declared DataType picks the default. Example: a null
		/// in a String column returns "", in a DateTime column DateTime.MinValue, in a Byte column
		/// 0, and any unlisted type falls to int 0.
		/// </summary>
		private object NZ(object o, object colIndex)
        {
			//'Based on input, returns either the input or a zero/empty string
            if (o != DBNull.Value)
                return o;

            int index;
            if (colIndex.GetType().FullName == "System.Int32")
                index = (int)colIndex;
            else
                index = _InternalRs.Tables[_iCurrentTable].Columns.IndexOf((string)colIndex);
			
			switch (_InternalRs.Tables[_iCurrentTable].Columns[index].DataType.FullName)
            {
				case "System.Int32":
				case "System.Int16":
				case "System.Byte":
					return 0;

				case "System.String":
					return "";

				case "System.DateTime":
					return DateTime.MinValue;

				// Returns a boxed double here, not a decimal; Convert-based readers such as
				// NZFieldValueDouble and NZFieldValueForceInt turn it into the requested type.
				case "System.Decimal":
				case "System.Double":
					return 0.0;

				case "System.Float":
					return 0.0F;

				case "System.Boolean":
					return false;

				default:
					return 0;


			} //end switch

		} //end NZ
    }
}
