/*
 * Static helpers that build SQL text. The Au_Exp methods turn a value into a literal and write
 * Null for null or DBNull. The Au_MakeWhere overloads append one condition to an existing WHERE
 * fragment, adding AND only when text is already there. They leave the fragment unchanged when the
 * filter value is empty, not positive or a null date. Callers chain them by feeding each result
 * into the next call.
 */
using System;
using DG.DB.Utils;

namespace DG.Utils.Obsolete
{
    public class AuSQL
    {

        [Obsolete("Don't use this in new code.")]
        public static string Au_ExpString(object v)
        {
            if (v == null || Convert.IsDBNull(v))
                return "Null";

            // Doubling each single quote keeps the value inside one literal, so it's becomes
            // 'it''s'.
            return "'" + v.ToString().Replace("'", "''") + "'";
        }

        [Obsolete("Don't use this in new code.")]
        public static string Au_ExpNumber(object v)
        {
            if (v == null || Convert.IsDBNull(v))
                return "Null";

            // Passed through as its ToString text, so the number is written in the invariant
            // culture's format.
            return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Obsolete("Don't use this in new code.")]
        public static string Au_ExpDate(object v)
        {
            if (v == null || Convert.IsDBNull(v))
                return "Null";

            return Basic.SQLQuotedDateString(Convert.ToDateTime(v));
        }

        [Obsolete("Don't use this in new code.")]
        public static string Au_MakeWhere(string strWhere, string strField, string s)
        {
            // A null s also passes this test, and the concatenation below then yields the pattern
            // '%%'.
            if (s != "")
            {
                if (strWhere.Trim().Length > 0)
                {
                    strWhere = strWhere + " AND ";
                }
                // Wrapping s in % wildcards lets LIKE match it anywhere in the field, so abc gives
                // (Field Like '%abc%').
                strWhere = strWhere + "(" + strField + " Like " + Au_ExpString("%" + s + "%") + ")";
            }
            return strWhere;
        }

        [Obsolete("Don't use this in new code.")]
        public static string Au_MakeWhere(string strWhere, string strField, DateTime dt, Boolean fDateProcessed)
        {
            if (!Basic.IsDateNull(dt))
            {
                if (strWhere.Trim().Length > 0)
                {
                    strWhere = strWhere + " AND ";
                }
                // True gives an upper bound (<=) on the field and false a lower bound (>=).
                if (fDateProcessed)
                {
                    strWhere = strWhere + "(" + strField + " <= " + Basic.SQLQuotedDateString(dt) + ")";
                }
                else
                {
                    strWhere = strWhere + "(" + strField + " >= " + Basic.SQLQuotedDateString(dt) + ")";
                }
            }
            return strWhere;
        }

        [Obsolete("Don't use this in new code.")]
        public static string Au_MakeWhere(string strWhere, string strField, int i)
        {

            if (i > 0)
            {
                // Unlike the other overloads, this one tests Length without Trim, so whitespace
                // counts as existing text, and it adds no parentheses.
                if (strWhere.Length > 0)
                {
                    return strWhere + " AND " + strField + " = " + i;
                }
                else
                {
                    return strField + " = " + i;
                }
            }
            else
            {
                return strWhere;
            }
        }

        [Obsolete("Don't use this in new code.")]
        public static string Au_MakeBooleanWhere(string strWhere, string strField, int i)
        {
            // Values above 1 add no condition. For the rest, Abs maps -1 and 1 to 1 and 0 to 0, so
            // -1 gives Field = 1.
            if (i > 1)
            {
                return strWhere;
            }
            else
            {
                if (strWhere.Length > 0)
                {
                    return strWhere + " And " + strField + " = " + System.Math.Abs(i).ToString();
                }
                {
                    return strField + " = " + System.Math.Abs(i).ToString();
                }
            }
        }
    }
}
