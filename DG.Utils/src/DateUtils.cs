using System;
using System.Collections.Generic;

namespace DG.Utils
{
  public class DateUtils
  {
    public enum DatePart
    {
      Year=0,
      Month=1,
      Day=2,
      Hour=3,
      Minute=4,
      Second=5
    };

    /// <summary>
    /// Finds the minimum between the two dates according to our utils
    /// </summary>
    /// <param name="dtOne">First date</param>
    /// <param name="dtTwo">Second date</param>
    /// <returns>dtTwo if dtOne.Subtract(dtTwo).TotalMilliseconds > 0</returns>
    /// <returns>Otherwise, return dtOne</returns>
    public static DateTime Min(DateTime dtOne, DateTime dtTwo)
    {
      // Equal dates return dtOne. Only the tick values are compared and Kind is ignored.
      if (dtOne.Subtract(dtTwo).TotalMilliseconds > 0)
        return dtTwo;

      return dtOne;
    }

    /// <summary>
    /// Finds the maximum between the two dates according to our utils
    /// </summary>
    /// <param name="dtOne">First date</param>
    /// <param name="dtTwo">Second Date</param>
    /// <returns>dtOne if dtOne.Subtract(dtTwo).TotalMilliseconds > 0</returns>
    /// <returns>Otherwise, return dtTwo</returns>
    public static DateTime Max(DateTime dtOne, DateTime dtTwo)
    {
      // Equal dates return dtTwo.
      if (dtOne.Subtract(dtTwo).TotalMilliseconds > 0)
        return dtOne;
      
      return dtTwo;
    }

    /// <summary>
    /// Sets the value of the date passed in to the end of the that day
    /// </summary>
    /// <param name="dt">Date to alter</param>
    /// <returns>DateTime with a value of the date being the next day and the time being one millisecond to the day of the date passed in</returns> 
    public static DateTime DateEndValue(DateTime dt)
    {
      // Takes the start of the next day minus one millisecond, so any time on a day becomes
      // 23:59:59.999 of that day. The last representable day throws.
      DateTime dt1 = dt.AddDays(1);
      dt1 = dt1.Date;
      return dt1.AddMilliseconds(-1);
    }

    /// <summary>
    /// Rounds a date to either the nearest 0 seconds or 30 seconds
    /// </summary>
    public static DateTime RoundSeconds(DateTime dIn)
    {
      // Rounds to the whole minute: 0–29 seconds round down and 30–59 round up, so 10:15:45
      // becomes 10:16:00. Milliseconds are kept, e.g. 10:15:45.500 becomes 10:16:00.500.
      int secOfDtIn = dIn.Second;
      if (secOfDtIn < 30) // Round down
      {
        return dIn.AddSeconds(-secOfDtIn);
      }
      else // Round up
      {
        return dIn.AddSeconds((60 - secOfDtIn));
      }
    }

    /// <summary>
    /// Parse the date so that it is truncated to the resolution specified.
    /// </summary>
    /// <param name="dtValue">Date to be parsed</param>
    /// <param name="MinResolution">Resolution that we care about. We only chop off units smaller than that part</param>
    /// <returns>Returns the date after the truncating has happened</returns>
    public static DateTime DateTruncate(DateTime dtValue, DateUtils.DatePart MinResolution)
    {
      // Subtracts every part smaller than MinResolution. Hour turns 10:15:45.250 into
      // 10:00:00.000, and Month gives midnight on the 1st. Ticks below a millisecond stay.
      int iDays = 0;
      int iHours = 0;
      int iMinutes = 0;
      int iSeconds = 0;
      int iMilliseconds = 0;
      switch (MinResolution)
      {
        case DatePart.Year:
          throw new ApplicationException("Can't pass in resolution larger than \"Month\"");
        case DatePart.Month:
          iDays = dtValue.Day - 1;
          iHours = dtValue.Hour;
          iMinutes = dtValue.Minute;
          iSeconds = dtValue.Second;
          iMilliseconds = dtValue.Millisecond;
          break;
        case DatePart.Day:
          iHours = dtValue.Hour;
          iMinutes = dtValue.Minute;
          iSeconds = dtValue.Second;
          iMilliseconds = dtValue.Millisecond;
          break;
        case DatePart.Hour:
          iMinutes = dtValue.Minute;
          iSeconds = dtValue.Second;
          iMilliseconds = dtValue.Millisecond;
          break;
        case DatePart.Minute:
          iSeconds = dtValue.Second;
          iMilliseconds = dtValue.Millisecond;
          break;
        case DatePart.Second:
          iMilliseconds = dtValue.Millisecond;
          break;
        default:
          break;
      }

      dtValue = dtValue.Subtract(new TimeSpan(iDays, iHours, iMinutes, iSeconds, iMilliseconds));
      return dtValue;
    }

    /// <summary>
    /// Compare two dates to a resolution. This either returns 1,0, or -1 depending on whether they're equal or not
    /// </summary>
    /// <param name="dtValue1">First Date</param>
    /// <param name="dtValue2">Second Date</param>
    /// <param name="MinResolution">Resolution to truncate the dates to</param>
    /// <returns>Same value as CompareTo, 1 if first date is after the second. 0 if they're equal. -1 if the second value is greater</returns>
    public static int DateCompare(DateTime dtValue1, DateTime dtValue2, DateUtils.DatePart MinResolution)
    {
      // Dates that are equal within the resolution compare as 0, so 10:05 and 10:55 are equal at
      // Hour.
      return DateUtils.DateTruncate(dtValue1, MinResolution).CompareTo(DateUtils.DateTruncate(dtValue2, MinResolution));
    }

    /// <summary>
    /// Like ToString, but will return Dash when datetime is null.
    /// </summary>
    public static string ToStringNZDash(DateTime dtIn, string sFormatSpec)
    {
      if (DG.DB.Utils.Basic.IsDateNull(dtIn))
        return DG.Utils.Conversion.General.Dashes;
      else
        return dtIn.ToString(sFormatSpec);
    }

    /// <summary>
    /// Returns number of months between two dates (If the dates are not within the same year the return difference is of the dates and the month*year difference)
    /// </summary>
    /// <param name="dtInitialDate">Initial Date of comparison</param>
    /// <param name="dtEndDate">Ending Date of the comparison</param>
    public static int MonthDiff(DateTime dtInitialDate, DateTime dtEndDate)
    {
      // Counts calendar months and ignores the day. The 31st of one month to the 1st of the next
      // is 1, while the 1st to the 31st of the same month is 0. The result is negative when
      // dtEndDate is earlier.
      return (dtEndDate.Month - dtInitialDate.Month) + 12 * (dtEndDate.Year - dtInitialDate.Year);
    }

    /// <summary>
    /// Determines if one date range overlaps with another
    /// </summary>
    /// <param name="dtStart1">Start Date of the first range to compare</param>
    /// <param name="dtEnd1">End Date of the first range to compare</param>
    /// <param name="dtStart2">Start Date of the second range to compare</param>
    /// <param name="dtEnd2">End Date of the seocnd range to compare</param>
    /// <param name="bInclusive">Specifies if the start and end of the dates can overlap exactly</param>
    /// <returns>True if date1's range overlaps with date2's, false if it does not overlap.</returns>
    public static bool DateRangesOverlap(DateTime dtStart1, DateTime dtEnd1, DateTime dtStart2, DateTime dtEnd2, bool bInclusive)
    {
      // An end date for which IsDateNull holds becomes SqlDateTime.MaxValue, which makes that
      // range open-ended. Start dates are used as given.
      dtEnd1 = DateNullToMax(dtEnd1);
      dtEnd2 = DateNullToMax(dtEnd2);

      if (bInclusive)
      {
        // Ranges that only touch, where one ends at the instant the other starts, overlap here but
        // not in the exclusive branch.
        return (dtStart1 <= dtEnd2) && (dtEnd1 >= dtStart2);
      }
      else
      {
        return (dtStart1 < dtEnd2) && (dtEnd1 > dtStart2);
      }
    }

    private static DateTime DateNullToMax(DateTime dt)
    {
      if (DG.DB.Utils.Basic.IsDateNull(dt))
        return System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
      return dt;
    }

    /// <summary>
    /// Allows an object to be passed in.
    /// Intent is to test things that aren't guaranteed to be strings.
    /// Will compare based on the ToString representation.
    /// </summary>
    public static bool IsDate(object oDate)
    {
      if (oDate == null)
        return false;
      if (oDate is DateTime)
        return true;
      return IsDate(oDate.ToString());
    }

    /// <summary>
    /// Equivelant functionality to VS6's IsDate functionality.
    /// </summary>
    public static bool IsDate(string sDate)
    {
      DateTime oResult;

      // Parses with the current culture, so the same text can pass on one machine and fail on
      // another. Null gives false.
      if (DateTime.TryParse(sDate, out oResult))
        return true;
      return false;
    }


    /// <summary>
    /// This allows us to abstract out the hoops we need to jump through to maniuplate date's using a string interval.
    /// </summary>
    /// <param name="sDateInterval">The interval in which to add dates, valid values are: "d", "y", "w", "yyyy", "m", "ww", "h", "n", "s", and "ldom"</param>
    /// <param name="iNumber">The number of intervals to add to the existing date</param>
    /// <param name="dtDateValue">The date to include the added interval time to</param>
    /// <returns>The date passed in with the added date</returns>
    public static DateTime DateAdd(string sDateInterval, int iNumber, DateTime dtDateValue)
    {
      // The codes are case-sensitive: "y" and "w" add days just like "d", "n" is minutes and "m"
      // is months. Any other code throws. AddMonths clamps the day, e.g. the 31st plus one month
      // lands on the 30th of a 30-day month.
      switch (sDateInterval)
      {
        case "d":
        case "y":
        case "w":
          dtDateValue = dtDateValue.AddDays(iNumber);
          break;

        case "yyyy":
          dtDateValue = dtDateValue.AddYears(iNumber);
          break;

        case "m":
          dtDateValue = dtDateValue.AddMonths(iNumber);
          break;

        case "ww":
          dtDateValue = dtDateValue.AddDays(iNumber * 7);
          break;

        case "h":
          dtDateValue = dtDateValue.AddHours(iNumber);
          break;

        case "n":
          dtDateValue = dtDateValue.AddMinutes(iNumber);
          break;

        case "s":
          dtDateValue = dtDateValue.AddSeconds(iNumber);
          break;

        case "ldom":
          // Moves by iNumber months, then to the last day of that month. The time is kept to the
          // second and milliseconds are dropped.
          dtDateValue = CalculateLastDayOfMonth(dtDateValue.AddMonths(iNumber));
          break;

        default:
          throw new Exception("Unhandled Date Interval.");
      }

      return dtDateValue;
    }

    /// <summary>
    /// Use this to return a given day of the month, but defaulting to the last day in the month if the day is set larger than the range. (optional offset included)
    /// </summary>
    /// <param name="iYear">Year for return date</param>
    /// <param name="iMonth">Month for return date.</param>
    /// <param name="iDay">Desired day; if a month happens to have less day in it, instead of rolling increment to the next month, it will return the last day in the month</param>
    /// <param name="iOffsetFromLastDay">Optional offset from last date; e.g. third-to-last</param>
    public static DateTime DateOrLastDayOfMonth(int iYear, int iMonth, int iDay, int iOffsetFromLastDay=0)
    {
      DateTime result = DG.DB.Utils.Basic.DateNull;
      // Day 30 in a 28-day February gives the 28th, and with iOffsetFromLastDay 2 any day above 26
      // gives the 26th. The result is at midnight, and a day below 1 throws.
      if (iDay > System.DateTime.DaysInMonth(iYear, iMonth) - iOffsetFromLastDay)
      {
        int iNewMonth = iMonth + 1;
        int iNewYear = iYear;
        if (iNewMonth > 12)
        {
          iNewYear++;
          iNewMonth = 1;
        }
        result = new DateTime(iNewYear, iNewMonth, 1).AddDays(-1 - iOffsetFromLastDay);
      }
      else
        result = new DateTime(iYear, iMonth, iDay);
      return result;
    }

    /// <summary>
    /// Returns the last day of the month of the date passed in, keeping its time of day
    /// </summary>
    public static DateTime CalculateLastDayOfMonth(DateTime dt)
    {
      // Adds one month to the 1st and subtracts one day; sub-second parts are not carried over.
      DateTime dtTemp = new DateTime(dt.Year, dt.Month, 1, dt.Hour, dt.Minute, dt.Second);
      dtTemp = dtTemp.AddMonths(1);
      dtTemp = dtTemp.AddDays(-1);
      return dtTemp;
    }

    /// <summary>
    /// Converts between minute counts and English text such as "2 Hours" or "1 Day 30 Minutes".
    /// </summary>
    public class TimespanHelper
    {
      private bool _bAllowZero;

      /// <summary>
      /// Gets the default values for the combo in a List.
      /// </summary>
      public List<string> GetDefaultsForCombo()
      {
        // Entries put two spaces between number and unit. "60 Minutes" and "1 Hour" both appear,
        // and both parse to 60.
        List<string> oResult = new List<string>
        {
          "None", 
          "1  " + _sMinute, 
          "3  " + _sMinutes, 
          "5  " + _sMinutes, 
          "10  " + _sMinutes, 
          "15  " + _sMinutes, 
          "20  " + _sMinutes, 
          "30  " + _sMinutes, 
          "45  " + _sMinutes, 
          "60  " + _sMinutes, 
          "1  " + _sHour, 
          "2  " + _sHours, 
          "3  " + _sHours, 
          "4  " + _sHours, 
          "8  " + _sHours,
          "1  " + _sDay, 
          "2  " + _sDays, 
          "3  " + _sDays, 
          "5  " + _sDays, 
          "7  " + _sDays 
        };
        return oResult;
      }

      /// <summary>
      /// Generates a dictionary (key/value pair) of default servert timeout values in minutes.
      /// </summary>
      public System.Collections.SortedList GetDefaultValuesForCombo()
      {
        // Keys are minutes and SortedList keeps them ordered. A duplicate key throws, so each
        // minute count appears only once.
        System.Collections.SortedList oResult = new System.Collections.SortedList
        {
          { 0, "None" }, 
          { 1, "1  " + _sMinute }, 
          { 3, "3  " + _sMinutes }, 
          { 5, "5  " + _sMinutes }, 
          {10, "10  " + _sMinutes }, 
          {15, "15  " + _sMinutes }, 
          {20, "20  " + _sMinutes }, 
          {30, "30  " + _sMinutes }, 
          {45, "45  " + _sMinutes }, 
          {60, "1  " + _sHour }, 
          { 2 * 60, "2  " + _sHours }, 
          { 3 * 60, "3  " + _sHours }, 
          { 4 * 60, "4  " + _sHours }, 
          { 8 * 60, "8  " + _sHours }, 
          {24 * 60, "1  " + _sDay }, 
          { 2 * 24 * 60, "2  " + _sDays }, 
          { 3 * 24 * 60, "3  " + _sDays }, 
          { 5 * 24 * 60, "5  " + _sDays }, 
          { 7 * 24 * 60, "7  " + _sDays }
        };
        return oResult;
      }

      private string _sMinute = "Minute";
      private string _sMinutes = "Minutes";
      private string _sHour = "Hour";
      private string _sHours = "Hours";
      private string _sDay = "Day";
      private string _sDays = "Days";

      public TimespanHelper(bool bAllowZero)
      {
        _bAllowZero = bAllowZero;
        _sMinute = "Minute";
        _sMinutes = "Minutes";
        _sHour = "Hour";
        _sHours = "Hours";
        _sDay = "Day";
        _sDays = "Days";
      }

      /// <summary>
      /// Searches for and returns the value or values up to the 
      /// </summary>
      private int _FindPosition(ref string sSpan, string sSingular, string sPlural)
      {
        // Special case for 0
        if (string.Compare(sSpan, "0", true) == 0 && _bAllowZero)
          sSpan = "0 "+_sMinutes;

        // Comparison strings are uppercase
        sSpan = sSpan.ToUpper();
        sSingular = sSingular.ToUpper();
        sPlural = sPlural.ToUpper();

        // Returns the position of the unit in the text, or -1. sSpan is left holding the digits
        // and spaces just before the unit, for the caller to trim and parse.
        int iResult = sSpan.IndexOf(sPlural);
        if (-1 == iResult)
          iResult = sSpan.IndexOf(sSingular);

        // When no full unit word is found, the unit's first letter is used instead, taking its
        // first occurrence anywhere. This makes "2h" and "12 H" give 2 and 12 for hours. Digits
        // are gathered right to left, skipping spaces once a digit is seen, then reversed.
        if (-1 == iResult)
        {
          string sChar = sSingular.Substring(0,1);
          iResult = sSpan.IndexOf(sChar);
          string sNumber = "";
          if (iResult != -1)
          {
            bool foundDigit = false;
            for (int i = iResult; i >= 0; --i)
            {
              if (foundDigit)
              {
                if (sSpan[i] != ' ')
                {
                  if (sSpan[i] < '0' || sSpan[i] > '9')
                    break;
                }
              }

              if (sSpan[i] >= '0' && sSpan[i] <= '9')
              {
                foundDigit = true;
                sNumber += sSpan[i].ToString();
              }
            }
          }
          if (sNumber.Length > 1)
            sNumber = DG.Utils.StringUtils.Reverse(sNumber);
          sSpan = sNumber;
          return iResult;
        }

        if (-1 == iResult)
        {
          sSpan = "";
          return iResult;
        }

        sSpan = sSpan.Substring(0, iResult);

        // Walks back from just before the unit over spaces and digits, e.g. "1 DAY 2 HOURS" with
        // HOUR keeps " 2 ".
        int iPos = iResult - 1;
        int iKeepLength = 0;

        while (iPos >= 0)
        {
          if (sSpan[iPos] != ' ')
          {
            if (sSpan[iPos] < '0' || sSpan[iPos] > '9')
              break;
          }
          iPos--;
          iKeepLength++;
        }

        sSpan = StringUtils.Right(sSpan, iKeepLength);
        return iResult;
      }

      /// <summary>
      /// Converts a timespan string into the total number of minutes.
      /// </summary>
      public int ParseToTotalMinutes(string sSpan)
      {
        // Each unit is searched in the original text independently and the results are summed, so
        // "1 Day 2 Hours 30 Minutes" gives 1440 + 120 + 30 = 1590. A number that doesn't parse
        // counts as 0.
        string sWorkSpan = sSpan;
        bool DateFound = false;
        bool hourFound = false;
        bool minuteFound = false;
        
        int LocPos = _FindPosition(ref sWorkSpan, _sDay, _sDays);
        int days = 0;
        if (-1 != LocPos)
        {
          DateFound = true;
          sWorkSpan = sWorkSpan.Trim();
          if (!int.TryParse(sWorkSpan, out days))
            days = 0;
        }

        sWorkSpan = sSpan;
        LocPos = _FindPosition(ref sWorkSpan, _sHour, _sHours);
        int hours = 0;
        if (-1 != LocPos)
        {
          hourFound = true;
          sWorkSpan = sWorkSpan.Trim();
          if (!int.TryParse(sWorkSpan, out hours))
            hours = 0;
        }

        sWorkSpan = sSpan;
        LocPos = _FindPosition(ref sWorkSpan, _sMinute, _sMinutes);
        int minutes = 0;
        if (-1 != LocPos)
        {
          minuteFound = true;
          sWorkSpan = sWorkSpan.Trim();
          if (!int.TryParse(sWorkSpan, out minutes))
            minutes = 0;
        }

        // Handles text with no unit at all. In "1.5"-style text, the first digit after the dot
        // picks a quarter hour (0→0, 1–2→15, 3–5→30, 6–9→45), so "2.25" gives 135. "1:30" gives
        // 90. A bare number of 10 or more is minutes and below 10 is hours, so "8" gives 480.
        // "None" also ends here and gives 0.
        if (!DateFound && !minuteFound && !hourFound)
        {
          sWorkSpan = sSpan;

          LocPos = sWorkSpan.IndexOf(".");
          if (-1 != LocPos)
          {
            string sHour = sWorkSpan.Substring(0, LocPos);
            string sMinute = sWorkSpan.Substring(LocPos + 1, 1);
            if (!int.TryParse(sHour, out hours))
              hours = 0;
            int iMinutes = 0;
            if (!int.TryParse(sMinute, out iMinutes))
              iMinutes = 0;
            minutes = iMinutes < 8 ? 45 : minutes;
            minutes = iMinutes < 6 ? 30 : minutes;
            minutes = iMinutes < 3 ? 15 : minutes;
            minutes = iMinutes >= 8 ? 45 : minutes;
            minutes = iMinutes == 0 ? 0 : minutes;
          }

          else if (-1 != (LocPos = sWorkSpan.IndexOf(":")))
          {
            string sHour = sWorkSpan.Substring(0, LocPos);
            string sMinute = sWorkSpan.Substring(LocPos + 1, System.Math.Min(2, sWorkSpan.Length - LocPos - 1));
            if (!int.TryParse(sHour, out hours))
              hours = 0;
            if (!int.TryParse(sMinute, out minutes))
              minutes = 0;
          }
          else
          {
            int i = 0;

            if (!int.TryParse(sWorkSpan, out i))
              i = 0;
            if (i >= 10)
              minutes = i;
            else
              hours = i;
          }
        }

        TimeSpan ts = new TimeSpan(days, hours, minutes, 0);
        return (int)ts.TotalMinutes;
      }
      /// <summary>
      /// Formats the timespan value, in minutes into a descriptive value.
      /// </summary>
      public string FormatFromTotalMinutes(int iTotalMinutes)
      {
        string sReturn = "";
        // Splits into days, hours and minutes with singular or plural labels and single spaces.
        // 1590 gives "1 Day 2 Hours 30 Minutes", and 60 gives "1 Hour". Zero gives "None" when
        // zero is allowed, otherwise an empty string.
        TimeSpan oTimeSpan = TimeSpan.FromMinutes(iTotalMinutes);
        int iDays = oTimeSpan.Days;
        int iHours = oTimeSpan.Hours;
        int iMinutes = oTimeSpan.Minutes;

        if (iDays != 0)
        {
          if (iDays == 1)
            sReturn = iDays.ToString() + " "+_sDay+" ";
          else
            sReturn = iDays.ToString() + " "+_sDays+" ";
        }
        if (iHours != 0)
        {
          if (iHours == 1)
            sReturn += iHours.ToString() + " "+_sHour+" ";
          else
            sReturn += iHours.ToString() + " "+_sHours+" ";
        }
        if (iMinutes != 0)
        {
          if (iMinutes == 1)
            sReturn += iMinutes.ToString() + " "+_sMinute+" ";
          else
            sReturn += iMinutes.ToString() + " "+_sMinutes+" ";
        }
        if (string.IsNullOrEmpty(sReturn))
        {
          if (_bAllowZero)
          {
            sReturn = "None";
            return sReturn;
          }
          else
            return "";
        }
        return sReturn.Trim();
      }
    }
  }
}
