/*
 * Managed structs shaped like the Win32 time structures, filled from DateTime and TimeZone.
 * SYSTEMTIME loads its fields from a DateTime and converts them to a FILETIME, FILETIME orders two
 * such values, and TIME_ZONE_INFORMATION works out biases in minutes from the current zone.
 */
using System;
using System.Runtime.InteropServices;

namespace DG.Utils.operatingsystem.WinBL
{
	public struct SYSTEMTIME
	{
		public int wYear;
		public int wMonth;
		public int wDayOfWeek;
		public int wDay;
		public int wHour;
		public int wMinute;
		public int wSecond;
		public int wMilliseconds;

		private DateTime GetDateTime()
		{
			// The fields must form a valid date first, because the DateTime constructor throws
			// otherwise; a default struct has year 0. wDayOfWeek is ignored.
			return new DateTime(this.wYear, this.wMonth, this.wDay, this.wHour, this.wMinute, this.wSecond, this.wMilliseconds);
		}
		public void LoadDateTime(DateTime dt)
		{
			this.wYear = dt.Year;
			this.wMonth = dt.Month;
			this.wDayOfWeek = (int)dt.DayOfWeek;
			this.wDay = dt.Day;
			this.wHour = dt.Hour;
			this.wMinute = dt.Minute;
			this.wSecond = dt.Second;
			this.wMilliseconds = dt.Millisecond;
		}
		public void GetLocalTime()
		{
			LoadDateTime(DateTime.Now);	
		}

		public void GetSystemTime()
		{
			LoadDateTime(DateTime.UtcNow);
		}

		// FILETIME is returned in ticks because it is a long.
		public int GetFileTime(ref FILETIME ft)
		{
			DateTime dt = this.GetDateTime();
			long lowbits = dt.ToFileTime();

			// lowbits holds the full 64-bit file time. Masking keeps the low half and shifting
			// takes the high half, so 0x100000005 splits into 5 and 1.
			ft.dwLowDateTime = unchecked((int)(lowbits & 0xFFFFFFFFL));
			ft.dwHighDateTime = (int)(lowbits >> 32);

			// Only the low 32 bits are returned.
			return (int)lowbits;
		}

	}

	public struct FILETIME
	{
		public int dwLowDateTime;
		public int dwHighDateTime;

		/// <summary>
		/// Compares the high parts first and uses the low parts only on a tie, comparing the low
		/// parts as unsigned values.
		/// </summary>
		public int CompareFileTime(ref FILETIME ft)
		{
			// High halves compare as signed ints. Low halves are cast to uint, so a low half of -1
			// ranks above 5 as 4294967295.
			int retval = this.dwHighDateTime.CompareTo(ft.dwHighDateTime);
			
				if (retval == 0)
					retval = unchecked((uint)this.dwLowDateTime).CompareTo(unchecked((uint)ft.dwLowDateTime));
				
				return retval;
		}
	}

	public struct TIME_ZONE_INFORMATION
	{
		public int Bias;
		public int[] StandardName;
		public SYSTEMTIME StandardDate;
		public int StandardBias;
		public int[] DaylightName;
		public SYSTEMTIME DaylightDate;
		public int DaylightBias;

		public void Initialize()
		{
			// GetTimeZoneInformation replaces these arrays with ones sized to each name's length.
			this.StandardName = new int[32];
			this.DaylightName = new int[32];
		}
        
		private int[] StringTointArray(string value)
		{
			int[] iarr = new int[value.Length];

			for (int i = 0; i < value.Length; i++)
			{
				iarr[i] = (int)value[i];
			}

			return iarr;
		}
		public int GetTimeZoneInformation()
		{
			System.TimeZone t = System.TimeZone.CurrentTimeZone;

			// UTC minus local time in minutes, so a zone at UTC-5 gives 300.
			this.Bias = (int)System.Math.Round(DateTime.UtcNow.Subtract(DateTime.Now).TotalMinutes);


            this.StandardName = StringTointArray(t.StandardName);
			// StandardDate is loaded from the end of this year's daylight period, and DaylightDate
			// from its start.
			this.StandardDate.LoadDateTime(t.GetDaylightChanges(DateTime.Now.Year).End);

			this.DaylightName = StringTointArray(t.DaylightName);
			this.DaylightDate.LoadDateTime(t.GetDaylightChanges(DateTime.Now.Year).Start);

			if (t.IsDaylightSavingTime(DateTime.Now))
			{
				this.DaylightBias = (int)System.Math.Round(DateTime.UtcNow.Subtract(DateTime.Now).TotalMinutes);
				// Both biases are full offsets. At UTC-4 during daylight time with a 60-minute
				// delta, DaylightBias is 240 and StandardBias is 300; the other branch derives the
				// pair from the standard offset and returns 1.
				this.StandardBias = this.DaylightBias + (int)System.Math.Round(t.GetDaylightChanges(DateTime.Now.Year).Delta.TotalMinutes);
				return Consts.TIME_ZONE_ID_DAYLIGHT;
			}
			else 
			{
				this.StandardBias = (int)System.Math.Round(DateTime.UtcNow.Subtract(DateTime.Now).TotalMinutes);
				this.DaylightBias = this.StandardBias - (int)System.Math.Round(t.GetDaylightChanges(DateTime.Now.Year).Delta.TotalMinutes);
				return 1;
			}
			
		}

	}

}
