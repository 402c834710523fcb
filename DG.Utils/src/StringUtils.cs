/*
 * Stateless string helpers for reversing text, taking left or right slices, repeating and padding
 * text to a length, and joining dictionary keys or list items into comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DG.Utils
{
	/// <summary>
	/// Provides a powerful set of string utilities
	/// </summary>
	public class StringUtils
	{
		public static string Reverse(string x)
		{
			char[] arrChar = new char[x.Length];
			for (int i = x.Length - 1; i >= 0; i--)
			{
				// Position i receives the character mirrored from the other end, so "abc" becomes
				// "cba".
				arrChar[i] = x[(x.Length - 1) - i];
			}
			return new string(arrChar);

		}

		// A quick left function for getting the characters from a c string
		public static string Left(string sInput, int iLen)
		{
			// Returns the whole string when iLen exceeds its length; a negative iLen makes
			// Substring throw.
			return sInput.Substring(0, System.Math.Min(iLen, sInput.Length));
		}

		// A quick right function
		public static string Right(string sInput, int iLen)
		{
			// The start index is clamped at 0, so asking for more characters than exist returns
			// the whole string.
			return sInput.Substring(System.Math.Max( sInput.Length - iLen, 0 ));
		}

		// Gets a string full of numChars repititions of strPad char
		public static string PadChars(string sPadChar, int lNumChars)
		{
			if (lNumChars < 1)
				return "";

			StringBuilder sbAttach = new StringBuilder();
			for (int lCounter = 0; lCounter < lNumChars; lCounter++)
			{
				// Appends the whole sPadChar on each pass, so ("ab", 3) gives "ababab".
				sbAttach.Append(sPadChar);
			}
			return sbAttach.ToString();
		}

		// A method to attach additional strings onto our leftmost string
		public static string PadLeft(string strValue, int iLength, string strPadding)
		{

			if ((strValue.Length < iLength) && !String.IsNullOrEmpty(strPadding))
			{
				// Prepends the whole padding string on each pass, so a multi-character pad can
				// overshoot: ("7", 4, "00") gives "00007".
				while (strValue.Length < iLength)
				{
					strValue = strPadding + strValue;
				}
			}
			else
			{
				// Reached when no padding is needed or strPadding is empty. It keeps the leftmost
				// iLength characters, so an over-long value loses its right end.
				strValue = strValue.Substring(0, System.Math.Min(strValue.Length, iLength));
			}
			return strValue;
		}
		//A method to attach additional strings onto our rightmost string
		public static string PadRight(string strValue, int iLength, string strPadding)
		{

			if ((strValue.Length < iLength) && !String.IsNullOrEmpty(strPadding))
			{
				while (strValue.Length < iLength)
				{
					strValue = strValue + strPadding;
				}
			}
			else
			{
				strValue = strValue.Substring(0, System.Math.Min(strValue.Length, iLength));
			}
			return strValue;
		}

        public static string TrimString(string strValue, int iLength)
        {
            // Unlike PadRight, an iLength of zero or less leaves the string unchanged.
            if (iLength > 0 && strValue.Length > 0 && iLength < strValue.Length)
                return strValue.Substring(0, iLength);

            return strValue;
        }
        public static string GetKeysAsStringList<T1, T2>(Dictionary<T1, T2> dictionary)
        {
            string strOut = "";
            foreach (T1 item in dictionary.Keys)
            {
                strOut += item.ToString() + ",";
            }

            // Removes the trailing comma; an empty dictionary gives an empty string.
            if (strOut.Length > 0)
                strOut = strOut.Substring(0, strOut.Length - 1);

            return strOut;
        }
        public static string GetListAsStringList<T>(List<T> list)
        {
            return GetListAsStringList<T>(list, false);
        }

        public static string GetListAsStringList<T>(List<T> list, bool bQuoted)
        {
            string strOut = "";
            foreach (T item in list)
            {
                if (bQuoted)
                {
                    // Wraps each item in single quotes and doubles any embedded quote, so it's
                    // becomes 'it''s'.
                    strOut += "'" + item.ToString().Replace("'", "''") + "',";
                }
                else
                {
                    strOut += item.ToString() + ",";
                }
            }

            if (strOut.Length > 0)
                strOut = strOut.Substring(0, strOut.Length - 1);

            return strOut;
        }
	}
}
