/*
 * Formats loosely typed values as display strings in the current culture: dates, month-year,
 * times, doubles, percentages and currency amounts. Each method that takes an Object first turns
 * the value into trimmed text and returns an empty string when that text is blank, which covers
 * null and DBNull. Otherwise it parses the text with the current culture and throws
 * ApplicationException with a user-facing message if parsing fails. Number layout is delegated to
 * DG.Common.Utils.Format, and currency layout to the currency type.
 */
using System;
using System.Globalization;
using DG.Utils.Obsolete.Conversion;
using DG.Common.Utils;
using DG.DB;
using DG.Resources;

namespace DG.Utils.Obsolete
{
    [Obsolete("Please use DG.Common.Utils.Format instead")]
    public class Format
    {
        public static string Co_FormatDate(Object v)
        {
            // Nz never sees DBNull here, because Convert.ToString has already produced a string.
            // The test is therefore only whether the trimmed text is non-empty.
            if (ConvertNull.Nz(Convert.ToString(v).Trim())
              .ToString().Length > 0)
            {
                DateTime d;

                if (DateTime.TryParse(v.ToString(), out d) == false)
                    throw new ApplicationException("You must enter a valid date value.");

                // Converts v again instead of reusing the parsed d.
                return Convert.ToDateTime(v).ToShortDateString();
            }

            return "";
        }

        /// <summary>
        /// Builds an input mask from the UI culture: a year-first pattern with separator / gives
        /// ####/##, and any other pattern gives ##/####.
        /// </summary>
        public static string Co_GetMonthYearMask()
        {
            String sSep, str;
            sSep = CultureInfo.CurrentUICulture.DateTimeFormat.DateSeparator;
            str = CultureInfo.CurrentUICulture.DateTimeFormat.YearMonthPattern;
            if (str.StartsWith("y"))
            {
                return "####" + sSep + "##";
            }
            return "##" + sSep + "####";
        }

        public static string Co_FormatMonthYear(Object v)
        {
            DateTime d;

            if ((ConvertNull.Nz(Convert.ToString(v).Trim()))
              .ToString().Length > 0)
            {
                if (DateTime.TryParse(v.ToString(), out d) == false)
                    throw new ApplicationException("You must enter a valid date value.");

                // The month-year format string comes from a resource lookup rather than from the
                // culture.
                return d.ToString(Strings.StringGet("", "DateTimeFormatMonthAndYear"));
            }
            else
            {
                return string.Empty;
            }
        }

        public static string Co_FormatTime(Object v)
        {
            if (ConvertNull.Nz(Convert.ToString(v).Trim())
              .ToString().Length > 0)
            {
                DateTime d;

                if (DateTime.TryParse(v.ToString(), out d) == false)
                    throw new ApplicationException("You must enter a valid time value.");

                return d.ToShortTimeString();
            }
            return "";
        }


        [Obsolete("This method is obsoleted by DG.Common.Utils.Format.DoubleToString()")]
        public static string Co_FormatDouble(Object v, int nDecimals)
        {
            // A boxed Double skips the text round trip and goes straight to DoubleToString with
            // nDecimals.
            if (v is Double)
            {
                return DG.Common.Utils.Format.DoubleToString((double)v, nDecimals);
            }

            if (ConvertNull.Nz(Convert.ToString(v).Trim())
              .ToString().Length > 0)
            {
                Double d = 0;

                if (Double.TryParse(Convert.ToString(v), NumberStyles.Number,
                  CultureInfo.CurrentCulture.NumberFormat, out d) == false)
                {
                    throw new ApplicationException("You must enter a valid double value.");
                }

                // A positive nDecimals fixes the number of decimals; 0 or less picks a format
                // based on the value itself.
                if (nDecimals > 0)
                {
                    return d.ToString(DG.Common.Utils.Format.DecimalFormatString(nDecimals));
                }

                return d.ToString(DG.Common.Utils.Format.DecimalFormatStringDynamic(d));
            }

            return "";
        }

        [Obsolete("This method is obsoleted by DG.Common.Utils.Format.DoubleToString()")]
        public static string Co_FormatDoubleDynamic(double value)
        {
            return value.ToString(DG.Common.Utils.Format.DecimalFormatStringDynamic(value));
        }

        public static string Co_FormatPercent(Object v, int nDecimals)
        {
            if (ConvertNull.Nz(Convert.ToString(v).Trim())
              .ToString().Length > 0)
            {
                Double d = 0;

                // Unlike in Co_FormatDouble, the Double check comes after the blank test, and both
                // paths then share the percent format selection below.
                if (v is Double)
                {
                    d = (double)v;
                }
                else if (Double.TryParse(v.ToString(), NumberStyles.Number,
            CultureInfo.CurrentCulture.NumberFormat, out d) == false)
                {
                    throw new ApplicationException("You must enter a valid percentage value.");
                }

                if (nDecimals > 0)
                {
                    return d.ToString(DG.Common.Utils.Format.DecimalFormatString(nDecimals,
                        DG.Common.Utils.Format.enmNumberSymbolType.nstPercent));
                }

                return d.ToString(DG.Common.Utils.Format.DecimalFormatStringDynamic(d,
                    DG.Common.Utils.Format.enmNumberSymbolType.nstPercent));
            }

            return "";
        }

        [Obsolete("This method is obsoleted by currency.ToString() and DG.DB.currency.Format()")]
        public static string Co_FormatCurrency(currency v)
        {
            return Co_FormatCurrency(v, -1);
        }

        [Obsolete("This method is obsoleted by currency.ToString() and DG.DB.currency.Format()")]
        public static string Co_FormatCurrency(currency v, int nDecimals)
        {
            // -1 is the value the one-argument overload passes to request the dynamic format.
            if (nDecimals == -1)
            {
                return v.ToStringDynamic();
            }
            else
            {
                return v.ToString(nDecimals);
            }

        }

        public static string Co_FormatDateTime(Object v)
        {
            // Parses v twice, once for each part. Blank input yields a single space, and invalid
            // input throws from the date part first.
            return Format.Co_FormatDate(v) + " "
              + Format.Co_FormatTime(v);
        }

    }
}
