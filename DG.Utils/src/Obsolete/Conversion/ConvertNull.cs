/*
 * Static mappings between DBNull, null, the sentinel -1 and blank or whitespace strings; no method
 * keeps state.
 */
using System;
using System.Globalization;

namespace DG.Utils.Obsolete.Conversion
{
    public class ConvertNull
    {

        public static object Nz(object v)
        {
            if (Convert.IsDBNull(v))
            {
                return null;
            }
            else
            {
                return v;
            }
        }

        public static object Zn(object v)
        {
            // Nz(DBNull) is always null, so this returns DBNull only when v is null.
            if (ConvertNull.Nz(System.DBNull.Value) == v)
            {
                return System.DBNull.Value;
            }
            else
            {
                return v;
            }
        }

        public static string Nzs(String str)
        {
            // A null str throws here, and an empty one becomes a single space.
            if (str.Length == 0)
            {
                return " ";
            }
            else
            {
                return str;
            }
        }

        public static String Zns(String str)
        {
            // Null, empty and whitespace-only input all give an empty string.
            if (((String.IsNullOrEmpty(str)) || (str.Trim() == "")))
            {
                return "";
            }
            else
            {
                return str;
            }
        }

        public static double Nzn(string str)
        {
            Double d;

            // Parsing uses current-culture separators, so 1,5 reads as 1.5 only where the comma is
            // the decimal separator. Text that cannot be parsed gives 0.
            if (Double.TryParse(str, NumberStyles.Number,
                CultureInfo.CurrentCulture.NumberFormat, out d))
            {
                return d;
            }

            return 0;
        }

        public static Object NegOneToNull(double dValue)
        {
            // Only exactly -1 maps to null; any other value comes back boxed as a double.
            if (dValue == -1)
            {
                return null;
            }
            else
            {
                return dValue;
            }
        }

        public static Object NegOneToNullOrDouble_Variant(Object vValue)
        {
            if (vValue == null)
            {
                return null;
            }

            if (Convert.IsDBNull(vValue))
            {
                return null;
            }

            // Any numeric value is compared as a double; other values are returned as passed.
            if (Convert.ToDouble(vValue) == -1)
            {
                return null;
            }
            else
            {
                return vValue;
            }
        }

        public static Double NullToNegOne(Object vValue)
        {
            if (Convert.IsDBNull(vValue))
            {
                return -1;
            }
            else
            {
                return Convert.ToDouble(vValue);
            }
        }
    }
}
