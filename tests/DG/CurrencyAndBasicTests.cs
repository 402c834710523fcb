/*
 * Tests the currency type and the Basic SQL helpers. Currency keeps six decimals and formats by
 * culture. SQL literals double their quotes, are cut to length and write NULL. Decimal and date
 * output stays in US form whatever the thread culture.
 */
using System;
using System.Globalization;
using System.Threading;
using DG.DB;
using DG.DB.Utils;
using Xunit;

namespace Backend.Tests.DG
{
    public class CurrencyTests
    {
        private static readonly CultureInfo enUS = CultureInfo.GetCultureInfo("en-US");

        [Fact]
        public void ArithmeticKeepsSixDecimalsAndFormatsWithTheCultureCurrency()
        {
            // 0.1 + 0.2 is not exactly 0.3 as a double, but currency rounds to six decimals, so
            // the comparison holds.
            currency c = 0.1;
            c = c + 0.2;
            Assert.True(c == 0.3);
            // The seventh decimal rounds up: 0.1234567 becomes 0.123457.
            Assert.Equal(0.123457, (double)(currency)0.1234567);
            Assert.Equal("$1,234.50", currency.Format(1234.5, 2, enUS));
            // Dynamic: as many places as the value needs, never fewer than the culture's two.
            Assert.Equal("$1.2345", currency.Format(1.2345, enUS));
            // en-US writes a negative amount in parentheses.
            Assert.Equal("($1.50)", currency.Format(-1.5, enUS));
        }

        [Fact]
        public void ParseFailureNamesTheInputAndTryParseGivesZero()
        {
            FormatException ex = Assert.Throws<FormatException>(() => currency.Parse("12x"));
            // The message begins with the failing input in parentheses, with a space on each side.
            Assert.StartsWith(" (12x) ", ex.Message);
            currency c;
            Assert.False(currency.TryParse("abc", out c));
            // When parsing fails, the out value is zero.
            Assert.True(c == 0);
        }
    }

    public class BasicTests
    {
        [Fact]
        public void QuotedLiteralsDoubleQuotesCutToLengthAndWriteNulls()
        {
            Assert.Equal("'O''Neil'", Basic.SQLQuotedString("O'Neil"));
            // The length limit applies after the quotes are doubled: O''Neil cut to 4 is O''N. Cut
            // to 2 it would end on half of a doubled quote, and that lone quote is dropped,
            // leaving O.
            Assert.Equal("'O''N'", Basic.SQLQuotedString("O'Neil", 4));
            Assert.Equal("'O'", Basic.SQLQuotedString("O'Neil", 2));
            Assert.Equal("''", Basic.SQLQuotedString(null));
            Assert.Equal("NULL", Basic.ObjectToSafeSQLString(DBNull.Value));
            // With the second argument true, zero and DateNull count as null and are written as
            // NULL.
            Assert.Equal("NULL", Basic.ObjectToSafeSQLString(0, true));
            Assert.Equal("NULL", Basic.ObjectToSafeSQLString(Basic.DateNull, true));
            // A boolean true is written as 1, and a type the helper does not handle throws
            // ApplicationException.
            Assert.Equal("1", Basic.ObjectToSafeSQLString(true));
            Assert.Equal("Null", Basic.IDToString(Basic.IDNull));
            Assert.Throws<ApplicationException>(() => Basic.ObjectToSafeSQLString(new object()));
        }

        [Fact]
        public void NullDatesCoalesceAndStayNull()
        {
            DateTime d = new DateTime(2020, 1, 2);
            // 1753-01-01 counts as the null date, which DateCoalesce replaces and DateAddDays
            // leaves unchanged.
            Assert.True(Basic.IsDateNull(new DateTime(1753, 1, 1)));
            Assert.Equal(d, Basic.DateCoalesce(Basic.DateNull, d));
            Assert.Equal(Basic.DateNull, Basic.DateAddDays(Basic.DateNull, 5));
        }

        [Fact]
        public void DecimalLiteralsUseEnUSWhateverTheThreadCulture()
        {
            // The thread culture is switched to de-DE, where the decimal separator is a comma, and
            // restored in finally so later tests are unaffected.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                // Decimal and double values both come out with a dot and no thousands separator.
                Assert.Equal("1234.5", Basic.GetSQLDecimalString(1234.5m));
                Assert.Equal("0.1", Basic.GetSQLDecimalString(0.1));
                Assert.Equal("1234.5", Basic.ObjectToSafeSQLString(1234.5m));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void ADateInTheThreadCultureIsWrittenInUSOrder()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                // The date is parsed in the thread culture (day.month.year under de-DE) and
                // written month/day/year.
                Assert.Equal("12/31/2023", Basic.GetUSDate("31.12.2023"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
