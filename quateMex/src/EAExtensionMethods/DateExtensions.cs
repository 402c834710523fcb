/*
 * Compares dates by calendar month only, ignoring day and time, using the signed month difference
 * of a minus b.
 */
using System;

namespace EAExtensionMethods
{
    public static class DateExtensions
    {
        public static int SpanInMonths(this DateTime a, DateTime b)
        {
            // Example: January against the previous December gives 1.
            return (a.Year * 12 + a.Month) - (b.Year * 12 + b.Month);
        }
        public static bool AreSameMonth(this DateTime a, DateTime b)
        {
            return SpanInMonths(a, b) == 0;
        }
        public static bool IsMonthPreviousTo(this DateTime a, DateTime b)
        {
            return -1 == SpanInMonths(a, b);
        }
    }
}
