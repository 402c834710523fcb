/*
 * Holds a SQL template plus a table of named values and merges them on demand. Append adds text to
 * the template, and the add methods format each value as a SQL literal through the Basic helpers
 * and store it under a name. getSQLString then replaces every "[name]" in the template with its
 * stored literal. Adding a name that already exists replaces its value in place, and the ZN
 * variants store NULL for zero, empty or minimum-date input. Values can be reset separately from
 * the template, so one template can be filled again with new values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.DB.Utils;

namespace DG.DB
{
	public class SQLString
	{
		/// <summary>
		/// Template text; every Append wraps its argument in single spaces, and because the
		/// argument is a format argument rather than the format itself, braces in it are copied
		/// literally.
		/// </summary>
		private StringBuilder _sbSelect = new StringBuilder(255);
		/// <summary>
		/// Parallel lists kept at equal length by addNameValue; a value sits at the same index as
		/// its name.
		/// </summary>
		private List<string> _arNames = new List<string>();
		private List<string> _arValues = new List<string>();

		#region constructors
		/// <summary>
		/// Empty constructor
		/// </summary>
		public SQLString()
		{ 
		
		}
		/// <summary>
		/// Optional constructor. Sets a basic sql string without named parameters
		/// </summary>
		/// <param name="sSelectPart"></param>
		public SQLString(string sSelectPart)
		{
			Append(sSelectPart);
		}
		/// <summary>
		/// Optional constructor. Sets a basic sql string and sets in order of occurance scalar-parameters
		/// Example: SQLString sql = new SQLString('Select col1,col2 from row where id=[@ID]',20);
		/// </summary>
		/// <param name="sSelectPart"></param>
		/// <param name="args"></param>
		public SQLString(string sSelectPart, params object[] args)
		{
			Append(sSelectPart);
			if (args != null)
			{
				// Splitting on "[@" leaves the text before the first placeholder in slot 0 and
				// each "name]..." tail after it, and the loop below moves "@name" one slot down.
				// Example: "select a from t where id=[@ID] and k=[@K]" with args 20 and "x" splits
				// into three pieces that become "@ID" and "@K", so 20 is stored under @ID and "x"
				// goes through addZNString under @K.
				string[] argsparams = sSelectPart.Split(new string[] {"[@"}, StringSplitOptions.RemoveEmptyEntries);
				
				// More arguments than placeholders throws; fewer is accepted, and later
				// placeholders then stay in the text unfilled.
				if (argsparams.Length - 1 < args.Length)
					throw new ApplicationException("SQL param list is smaller than provided argument list");
				
				for (int i = 1; i < argsparams.Length; i++)
				{
					argsparams[i - 1] = "@" + argsparams[i].Substring(0, argsparams[i].IndexOf(']'));
				}

				for (int i = 0; i < args.Length; i++)
				{
					object o = args[i];

					// Strings, dates, doubles, decimals and Int32/Int16 values go through the ZN
					// adders, so "", 0 and minimum dates become NULL; booleans become 1 or 0, and
					// any other type throws.
					switch (o.GetType().FullName)
					{
						//Match zero or null values in any strings
						case "System.String":
							addZNString(argsparams[i], (string)o);
							break;

						case "System.DateTime":
							addZNDateTime(argsparams[i], (System.DateTime)o);							
							break;

						case "System.Double":
						case "System.Decimal":
							addZNDouble(argsparams[i], Convert.ToDouble(o));							
							break;

						case "System.Boolean":
							addBool(argsparams[i], (bool)o);
							break;

						case "System.Int32":
						case "System.Int16":
							addZNInt(argsparams[i], Convert.ToInt32(o));
							break;

						default:
							throw new ApplicationException("Unexpected type provided for sql parameter.");
					}
				}
			}
		}
		#endregion

		private void addNameValue(string sName, string sValue)
		{
			if (_arNames.Contains(sName))
			{
				int idxOfName = _arNames.IndexOf(sName);
				_arValues.RemoveAt(idxOfName);
				_arValues.Insert(idxOfName, sValue);
			}
			else
			{
				_arNames.Add(sName);
				_arValues.Add(sValue);
			}
		}

		#region Add in String
		public void addString(string sName, string sValue)
		{
			if (sValue != null)
			{
				addNameValue(sName, Basic.SQLQuotedString(sValue));
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void Append(StringBuilder sbSelectPart)
		{
			_sbSelect.AppendFormat(" {0} ", sbSelectPart);
		}

		public void Append(string sSelectPart)
		{
			_sbSelect.AppendFormat(" {0} ", sSelectPart);
		}

		public void addString(string sName, string sValue, int iLength)
		{
			if (sValue != null)
			{
				addNameValue(sName, Basic.SQLQuotedString(sValue, iLength));
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}
		#endregion

		#region Add numeric
		/// <summary>
		/// Treats 0 as no id and stores NULL.
		/// </summary>
		public void addID(string sName, int iValue)
		{
			addZNInt(sName, iValue);
		}

		public void addInt(string sName, int iValue)
		{
			addNameValue(sName, iValue.ToString());
		}

		public void addBool(string sName, bool bValue)
		{
			addNameValue(sName, (bValue ? "1" : "0"));
		}

		public void addCurrency(string sName, currency curValue)
		{
			addNameValue(sName, (Basic.GetSQLDecimalString((double)curValue)));
		}

		public void addDouble(string sName, double dValue)
		{
			addNameValue(sName, (Basic.GetSQLDecimalString(dValue)));
		}

		public void addDecimal(string sName, decimal dValue)
		{
			addNameValue(sName, (Basic.GetSQLDecimalString(dValue)));
		}
		#endregion

		#region Add dates
		public void addDateTime(string sName, System.DateTime dValue)
		{
			addNameValue(sName, "'" + Basic.GetSQLDateString(dValue) + "'");
		}

		public void addDate(string sName, System.DateTime dValue)
		{
			addNameValue(sName, "'" + Basic.GetSQLDateString(dValue.Date) + "'");
		}
		#endregion

		public void addFloat(string sName, float fValue)
		{
			addNameValue(sName, (Basic.GetSQLDecimalString(fValue)));
		}

		public void addBinary(string sName, byte[] bValue)
		{
			addNameValue(sName , "0x" + System.BitConverter.ToString(bValue).Replace("-", String.Empty));
		}

		#region Zero -- Empty or Null Add
		/// <summary>
		/// A null value is stored as NULL here and again by addString below, leaving one NULL
		/// entry, so null and "" give the same result.
		/// </summary>
		public void addZNString(string sName, string sValue)
		{
			if (sValue == null)
			{
				addNameValue(sName, "NULL");				
			}

			if (sValue == "")
			{
				addNameValue(sName, "NULL");
			}
			else
			{
				addString(sName, sValue);
			}
		}

		public void addZNString(string sName, string sValue, int iLength)
		{
			if (sValue == null)
			{
				addNameValue(sName, "NULL");
			}

			if (sValue == "")
			{
				addNameValue(sName, "NULL");
			}
			else
			{
				addString(sName, sValue, iLength);
			}
		}


		public void addZNInt(string sName, int iValue)
		{
			if (iValue != 0)
			{
				addInt(sName, iValue);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void addZNCurrency(string sName, currency curValue)
		{
			if ((double)curValue != 0)
			{
				addCurrency(sName, curValue);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void addZNDouble(string sName, double dValue)
		{
			if (dValue != 0)
			{
				addDouble(sName, dValue);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void addZNDecimal(string sName, decimal dValue)
		{
			if (dValue != 0)
			{
				addDecimal(sName, dValue);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void addZNDateTime(string sName, System.DateTime dValue)
		{
			if (dValue > System.Data.SqlTypes.SqlDateTime.MinValue.Value)
			{
				addDateTime(sName, dValue);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		/// <summary>
		/// Keeps only the date part and stores it through addDateTime, the same way addDate does.
		/// </summary>
		public void addZNDate(string sName, System.DateTime dValue)
		{
			if (dValue > System.Data.SqlTypes.SqlDateTime.MinValue.Value)
			{
				addDateTime(sName, dValue.Date);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void addZNFloat(string sName, float fValue)
		{
			if (fValue != 0)
			{
				addFloat(sName, fValue);
			}
			else
			{
				addNameValue(sName, "NULL");
			}
		}

		public void addPreparedString(string sName, string sPreparedValue)
		{
			addNameValue(sName, sPreparedValue);
		}
		#endregion

		#region Debug Methods

		public void debugPrint()
		{
			string sSQL = getSQLString().Replace("\t", "     ").Replace("\r", "");

			DG.Common.Diagnostics.WriteDebugLines(sSQL.Split('\n'));
		}

		public override string ToString()
		{
			return getSQLString();
		}

		#endregion

		#region public methods

		public string getSQLString()
		{
			//sb - SQLStringBuilder
			StringBuilder sbRetVal = new StringBuilder();

			string sTemplate = _sbSelect.ToString();
			int iPos = 0;

			while (iPos < sTemplate.Length)
			{
				// The SQL text is scanned once; where several names match, the one added first
				// wins. Inserted values are not scanned again for placeholders.
				int iMatch = -1;
				string sName = null;
				for (int idx = 0; idx < _arNames.Count; idx++)
				{
					sName = "[" + (string)_arNames[idx] + "]";
					if (string.CompareOrdinal(sTemplate, iPos, sName, 0, sName.Length) == 0)
					{
						iMatch = idx;
						break;
					}
				}

				if (iMatch >= 0)
				{
					sbRetVal.Append((string)_arValues[iMatch]);
					iPos += sName.Length;
				}
				else
				{
					sbRetVal.Append(sTemplate[iPos]);
					iPos++;
				}
			}

			return sbRetVal.ToString();
		}

		/// <summary>
		/// Looks only at the template text; stored values do not count.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return (_sbSelect.ToString().Trim().Length == 0);
			}
		}

		public bool ContainsParam(string sParamName)
		{
			return _sbSelect.ToString().Contains(sParamName);
		}

		/// <summary>
		/// Keeps the template so it can be filled again with new values.
		/// </summary>
		public void ResetParams()
		{
			_arNames.Clear();
			_arValues.Clear();
		}

		/// <summary>
		/// Replaces the template builder with a new one rather than clearing it.
		/// </summary>
		public void Reset()
		{
			ResetParams();
			_sbSelect = new StringBuilder(255);
		}

		#endregion
	}


}
