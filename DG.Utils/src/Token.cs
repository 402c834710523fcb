using System;

namespace DG.Utils
{
	/// <summary>
	/// Allows delimited parsing of strings
	/// </summary>
	public class Token
	{


		// Count delimited tokens in our string
		public static int CountToken(string strIn, string strDelimiter)
		{
			int ret = 0;
			int startchar = 0;	
	
			// IndexOf plus 1 is a 1-based position, or 0 when the delimiter is absent. This counts
			// delimiters, not tokens: "a,b" gives 1.
			startchar = strIn.IndexOf(strDelimiter) + 1;
			while (startchar > 0)
			{
				ret++;
				startchar = strIn.IndexOf(strDelimiter, System.Math.Min(startchar + 1, strIn.Length)) + 1;
			}			
			return ret;
		}

		// Split a delimited string into a left string and a right string
		public static string StrToken(string strIn, string strDelimiter, ref string strOut)
		{
			string retval = string.Empty;
			int startchar = strIn.IndexOf(strDelimiter) + 1;

			if (startchar == 0)
			{
				retval = strIn;
				strOut = "";
			}
			else
			{
				retval = strIn.Substring(0, startchar - 1);
				strOut = strIn.Substring(startchar + strDelimiter.Length - 1);
			}

			return retval;
		}

	}
}
