/*
 * Truncates a string to at most n characters and returns empty for null.
 */
using System;
using System.Linq;

namespace EAExtensionMethods
{
    public static class StringExtensions
    {
        public static string TakeNoMoreThan(this String s, int n)
        {
            if (s != null)
                return s.Substring(0, Math.Min(s.Count(), n));
            else
                return "";
        }
    }
}
