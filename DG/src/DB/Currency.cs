using DG.Exceptions;
using System;
using System.Globalization;

/// <summary>
/// currency - The currency data type will be used throughout the application for dealing with data types that represent cents/dollars.
/// In order to avoid rounding and conversion problems, the type wraps an internal double representation and supports native arithmetic
/// operators.
/// </summary>

namespace DG.DB
{
    /// <summary>
    /// This struct type allows the application to use a native data type to represent
    /// dollar values
    /// </summary>
    [Serializable]
    public struct currency
    {
        /// <summary>
        /// Every path that builds a value rounds it to 6 decimals, so 0.1234567 is stored as
        /// 0.123457.
        /// </summary>
        private double _value;

        /// <summary>
        /// Converts from an integer to a currency data type
        /// </summary>
        /// <param name="source">The integer object to be converted</param>
        /// <returns>A currency object representing the source value</returns>
        public static currency ConvertTo(int source)
        {
            return (currency)Convert.ToDouble(source);
        }

        /// <summary>
        /// Converts from a double to a currency data type
        /// </summary>
        /// <param name="source">The double object to be converted</param>
        /// <returns>A currency object representing the source value</returns>
        public static currency ConvertTo(double source)
        {
            return (currency)source;
        }

        /// <summary>
        /// Converts from an object to a currency data type
        /// </summary>
        /// <param name="source">The source object to be converted</param>
        /// <returns>A currency object representing the source value</returns>
        public static currency ConvertTo(object source)
        {
            return (currency)Convert.ToDouble(source);
        }

        /// <summary>
        /// Description: Converts the passed in object to a decimal type.
        /// </summary>
        /// <param name="input">The input to convert.</param>
        /// <returns>A decimal representation of the currency object.</returns>
        [Obsolete("Avoid using due to concern about accuracy in the type conversion.", false)]
        public static decimal ToDecimal(currency input)
        {
            // The value goes through double first, so the decimal carries any binary rounding
            // error of the stored double.
            return (decimal)(double)input;
        }

        /// <summary>
        /// Description: Parses an object into the current type.
        /// </summary>
        /// <param name="sInput">The input string to parse.</param>
        /// <returns>A currency whose value is parsed from the parameter.</returns>
        public static currency Parse(string sInput)
        {
            try
            {
                // NumberStyles.Any accepts the current culture's currency symbol, grouping and
                // parentheses. The double result is then rounded through the implicit cast.
                return double.Parse(sInput, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            catch (FormatException ex)
            {
                // FormatException is rethrown with the input text prefixed to the message. Null
                // input throws ArgumentNullException, and overflow throws OverflowException;
                // neither is caught.
                throw DG.Exceptions.Utils.ReissuedException(ex, " (" + sInput + ") ");
            }
        }

        /// <summary>
        /// Description: Parses and attempts to parse the input into a currency object.
        /// </summary>
        /// <param name="sInput">The input string.</param>
        /// <param name="curOutput">The output currency culture nuetral.</param>
        /// <returns>Did the parsing succeed</returns>
        public static bool TryParse(string sInput, out currency curOutput)
        {
            double dValue = 0;
            if (double.TryParse(sInput, NumberStyles.Any, CultureInfo.CurrentCulture, out dValue))
            {
                curOutput = dValue;
                return true;
            }
            else
            {
                // On failure the output is 0 and false is returned. Null input fails here rather
                // than throwing.
                curOutput = 0;
                return false;
            }
        }

        //Overrides

        /// <summary>
        /// Negates the value.
        /// </summary>
        /// <param name="c">Negation of the param</param>
        /// <returns></returns>
        public static currency operator -(currency c)
        {
            return -c._value;
        }

        /// <summary>
        /// Boolean equality operator to 6th decimal place
        /// </summary>
        /// <param name="c1">left operand</param>
        /// <param name="c2">right operand</param>
        /// <returns></returns>
        public static bool operator ==(currency c1, currency c2)
        {
            // Subtraction already rounds to 6 places, so two values one millionth apart differ by
            // 0.000001, which is not below the tolerance, and they compare unequal. Equals and
            // GetHashCode are not overridden, so they ignore this tolerance.
            return Math.Abs(c1 - c2) < .000001;
        }

        /// <summary>
        /// Boolean inequality operator to 6th decimal place
        /// </summary>
        /// <param name="c1">left operand</param>
        /// <param name="c2">right operand</param>
        /// <returns></returns>
        public static bool operator !=(currency c1, currency c2)
        {
            // This must stay the exact complement of ==.
            return Math.Abs(c1 - c2) >= .000001;
        }

        /// <summary>
        /// Overloaded '-' operator for subtraction
        /// </summary>
        /// <param name="c1">left value in subtraction</param>
        /// <param name="c2">value subtracted from left</param>
        /// <returns>subtracted value</returns>
        public static currency operator -(currency c1, currency c2)
        {
            // Results are rounded again so that sums and differences keep the 6-decimal invariant.
            // For example, 0.1 + 0.2 gives 0.3 rather than 0.30000000000000004.
            return Math.Round(c1._value - c2._value, 6);
        }

        /// <summary>
        /// Overloaded '+' operator for addition
        /// </summary>
        /// <param name="c1">left value in addition</param>
        /// <param name="c2">value paired in addition</param>
        /// <returns>addition total</returns>
        public static currency operator +(currency c1, currency c2)
        {
            return Math.Round(c1._value + c2._value, 6);
        }

        /// <summary>
        /// Overloaded implicit cast from currency to double
        /// </summary>
        /// <param name="me">currency object cast to a double</param>
        /// <returns>double representation of currency</returns>
        public static implicit operator double(currency me)
        {
            return me._value;
        }

        /// <summary>
        /// Overloaded implicit cast from double to currency
        /// </summary>
        /// <param name="you">double object cast to a currency</param>
        /// <returns>currency representation of the double object</returns>
        public static implicit operator currency(double you)
        {
            currency me;
            // Math.Round uses banker's rounding to even at the midpoint by default, although
            // binary representation often decides the result first.
            me._value = Math.Round(you, 6);
            return me;
        }

        /// <summary>
        /// Overloaded implicit cast from decimal to currency
        /// </summary>
        /// <param name="you">decimal object cast to a currency</param>
        /// <returns>currency representation of the decimal object</returns>
        public static implicit operator currency(decimal you)
        {
            currency me;
            // A decimal with more than about 15 significant digits loses precision in the double
            // conversion.
            me._value = Math.Round((double)you, 6);
            return me;
        }

        /// <summary>
        /// Overloaded implicit cast from integer to currency
        /// </summary>
        /// <param name="you">int value to cast to currency</param>
        /// <returns>currency object representing the passed int</returns>
        public static implicit operator currency(int you)
        {
            currency me;
            me._value = Math.Round(Convert.ToDouble(you), 6);
            return me;
        }

        /// <summary>
        /// Overrides the default toString implementation with a System.Globalization.CultureInfo.CurrentCulture on currency overload.
        /// </summary>
        /// <returns>An string representation of the value.</returns>
        public override string ToString()
        {
            return Format(this, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default ToString use to implement cultural specific format standard.
        /// </summary>
        /// <param name="fmt">The format provider.</param>
        /// <returns>A string representation of the current object.</returns>
        public string ToString(IFormatProvider fmt)
        {
            // The provider must supply NumberFormatInfo, which is where the culture's currency
            // decimal digits come from.
            System.Globalization.NumberFormatInfo numberFormat = fmt.GetFormat(typeof(System.Globalization.NumberFormatInfo)) as System.Globalization.NumberFormatInfo;
            if (numberFormat == null)
            {
                throw new AssertionFailedException("Format provider was not able to provide a NumberFormatInfo implementation.");
            }

            // The number of decimals comes from the culture, for example 2 for en-US, rather than
            // from the value.
            return Format(this, numberFormat.CurrencyDecimalDigits, fmt);
        }

        /// <summary>
        /// Overloads the default ToString use to implement cultural specific format standard.
        /// </summary>
        /// <param name="sFormat">A String value representing a format conversion standard. (Example: N)</param>
        /// <returns>A string representation of the current object.</returns>
        public string ToString(string sFormat)
        {
            return Format(this, sFormat, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default ToString use to implement cultural specific format standard.
        /// </summary>
        /// <param name="sFormat">A String value representing a format conversion standard. (Example: N)</param>
        /// <param name="fmt">The Format Provider.</param>
        /// <returns>A string representation of the current object.</returns>
        public string ToString(string sFormat, IFormatProvider fmt)
        {
            return Format(this, sFormat, fmt);
        }

        /// <summary>
        /// Overrides the default toString implementation with a System.Globalization.CultureInfo.CurrentCulture on currency overload.
        /// </summary>
        /// <returns>An string representation of the value.</returns>
        public string ToStringDynamic()
        {
            return ToStringDynamic(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default ToString use to implement cultural specific format standard.
        /// </summary>
        /// <param name="fmt">The format provider.</param>
        /// <returns>A string representation of the current object.</returns>
        public string ToStringDynamic(IFormatProvider fmt)
        {
            return Format(this, fmt);
        }

        /// <summary>
        /// Overloads the default ToString use to implement cultural specific format standard.
        /// </summary>
        /// <param name="nDecimals">Number of Decimal places to display.</param>
        /// <returns>A string representation of the current object.</returns>
        public string ToString(int nDecimals)
        {
            return Format(this, nDecimals, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default ToString use to implement cultural specific format standard.
        /// </summary>
        /// <param name="nDecimals">Number of Decimal places to display.</param>
        /// <param name="fmt">The cultural specific format standard.</param>
        /// <returns>A string representation of the current object.</returns>
        public string ToString(int nDecimals, IFormatProvider fmt)
        {
            return Format(this, nDecimals, fmt);
        }

        /// <summary>
        /// Overloads the default format method to accept a currency value
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <param name="nDecimals">The number of places to format to</param>
        /// <returns>A string containing the formatted value.</returns>
        public static string Format(currency value, int nDecimals)
        {
            return Format(value, nDecimals, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default format method to accept a currency value
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <returns>A string containing the formatted value.</returns>
        public static string Format(currency value)
        {
            return Format(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default format method to accept a currency value
        /// to be formatted using culture aware settings.
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <param name="nDecimals">The number of places to format to</param>
        /// <param name="fmt">A format provider containing the more
        /// specific formatting (cultural) options.</param>
        /// <returns>A string containing the formatted value.</returns>
        public static string Format(currency value, int nDecimals, IFormatProvider fmt)
        {
            return Format(value, CurrencyFormatString(nDecimals, fmt), fmt);
        }

        /// <summary>
        /// Overloads the default format method to accept a currency value
        /// to be formatted using culture aware settings.
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <param name="fmt">A format provider containing the more
        /// specific formatting (cultural) options.</param>
        /// <returns>A string containing the formatted value.</returns>
        public static string Format(currency value, IFormatProvider fmt)
        {
            // The parameterless ToString and Format use the dynamic format string, which is
            // derived from the value itself.
            return Format(value, CurrencyFormatStringDynamic(value, fmt), fmt);
        }

        /// <summary>
        /// Overloads the default format method to accept a currency value
        /// to be formatted using culture aware settings using a user passed formatString.
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <param name="sFormat">The string specifying the format.</param>
        /// <returns>A string containing the formatted value.</returns>
        public static string Format(currency value, string sFormat)
        {
            return Format(value, sFormat, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overloads the default format method to accept a currency value
        /// to be formatted using culture aware settings using a user passed formatString.
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <param name="sFormat">The string specifying the format.</param>
        /// <param name="fmt">A format provider containing the more
        /// specific formatting (cultural) options.</param>
        /// <returns>A string containing the formatted value.</returns>
        public static string Format(currency value, string sFormat, IFormatProvider fmt)
        {
            // Formatting works on the rounded double, so a format with more than 6 decimals shows
            // zeros beyond the sixth place.
            return ((double)value).ToString(sFormat, fmt);
        }

        /// <summary>
        /// Generates a format string using the user specified
        /// decimal parameter
        /// </summary>
        /// <param name="nDecimals">The number of decimal places</param>
        /// <returns>A string specifying the format.</returns>
        public static string CurrencyFormatString(int nDecimals)
        {
            return CurrencyFormatString(nDecimals, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generates a format string using the user specified
        /// decimal parameter
        /// </summary>
        /// <param name="nDecimals">The number of decimal places</param>
        /// <param name="fmt">A format provider the format string has to conform to.</param>
        /// <returns>A string specifying the format.</returns>
        public static string CurrencyFormatString(int nDecimals, IFormatProvider fmt)
        {
            return DG.Common.Utils.Format.DecimalFormatString(nDecimals, DG.Common.Utils.Format.enmNumberSymbolType.Currency, fmt);
        }

        /// <summary>
        /// Generates a dynamic format string using the user specified
        /// decimal parameter
        /// </summary>
        /// <param name="value">The value to use in determining the format string.</param>
        /// <returns>A string specifying the dynamic format.</returns>
        public static string CurrencyFormatStringDynamic(currency value)
        {
            return CurrencyFormatStringDynamic(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Generates a dynamic format string using the user specified
        /// decimal parameter
        /// </summary>
        /// <param name="value">The value to use in determining the format string.</param>
        /// <param name="fmt">A format provider the format string has to conform to.</param>
        /// <returns>A string specifying the dynamic format.</returns>
        public static string CurrencyFormatStringDynamic(currency value, IFormatProvider fmt)
        {
            return DG.Common.Utils.Format.DecimalFormatStringDynamic((double)value, DG.Common.Utils.Format.enmNumberSymbolType.Currency, fmt);
        }
    }
}
