using System;
using System.Globalization;

namespace DG.Common.Utils
{
    /// <summary>
    /// Display formats for numbers, currency, percentages, dates and database field values.
    /// </summary>
    public static class Format
    {
        /// <summary>
        /// Column display hints; the values are stored as numbers in list-dialog column strings.
        /// </summary>
        [Flags]
        public enum DataFormatHint
        {
            Default = 0,
            SIMPLE = 1,
            NoSecondaryDisplay = 2,
            NoSecondaryQuickSearch = 4
        }

        public enum enmNumberSymbolType
        {
            nstNone,
            Currency,
            nstPercent
        }

        public static string DecimalFormatString(int nDecimals)
        {
            return DecimalFormatString(nDecimals, enmNumberSymbolType.nstNone);
        }

        public static string DecimalFormatString(int nDecimals, enmNumberSymbolType type)
        {
            return DecimalFormatString(nDecimals, type, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A standard format string ("N", "C" or "P") with nDecimals places; a negative count takes
        /// the provider's default places for that kind of number.
        /// </summary>
        public static string DecimalFormatString(int nDecimals, enmNumberSymbolType type, IFormatProvider fmt)
        {
            if (nDecimals < 0)
                nDecimals = DefaultDecimals(type, fmt);
            switch (type)
            {
                case enmNumberSymbolType.Currency:
                    return "C" + nDecimals;
                case enmNumberSymbolType.nstPercent:
                    return "P" + nDecimals;
                default:
                    return "N" + nDecimals;
            }
        }

        public static string DecimalFormatStringDynamic(double value)
        {
            return DecimalFormatStringDynamic(value, enmNumberSymbolType.nstNone);
        }

        public static string DecimalFormatStringDynamic(double value, enmNumberSymbolType type)
        {
            return DecimalFormatStringDynamic(value, type, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Shows as many places as the value needs (up to 6, the precision currency keeps), but no
        /// fewer than the provider's default places.
        /// </summary>
        public static string DecimalFormatStringDynamic(double value, enmNumberSymbolType type, IFormatProvider fmt)
        {
            if (type == enmNumberSymbolType.nstPercent)
                value *= 100;
            string sDigits = Math.Round(value, 6).ToString("0.######", CultureInfo.InvariantCulture);
            int iPoint = sDigits.IndexOf('.');
            int nDecimals = iPoint < 0 ? 0 : sDigits.Length - iPoint - 1;
            return DecimalFormatString(Math.Max(nDecimals, DefaultDecimals(type, fmt)), type, fmt);
        }

        public static string DoubleToString(double value, int nDecimals)
        {
            return value.ToString(nDecimals > 0 ? DecimalFormatString(nDecimals) : DecimalFormatStringDynamic(value));
        }

        /// <summary>
        /// Null and DBNull give "". Dates without a time show the short date. Numbers are formatted
        /// with the dynamic number format unless the hint asks for SIMPLE text.
        /// </summary>
        public static string ObjectToString(object oValue, DataFormatHint hint)
        {
            if (oValue == null || oValue == DBNull.Value)
                return "";
            if (oValue is DateTime)
            {
                DateTime dt = (DateTime)oValue;
                return dt.TimeOfDay == TimeSpan.Zero ? dt.ToShortDateString() : dt.ToString();
            }
            if ((hint & DataFormatHint.SIMPLE) == 0 && (oValue is double || oValue is decimal || oValue is float))
                return DoubleToString(Convert.ToDouble(oValue), 0);
            return Convert.ToString(oValue);
        }

        /// <summary>
        /// ISO 8601 date and time text, which SQL Server reads the same in every language.
        /// </summary>
        public static string DateToStringRFC8601(DateTime dtValue)
        {
            return dtValue.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static int DefaultDecimals(enmNumberSymbolType type, IFormatProvider fmt)
        {
            NumberFormatInfo nfi = NumberFormatInfo.GetInstance(fmt);
            switch (type)
            {
                case enmNumberSymbolType.Currency:
                    return nfi.CurrencyDecimalDigits;
                case enmNumberSymbolType.nstPercent:
                    return nfi.PercentDecimalDigits;
                default:
                    return nfi.NumberDecimalDigits;
            }
        }
    }
}
