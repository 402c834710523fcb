using System;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DG.Utils.Conversion;

namespace DG.DB.Utils
{
    public static class Basic
    {
        /// <summary>
        /// MinValue stands for a null date. IsDateNull also treats any date at or before SQL
        /// Server's minimum (1753-01-01) as null.
        /// </summary>
        public static readonly DateTime DateNull = DateTime.MinValue;
        /// <summary>
        /// An ID of 0 stands for null, and IDToString writes it as the SQL keyword Null.
        /// </summary>
        public static readonly int IDNull = 0;

        public const int DEFAULT_CONNECTION_TIMEOUT = 120;
        public const int DEFAULT_COMMAND_TIMEOUT = 240;

        public const string USE_WA = "UseWA";

        public static bool IsDateNull(DateTime dtValue)
        {
            // Dates before 1753 cannot be stored in SQL datetime, so they are treated as null.
            if (dtValue <= SqlDateTime.MinValue.Value)
            {
                return true;
            }

            return false;
        }

        public static DateTime DateCoalesce(params DateTime[] arDates)
        {
            // Returns the first date that is not null, or DateNull when all are null or none are
            // given.
            foreach(DateTime dtDate in arDates)
            {
                if(!IsDateNull(dtDate))
                {
                    return dtDate;
                }
            }
            return DateNull;
        }

        public static DateTime DateAddDays(DateTime dDate, int iDays)
        {
            // This checks only for MinValue exactly. Other pre-1753 dates are still shifted, and
            // AddDays throws if the result goes out of range.
            if (dDate != DateNull)
            {
                return dDate.AddDays(iDays);
            }
            else
            {
                return DateNull;
            }
        }

        public static string IDToString(int id)
        {
            if (id == IDNull)
            {
                return "Null";
            }
            else
            {
                return id.ToString();
            }
        }

        /// <summary>
        /// Returns the input string surrounded by Quotes in a format suitable for passing to the SQL server.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string SQLQuotedString(string sInput, int iLength)
        {
            if (iLength > 0)
            {
                return "'" + PrepareStringSQL(sInput, iLength) + "'";
            }
            else
            {
                return "'" + PrepareStringSQL(sInput) + "'";
            }
        }

        /// <summary>
        /// Returns the input string surrounded by Quotes in a format suitable for passing to the SQL server.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string SQLQuotedString(string sInput)
        {
            return SQLQuotedString(sInput, 0);
        }

        /// <summary>
        /// Returns the input DateTime value surrounded by Quotes in a format suitable for passing to the SQL server.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string SQLQuotedDateString(DateTime dtValue)
        {
            return "'" + GetSQLDateString(dtValue) + "'";
        }

        /// <summary>
        /// Returns the input DateTime value surrounded by Quotes in a format suitable for passing to the SQL server.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string SQLQuotedDateOnlyString(DateTime dtValue)
        {
            return "'" + GetSQLDateOnlyString(dtValue) + "'";
        }

        /// <summary>
        /// Returns the passed-in date as a zero-null SQL date.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string ZNSQLQuotedDateString(DateTime dtValue)
        {
            if (IsDateNull(dtValue))
            {
                return "NULL";
            }
            else
            {
                return SQLQuotedDateString(dtValue);
            }
        }

        /// <summary>
        /// Returns the passed-in date as a zero-null SQL date.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string ZNSQLQuotedDateOnlyString(DateTime dtValue)
        {
            if (IsDateNull(dtValue))
            {
                return "NULL";
            }
            else
            {
                return SQLQuotedDateOnlyString(dtValue);
            }
        }

        private static string PrepareStringSQL(string sInput, int iLength)
        {
            if (iLength > 0)
            {
                if (sInput != null)
                {
                    // Quotes are doubled before the length is cut. A cut that splits a doubled
                    // quote leaves an odd run of quotes at the end, and its unpaired quote is
                    // dropped, for example "ab'" with length 3 gives "ab".
                    string sQuoted = EnsureLength(sInput.Replace("'", "''"), iLength);
                    if ((sQuoted.Length - sQuoted.TrimEnd('\'').Length) % 2 == 1)
                    {
                        sQuoted = sQuoted.Substring(0, sQuoted.Length - 1);
                    }
                    return sQuoted;
                }
                else
                {
                    // Null becomes an empty string, so SQLQuotedString(null) returns '' rather
                    // than NULL.
                    return "";
                }
            }
            else
            {
                if (sInput != null)
                {
                    return sInput.Replace("'", "''");
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the input string surrounded by Quotes in a format suitable for passing to the SQL server. Non-string, non-date passed values are made into
        /// string representations.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string ObjectToSafeSQLString(Object oValue)
        {
            return ObjectToSafeSQLString(oValue, false);
        }

        /// <summary>
        /// Returns the input string surrounded by Quotes in a format suitable for passing to the SQL server. Non-string, non-date passed values are made into
        /// string representations.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        public static string ObjectToSafeSQLString(Object oValue, bool bZN)
        {
            if (oValue == null)
            {
                return "NULL";
            }
            // DBNull has a single instance, so comparing references is enough.
            if (oValue == DBNull.Value)
            {
                return "NULL";
            }

            // The match is on the exact runtime type name, so subclasses, nullable wrappers and
            // other numeric types such as long fall through to the default branch.
            switch (oValue.GetType().FullName)
            {
                case "System.String":
                    if (bZN == true && oValue.ToString() == "")
                    {
                        return "NULL";
                    }
                    else
                    {
                        return SQLQuotedString(oValue.ToString());
                    }
                case "System.DateTime":
                    if (bZN == true && IsDateNull((DateTime)oValue) == true)
                    {
                        return "NULL";
                    }
                    else
                    {
                        return SQLQuotedDateString((DateTime)oValue);
                    }
                case "System.Boolean":
                    if ((bool)oValue == false)
                    {
                        return "0";
                    }
                    else
                    {
                        return "1";
                    }
                case "System.Int32":
                    if (bZN == true && (int)oValue == 0)
                    {
                        return "NULL";
                    }
                    else
                    {
                        return ((int)oValue).ToString();
                    }
                case "System.Decimal":
                    if (bZN == true && (decimal)oValue == decimal.Zero)
                    {
                        return "NULL";
                    }
                    else
                    {
                        // These format with en-US, so the decimal separator is always a point,
                        // whatever the current culture.
                        return ((decimal)oValue).ToString(General.enUSCulture);
                    }
                case "System.Double":
                    if (bZN == true && (double)oValue == 0)
                    {
                        return "NULL";
                    }
                    else
                    {
                        return ((double)oValue).ToString(General.enUSCulture);
                    }
                case "System.Single":
                    if (bZN == true && (float)oValue == 0)
                    {
                        return "NULL";
                    }
                    else
                    {
                        return ((float)oValue).ToString(General.enUSCulture);
                    }
                default:
                    {
                        throw new ApplicationException("Unsupported type can't be converted to safe sql string.");
                    }
            }
        }

        /// <summary>
        /// Returns a string in the SQL recommended format.
        /// </summary>
        public static string PrepareStringSQL(string sInput)
        {
            return PrepareStringSQL(sInput, 0);
        }

        /// <summary>
        /// Returns a string for a LIKE clause that escapes the [%_ reserved characters and uses [] instead.
        /// </summary>
        public static string GetSQLLikeString(string sLikeCriteria)
        {
            // "[" must be escaped first; otherwise the brackets added for % and _ would be escaped
            // again.
            return sLikeCriteria.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// Returns a string in the SQL recommended format for decimals.
        /// </summary>
        public static string GetSQLDecimalString(decimal dcValue)
        {
            return dcValue.ToString(General.enUSCulture);
        }

        /// <summary>
        /// Returns a string in the SQL recommended format for decimals.
        /// </summary>
        public static string GetSQLDecimalString(double dblValue)
        {
            // "r" gives round-trip precision, so parsing the text back yields the same double.
            return dblValue.ToString("r", General.enUSCulture);
        }

        /// <summary>
        /// Returns a string in the SQL recommended format for dates.
        /// </summary>
        public static string GetSQLDateString(DateTime dtValue)
        {
            // The invariant culture gives English month names. "hh" is a 12-hour clock paired with
            // AM/PM, and milliseconds are dropped.
            return dtValue.ToString("dd MMM yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
        }

        public static string GetSQLDateOnlyString(DateTime dtValue)
        {
            return dtValue.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
        }

        public static string EnsureLength(string sInput, int iLength)
        {
            // Throws on null. A negative length also throws, because Substring rejects a negative
            // count.
            return sInput.Substring(0, Math.Min(sInput.Length, iLength));
        }

        public static string GetUSDate(string genericDate)
        {
            CultureInfo Current = CultureInfo.CurrentCulture;
            if (Current.Name == "en-US")
            {
                return genericDate;
            }
            // This takes the current culture's format even though the name says en-US, so
            // genericDate is parsed in the current culture's format.
            DateTimeFormatInfo enUSformat = Current.DateTimeFormat;
            Convert.ToDateTime(genericDate, enUSformat).ToShortDateString();
            int iYear = Convert.ToDateTime(genericDate, enUSformat).Year;
            int iMonth = Convert.ToDateTime(genericDate, enUSformat).Month;
            int iDay = Convert.ToDateTime(genericDate, enUSformat).Day;
            enUSformat = General.enUSCulture.DateTimeFormat;
            enUSformat.LongDatePattern = "MM/DD/YYYY";
            DateTime convertedDate = DateTime.Parse(iMonth + "/" + iDay + "/" + iYear, enUSformat);
            // The short date format gives only the date, without a time part. It does not use the
            // LongDatePattern set above.
            return convertedDate.ToString("d", enUSformat);
        }
    }
}
