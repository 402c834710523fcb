/*
 * Checks the string and date extension methods: TakeNoMoreThan cuts a string to a maximum length
 * and turns null into an empty string, AreSameMonth needs both year and month to match, and
 * IsMonthPreviousTo accepts only the month directly before, across a year end too.
 */
using System;
using EAExtensionMethods;
using Xunit;

namespace Backend.Tests.quateMex
{
    public class EAExtensionMethodsTests
    {
        [Fact]
        public void ExtensionsCutStringsAndCompareCalendarMonths()
        {
            Assert.Equal("abc", "abcdef".TakeNoMoreThan(3));
            Assert.Equal("ab", "ab".TakeNoMoreThan(3));
            Assert.Equal("", ((string)null).TakeNoMoreThan(3));
            Assert.True(new DateTime(2024, 3, 1).AreSameMonth(new DateTime(2024, 3, 31)));
            Assert.False(new DateTime(2023, 3, 1).AreSameMonth(new DateTime(2024, 3, 1)));
            Assert.True(new DateTime(2023, 12, 31).IsMonthPreviousTo(new DateTime(2024, 1, 1)));
            Assert.False(new DateTime(2023, 11, 30).IsMonthPreviousTo(new DateTime(2024, 1, 1)));
        }
    }
}
