using System;
using System.Text;

namespace DG.Utils
{
    /// <summary>
    /// Provides a powerful suite of numeric utilities
    /// </summary>
    public class Numeric
    {
        /// <summary>
        /// Returns false for null. Otherwise the trimmed ToString text is parsed with
        /// NumberStyles.Any in the current culture, so currency symbols, thousands separators and
        /// parentheses are accepted.
        /// </summary>
        public static bool IsNumeric(Object val)
        {
            if (val == null)
                return false;
            double thisNum;
            return System.Double.TryParse(val.ToString().Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out thisNum);
        }

        /// <summary>
        /// Helps rounding for odd cases
        /// </summary>
        /// <param name="Amount"></param>
        /// <returns></returns>
        public static DB.currency RoundCurrency(DB.currency Amount)
        {
            double dMiddleMan = 0;
            double dSplitVal = 0;
            int iSplitVal = 0;
            // Works in cents. The truncation below goes toward zero for both signs.
            dMiddleMan = (double)Amount * 100;

            // added to replace the flawed modulus syntax
            dSplitVal = dMiddleMan - (long)(dMiddleMan > 0 ? System.Math.Floor(dMiddleMan) : System.Math.Ceiling(dMiddleMan));
            dMiddleMan = (long)(dMiddleMan > 0 ? System.Math.Floor(dMiddleMan) : System.Math.Ceiling(dMiddleMan));  // Truncate, but don't round

            // Just assign based on the comparison
            if (dSplitVal >= 0.49999)
                iSplitVal = 1;
            else if (dSplitVal <= -0.49999)
                iSplitVal = -1;
            else
                iSplitVal = 0;

            return (DB.currency)((dMiddleMan + iSplitVal) / 100);
        }

        /// <summary>
        /// Smallest decimal count, from the minimum upward, at which rounding leaves the value
        /// unchanged. The maximum is returned if none does. Example: 1.25 with min 0 and max 4
        /// gives 2.
        /// </summary>
        public static int GetDecimalPrecision(DB.currency cValue, int iMinimumPrecision, int iMaximumPrecision)
        {
            int iCounter = iMinimumPrecision;

            // AND iCounter < iMaximumPrecision == This is to prevent infinite loops on imprecise data
            // this may cause some problems.
            while ((DB.currency)System.Math.Round((double)cValue, iCounter) != cValue && iCounter < iMaximumPrecision)
            {
                iCounter++;
            }
            return iCounter;
        }

        /// <summary>
        /// Gets the number of decimals after the decimal that must be kept to represent the number with precision
        /// </summary>
        /// <param name="iMinimumPrecision"></param>
        /// <param name="iMaximumPrecision"></param>
        /// <returns></returns>
        /// <remarks>Use this to specify the number of decimal places to use to format the string, or to specify the EXP_Precision</remarks>
        public static int GetDecimalPrecision(double dValue, int iMinimumPrecision, int iMaximumPrecision)
        {
            int iCounter = iMinimumPrecision;

            // stops an infinite loop when the global working precision is set extremely 
            // high but we have no need for this extreme resolution
            while (System.Math.Round(dValue, iCounter) != dValue && iCounter < iMaximumPrecision)
            {
                iCounter++;
            }

            return iCounter;
        }

        /// <summary>
        /// Returns a 0 is the value passed in is less than zero
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public static int CheckPositive(int iValue)
        {
            int iTemp = 0;

            if (iValue >= 0)
            {
                iTemp = iValue;
            }
            else
            {
                iTemp = 0;
            }
            return iTemp;
        }

        /// <summary>
        /// This function is used to check characters in a string for invalid characters.
        /// takes 
        /// string of valid chars, 
        /// string to validate, 
        /// returns true if all chars were valid
        /// </summary>
        /// <param name="CharList"></param>
        /// <param name="ValidateStr"></param>
        /// <returns></returns>
        public static bool CheckValidChars(string CharList, string ValidateStr, ref string OffendingChar)
        {
            bool functionReturnValue = false;
            string[] sValidChars = null;
            bool bCharAllowed = false;

            try
            {
                functionReturnValue = true;
                sValidChars = CharList.Split(new char[] { ' ' });

                for (int iCounter = 1; iCounter <= ValidateStr.Length; iCounter++)
                {
                    bCharAllowed = false;

                    foreach (string item in sValidChars)
                    {
                        if (ValidateStr[iCounter - 1].ToString() == item)
                        {
                            bCharAllowed = true;
                        }
                    }

                    if (!bCharAllowed)
                    {
                        OffendingChar = ValidateStr[iCounter - 1].ToString();
                        return false;
                    }
                }
            }
            catch
            {
                functionReturnValue = false;
                throw new ApplicationException("Error validating characters!");
            }

            return functionReturnValue;
        }

        public static bool CheckValidChars(string CharList, string ValidateStr)
        {
            string OffendingChar = "";

            return CheckValidChars(CharList, ValidateStr, ref OffendingChar);
        }


        /// <summary>
        /// Adds lNumtoIcrement to the trailing digit run, one step at a time. An empty value
        /// becomes "0" unless RaiseErrorOnEmptyString is set. An iMaxLen of 0 means no limit, and
        /// the limit is checked after incrementing, so a carry that adds a digit can throw.
        /// </summary>
        public static string AddNumericString(string sValue, int lNumtoIcrement, int iMaxLen, bool bValidateChars, string sValidChars, bool RaiseErrorOnEmptyString)
        {
            string curVal = string.Empty;
            string strOffendingChar = string.Empty;
            if (sValue.Length == 0)
            {
                if (RaiseErrorOnEmptyString)
                {
                    throw new ApplicationException("You submitted an empty sting to the addnumericstring function");
                }
                sValue = "0";
            }

            if (bValidateChars && sValidChars.Length > 0 && !CheckValidChars(sValidChars, sValue, ref strOffendingChar))
            {
                throw new ApplicationException("The character '" + strOffendingChar + "' is not a valid character.");
            }

            // A count of zero or less leaves the value unchanged.
            for (int lCounter = 1; lCounter <= lNumtoIcrement; lCounter++)
            {
                sValue = IncrementNumericStringPositiveOne(sValue);
            }

            if (iMaxLen != 0 && sValue.Length > iMaxLen)
            {
                throw new ApplicationException("The maxlength of this string has been exceeded. This string can only be " + iMaxLen.ToString() + " long.");
            }

            return sValue;
        }

        public static string AddNumericString(string sValue, int lNumtoIcrement, int iMaxLen, bool bValidateChars, string sValidChars)
        {
            return AddNumericString(sValue, lNumtoIcrement, iMaxLen, bValidateChars, sValidChars, false);
        }

        public static string AddNumericString(string sValue, int lNumtoIcrement, int iMaxLen, bool bValidateChars)
        {
            return AddNumericString(sValue, lNumtoIcrement, iMaxLen, bValidateChars, "", false);
        }

        public static string AddNumericString(string sValue, int lNumtoIcrement, int iMaxLen)
        {
            return AddNumericString(sValue, lNumtoIcrement, iMaxLen, false, "", false);
        }

        public static string AddNumericString(string sValue, int lNumtoIcrement)
        {
            return AddNumericString(sValue, lNumtoIcrement, 0, false, "", false);
        }

        /// <summary>
        /// Carries through the trailing 9s. Examples: "199" becomes "200", "99" becomes "100",
        /// "A8" becomes "A9", and "A9" becomes "A10".
        /// </summary>
        private static string IncrementNumericStringPositiveOne(string sValue)
        {
            // in this pseudo alphanumeric funciton we must considered the fact that
            // we are not using this function to increment alpha characters,
            // only non alpha characters on the end of the string are being incremented
            int curLong = 0;
            int lLoopCounter = 0;
            StringBuilder curbuffVal = new StringBuilder();
            curbuffVal.Append(string.Empty);
            bool bRecurse = false;

            curLong = sValue.Length;

            lLoopCounter = 0;
            curbuffVal = new StringBuilder("");

            if (Convert.ToInt32(sValue.Substring(sValue.Length - System.Math.Min(sValue.Length, 1))) + 1 == 10)
            {
                curbuffVal = new StringBuilder("0");
                lLoopCounter = 1;
                bRecurse = true;
                while (bRecurse)
                {
                    if (curLong - lLoopCounter == 0 || !char.IsDigit(sValue[curLong - lLoopCounter - 1]))
                    {
                        // The pad character makes room for the new leading 1. The final substring
                        // then keeps only the characters before the run of 9s.
                        sValue += " ";
                        curbuffVal = new StringBuilder("1" + curbuffVal.ToString());
                        bRecurse = false;
                        break;
                    }

                    if (Convert.ToInt32(sValue[curLong - lLoopCounter - 1].ToString()) + 1 == 10)
                    {
                        curbuffVal.Append("0");
                        lLoopCounter += 1;
                    }
                    else
                    {
                        curbuffVal = new StringBuilder((Convert.ToInt32(sValue[curLong - lLoopCounter - 1].ToString()) + 1).ToString() + curbuffVal.ToString());
                        bRecurse = false;
                    }
                }
            }
            else
            {
                curbuffVal = new StringBuilder((Convert.ToInt32(sValue.Substring(sValue.Length - System.Math.Min(sValue.Length, 1))) + 1).ToString());
            }

            // Keeps the untouched prefix and appends the rewritten digit run, which has the same
            // length or is one longer.
            return sValue.Substring(0, System.Math.Min(sValue.Length, sValue.Length - curbuffVal.ToString().Length)) + curbuffVal.ToString();
        }

        /// <summary>
        /// Rounds the val up to the next multiple of inc.
        /// </summary>
        /// <param name="inc">The integer by which you want val to multiple displayed values to.</param>
        /// <param name="val">The actual value the user entered.</param>
        /// <returns>The nearest multiple of inc that val is greater than.</returns>
        /// <remarks></remarks>
        public static int RoundIntUpToIncrement(int inc, int val)
        {
            if (inc == 0)
                return val;

            if (val % inc == 0)
                return val;

            // Example: inc 5 and val 12 give 5 - 2 + 12 = 15.
            return inc - (val % inc) + val;
        }
        /// <summary>
        /// Rounds the val down to the previous multiple of inc.
        /// </summary>
        /// <param name="inc">The integer by which you want val to multiple displayed values to.</param>
        /// <param name="val">The actual value the user entered.</param>
        /// <returns>The nearest multiple of inc that val is less than.</returns>
        /// <remarks></remarks>
        public static int RoundIntDownToIncrement(int inc, int val)
        {
            if (inc == 0)
                return val;

            // Example: inc 5 and val 12 give 10.
            return val - val % inc;
        }
        /// <summary>
        /// Rounds the val to the closest multiple of inc.
        /// </summary>
        /// <param name="inc">The integer by which you want val to multiple displayed values to.</param>
        /// <param name="val">The actual value the user entered.</param>
        /// <returns>The nearest multiple of inc.</returns>
        /// <remarks></remarks>
        public static int RoundIntToNearestIncrement(int inc, int val)
        {
            if (inc == 0)
                return val;

            // Ties go up: inc 4 and val 6 give 8. Dividing by 2.0 keeps odd increments exact: inc
            // 5 and val 12 give 10.
            if (val % inc < (inc / 2.0))
                return RoundIntDownToIncrement(inc, val);
            else
                return RoundIntUpToIncrement(inc, val);
        }


        /// <summary>
        /// Direction 1 rounds up, 2 rounds down and 3 rounds to nearest. Any other value, or an inc
        /// of 0, returns val unchanged.
        /// </summary>
        public static int RoundIntToIncrement(int iDirection, int inc, int val)
        {
            switch (iDirection)
            {
                case Consts.ROUND_UP:
                    return RoundIntUpToIncrement(inc, val);
                case Consts.ROUND_DOWN:
                    return RoundIntDownToIncrement(inc, val);
                case Consts.ROUND_NEAREST:
                    return RoundIntToNearestIncrement(inc, val);
                default:
                    return val;
            }
        }
    }
}
