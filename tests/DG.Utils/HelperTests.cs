/*
 * Tests pin down the DG.Utils helpers with fixed inputs and literal expected values: string
 * cutting and padding, calendar arithmetic, incrementing the digits of a code string, rounding, a
 * rate solver, token splitting, password rules, null conversions and error routing. Each test
 * calls the static helpers directly, so the expected values record the helpers' edge cases. The
 * only shared state is ErrMod's static handler registry. The error test clears it before and after
 * use, so its no-handler case holds whatever ran earlier.
 */
using System;
using System.Collections.Generic;
using DG.Utils;
using DG.Utils.Obsolete.Conversion;
using Xunit;

namespace Backend.Tests.DG.Utils
{
    public class StringUtilsTests
    {
        [Fact]
        public void LeftRightAndPadsCutOrFill()
        {
            // A length longer than the string returns the whole string instead of failing.
            Assert.Equal("abc", StringUtils.Left("abc", 5));
            Assert.Equal("ef", StringUtils.Right("abcdef", 2));
            // With a two-character fill and width 4, the expected result is five characters long,
            // so the width is not a hard limit when the fill is longer than one character.
            Assert.Equal("00007", StringUtils.PadLeft("7", 4, "00"));
            // A value longer than the width is cut to its leading characters, not padded.
            Assert.Equal("123", StringUtils.PadLeft("12345", 3, "0"));
            Assert.Equal("7..", StringUtils.PadRight("7", 3, "."));
            Assert.Equal("cba", StringUtils.Reverse("abc"));
            // A length of 0 leaves the string unchanged instead of emptying it.
            Assert.Equal("abcd", StringUtils.TrimString("abcd", 0));
        }

        [Fact]
        public void ListsJoinWithCommasAndQuotedItemsDoubleTheirQuotes()
        {
            // With quoting on, each item is wrapped in single quotes and an embedded single quote
            // is doubled. Items are joined by bare commas.
            Assert.Equal("'O''Neil','x'", StringUtils.GetListAsStringList(new List<string> { "O'Neil", "x" }, true));
            // An empty dictionary gives an empty string.
            Assert.Equal("", StringUtils.GetKeysAsStringList(new Dictionary<int, int>()));
        }
    }

    public class DateUtilsTests
    {
        [Fact]
        public void MonthDiffCountsCalendarMonths()
        {
            // Only the month fields count, so one day across a month boundary is one month.
            Assert.Equal(1, DateUtils.MonthDiff(new DateTime(2020, 1, 31), new DateTime(2020, 2, 1)));
            // Worked: 2 years × 12 + (month 2 − month 11) = 24 − 9 = 15. The day of the month is
            // ignored.
            Assert.Equal(15, DateUtils.MonthDiff(new DateTime(2019, 11, 15), new DateTime(2021, 2, 1)));
            // A start later than the end gives a negative count.
            Assert.Equal(-2, DateUtils.MonthDiff(new DateTime(2020, 3, 1), new DateTime(2020, 1, 1)));
        }

        [Fact]
        public void LastDayOfMonthHandlesLeapYearsAndOffsets()
        {
            // The time of day is kept, and a leap-year February ends on the 29th.
            Assert.Equal(new DateTime(2024, 2, 29, 13, 45, 30), DateUtils.CalculateLastDayOfMonth(new DateTime(2024, 2, 10, 13, 45, 30)));
            // A day past the month's end clamps to its last day (28 here) instead of throwing.
            Assert.Equal(new DateTime(2023, 2, 28), DateUtils.DateOrLastDayOfMonth(2023, 2, 30));
            // With an offset of 2, the result is two days before the 31st.
            Assert.Equal(new DateTime(2023, 12, 29), DateUtils.DateOrLastDayOfMonth(2023, 12, 31, 2));
            Assert.Equal(new DateTime(2023, 4, 15), DateUtils.DateOrLastDayOfMonth(2023, 4, 15));
            // The "ldom" interval lands on the last day of the target month.
            Assert.Equal(new DateTime(2024, 2, 29), DateUtils.DateAdd("ldom", 1, new DateTime(2024, 1, 31)));
        }

        [Fact]
        public void RangesOverlapTouchingOnlyWhenInclusiveAndNullEndIsOpen()
        {
            DateTime a = new DateTime(2020, 1, 1), b = new DateTime(2020, 2, 1), c = new DateTime(2020, 3, 1);
            // Ranges sharing only an end point overlap when the inclusive flag is true and not
            // when it is false.
            Assert.True(DateUtils.DateRangesOverlap(a, b, b, c, true));
            Assert.False(DateUtils.DateRangesOverlap(a, b, b, c, false));
            Assert.False(DateUtils.DateRangesOverlap(a, a.AddDays(1), b, c, true));
            // A DateNull end leaves the second range open, so it covers a range starting two
            // months after its start.
            Assert.True(DateUtils.DateRangesOverlap(c, c.AddDays(1), a, global::DG.DB.Utils.Basic.DateNull, false));
        }

        [Fact]
        public void DateAddUsesIntervalCodesAndRejectsUnknownOnes()
        {
            DateTime d = new DateTime(2020, 1, 31, 10, 0, 0);
            // Adding a month to the 31st clamps to the shorter month's last day and keeps the
            // time.
            Assert.Equal(new DateTime(2020, 2, 29, 10, 0, 0), DateUtils.DateAdd("m", 1, d));
            Assert.Equal(d.AddMinutes(5), DateUtils.DateAdd("n", 5, d));
            // "ww" counts weeks: 2 × 7 = 14 days.
            Assert.Equal(d.AddDays(14), DateUtils.DateAdd("ww", 2, d));
            // Assert.Throws matches the exact type, so an unknown code must raise System.Exception
            // itself, not a subclass.
            Assert.Throws<Exception>(() => DateUtils.DateAdd("q", 1, d));
        }

        [Fact]
        public void TruncateAndCompareWorkToTheResolution()
        {
            DateTime d = new DateTime(2020, 5, 17, 10, 15, 45, 250);
            // Truncating to the month moves to the first day and drops the time.
            Assert.Equal(new DateTime(2020, 5, 1), DateUtils.DateTruncate(d, DateUtils.DatePart.Month));
            // At hour resolution, minutes and seconds are ignored, so the two times compare equal.
            Assert.Equal(0, DateUtils.DateCompare(d, new DateTime(2020, 5, 17, 10, 55, 0), DateUtils.DatePart.Hour));
            // Year is not an accepted truncation part.
            Assert.Throws<ApplicationException>(() => DateUtils.DateTruncate(d, DateUtils.DatePart.Year));
            // 45 seconds rounds up to the next minute, yet the expected value keeps the 250
            // milliseconds.
            Assert.Equal(new DateTime(2020, 5, 17, 10, 16, 0, 250), DateUtils.RoundSeconds(d));
        }

        [Fact]
        public void TimespanTextParsesAndFormats()
        {
            DateUtils.TimespanHelper h = new DateUtils.TimespanHelper(true);
            // Worked: 1 day = 1440, plus 2 hours = 120, plus 30 gives 1590 minutes.
            Assert.Equal(1590, h.ParseToTotalMinutes("1 Day 2 Hours 30 Minutes"));
            // A bare decimal is read as hours: 2.25 × 60 = 135.
            Assert.Equal(135, h.ParseToTotalMinutes("2.25"));
            Assert.Equal(90, h.ParseToTotalMinutes("1:30"));
            // The part after the colon is plain minutes, not tens, so 1:5 is 60 + 5.
            Assert.Equal(65, h.ParseToTotalMinutes("1:5"));
            // A bare integer is also hours: 8 × 60 = 480.
            Assert.Equal(480, h.ParseToTotalMinutes("8"));
            Assert.Equal(120, h.ParseToTotalMinutes("2h"));
            Assert.Equal("1 Day 2 Hours 30 Minutes", h.FormatFromTotalMinutes(1590));
            // Zero formats as the word "None", not an empty string.
            Assert.Equal("None", h.FormatFromTotalMinutes(0));
        }
    }

    public class NumericTests
    {
        [Fact]
        public void AddNumericStringCarriesThroughTrailingNines()
        {
            // Only the trailing digits change. A leading zero absorbs the carry, so the width
            // stays the same.
            Assert.Equal("INV0100", Numeric.AddNumericString("INV0099", 1));
            // With no spare zero, the carry past the last 9 widens the number.
            Assert.Equal("INV100", Numeric.AddNumericString("INV99", 1));
            Assert.Equal("100", Numeric.AddNumericString("98", 2));
            // Empty input counts as zero by default and returns the increment.
            Assert.Equal("1", Numeric.AddNumericString("", 1));
        }

        [Fact]
        public void AddNumericStringThrowsPastMaxLengthOrOnEmptyWhenAsked()
        {
            // 99 + 1 needs three characters, over the maximum length of 2.
            Assert.Throws<ApplicationException>(() => Numeric.AddNumericString("99", 1, 2));
            // The final flag turns empty input into an ApplicationException instead of the
            // increment.
            Assert.Throws<ApplicationException>(() => Numeric.AddNumericString("", 1, 0, false, "", true));
        }

        [Fact]
        public void AddNumericStringRefusesACharacterOutsideTheValidSetByName()
        {
            Assert.Equal("13", Numeric.AddNumericString("12", 1, 0, true, "0 1 2 3 4 5 6 7 8 9"));
            var error = Assert.Throws<ApplicationException>(() => Numeric.AddNumericString("A12", 1, 0, true, "0 1 2 3 4 5 6 7 8 9"));
            // The error message names the offending character inside single quotes.
            Assert.Contains("'A'", error.Message);
        }

        [Fact]
        public void RoundingOfCurrencyPrecisionAndIncrements()
        {
            // A half cent rounds away from zero for both signs.
            Assert.Equal(1.01, (double)Numeric.RoundCurrency(1.005), 6);
            Assert.Equal(-1.01, (double)Numeric.RoundCurrency(-1.005), 6);
            Assert.Equal(2.34, (double)Numeric.RoundCurrency(2.344), 6);
            Assert.Equal(2, Numeric.GetDecimalPrecision(1.25, 0, 4));
            // 1.123456 needs 6 decimals, but the result is capped at the maximum of 4.
            Assert.Equal(4, Numeric.GetDecimalPrecision(1.123456, 0, 4));
            // With 12 and step 5, the first argument picks the direction: 1 gives 15 (up), 2 gives
            // 10 (down), 3 gives 10 (nearest).
            Assert.Equal(15, Numeric.RoundIntToIncrement(1, 5, 12));
            Assert.Equal(10, Numeric.RoundIntToIncrement(2, 5, 12));
            // 6 lies midway between 4 and 8, and the tie goes up to 8.
            Assert.Equal(8, Numeric.RoundIntToIncrement(3, 4, 6));
            Assert.Equal(10, Numeric.RoundIntToIncrement(3, 5, 12));
            // A step of 0 returns the value unchanged.
            Assert.Equal(12, Numeric.RoundIntToIncrement(1, 0, 12));
        }

        [Fact]
        public void NumericChecks()
        {
            // Surrounding spaces are tolerated. Null is reported as not numeric rather than
            // throwing.
            Assert.True(Numeric.IsNumeric(" 12.5 "));
            Assert.False(Numeric.IsNumeric(null));
            string bad = "";
            // The valid set is written space-separated, and the character outside it comes back
            // through the ref argument.
            Assert.False(Numeric.CheckValidChars("1 2 3", "12a", ref bad));
            Assert.Equal("a", bad);
        }
    }

    public class MathTests
    {
        [Fact]
        public void RateFollowsExcel()
        {
            // 12 payments of 100 against 1000, due at the end of each period, give about 2.923%
            // per period. Paying at the start raises it to about 3.503%.
            double r = global::DG.Utils.Math.Financial.Rate(12, -100, 1000, global::DG.Utils.Math.Financial.DueDate.EndOfPeriod);
            Assert.InRange(r, 0.02922, 0.02924);
            r = global::DG.Utils.Math.Financial.Rate(12, -100, 1000, global::DG.Utils.Math.Financial.DueDate.BegOfPeriod);
            Assert.InRange(r, 0.03503, 0.03504);
        }

        [Fact]
        public void MinAbsAndConstrainedValue()
        {
            // Returns the argument with the smaller absolute value.
            Assert.Equal(2, global::DG.Utils.Math.MinAbs(-3, 2));
            // Read as (min, max, value): 8 is within 5..10 and kept, but clamped to 3 in 1..3.
            Assert.Equal(8, global::DG.Utils.Math.ConstrainedValue(5, 10, 8));
            Assert.Equal(3, global::DG.Utils.Math.ConstrainedValue(1, 3, 8));
        }
    }

    public class TokenTests
    {
        [Fact]
        public void TokensSplitAtTheFirstDelimiter()
        {
            string rest = null;
            // The split happens at the first multi-character delimiter, and later delimiters stay
            // in rest.
            Assert.Equal("key", Token.StrToken("key=>a=>b", "=>", ref rest));
            Assert.Equal("a=>b", rest);
            // Without a delimiter, the whole input is the token and rest becomes empty.
            Assert.Equal("none", Token.StrToken("none", ",", ref rest));
            Assert.Equal("", rest);
            Assert.Equal(2, Token.CountToken("a,b,c", ","));
            // A trailing delimiter gives the same count as three full items.
            Assert.Equal(2, Token.CountToken("a,b,", ","));
        }
    }

    public class PasswordUtilsTests
    {
        [Fact]
        public void PasswordNeedsThreeClassesLengthAndAllowedCharacters()
        {
            Assert.True(PasswordUtils.ValidatePwd("Passw0rd"));
            // '#' with lowercase and digit makes three classes, while '!' and a space (next lines)
            // are refused characters.
            Assert.True(PasswordUtils.ValidatePwd("abcdefg#1"));
            Assert.False(PasswordUtils.ValidatePwd("password"));
            Assert.False(PasswordUtils.ValidatePwd("Pa1"));
            Assert.False(PasswordUtils.ValidatePwd("Passw0rd!"));
            Assert.False(PasswordUtils.ValidatePwd("Pass w0rd"));
            // 129 characters exceeds the length limit.
            Assert.False(PasswordUtils.ValidatePwd(new string('a', 127) + "A1"));
        }
    }

    public class ConvertNullTests
    {
        [Fact]
        public void NullsAndDBNullsConvert()
        {
            Assert.Null(ConvertNull.Nz(DBNull.Value));
            Assert.Equal(DBNull.Value, ConvertNull.Zn(null));
            Assert.Equal("", ConvertNull.Zns("  "));
            // An empty string becomes a single space.
            Assert.Equal(" ", ConvertNull.Nzs(""));
            // Non-numeric text converts to 0 rather than throwing.
            Assert.Equal(0, ConvertNull.Nzn("abc"));
            Assert.Null(ConvertNull.NegOneToNull(-1));
            Assert.Equal(-1.0, ConvertNull.NullToNegOne(DBNull.Value));
            Assert.Null(ConvertNull.NegOneToNullOrDouble_Variant(-1));
        }
    }
}

namespace Backend.Tests.DG.Utils
{
    public class ErrModTests
    {
        [Fact]
        public void ErrorsGoToTheHandlerAndTheActivityRelayOrThrowWithoutHandler()
        {
            // Handlers are static. Clearing first means DisplayError has none and must throw.
            ErrMod.ClearHandlers();
            Assert.Throws<ApplicationException>(() => ErrMod.DisplayError(new InvalidOperationException("boom")));

            ErrMod.DGErrorEventArgs got = null;
            string logged = null;
            ErrMod.DGErrorEventHandler h = a => got = a;
            // The relay's third parameter receives the exception message.
            global::DG.Common.Diagnostics.EventLog.ActivityLogRelayHandler relay = (v, t, d, x) => logged = d;
            ErrMod.DefaultErrorHandlerAttach(h);
            ErrMod.ActivityLogRelay += relay;
            try
            {
                ErrMod.DisplayError(new InvalidOperationException("boom"), "context");
                Assert.Equal("boom", got.e.Message);
                // The formatted text starts with CR LF, then the context argument.
                Assert.StartsWith("\r\ncontext", got.FormattedMessage);
                Assert.Equal("boom", logged);
            }
            finally
            {
                // Detaching in finally keeps a failed assertion from leaving handlers for later
                // tests.
                ErrMod.ActivityLogRelay -= relay;
                ErrMod.ClearHandlers();
            }
        }
    }
}
