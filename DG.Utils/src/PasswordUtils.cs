using System.Text;
using System;
using DG.Utils;

namespace DG.Utils
{
	public class PasswordUtils
	{
		private const string ME_NAME = "PasswordUtils";

 
		private const string PASSSYMB = "#,$,%,&";
		private static string _sPASSREQ;
		/// <summary>
		/// Built once from the resource text plus the symbol list. It is fetched again only if that
		/// result was empty.
		/// </summary>
		public static string PASSREQ
		{
			get
			{
				if(String.IsNullOrEmpty(_sPASSREQ))
				{
					_sPASSREQ = Resources.Strings.StringGet(ME_NAME, "PasswordRequirements") + PASSSYMB;
				}
				return _sPASSREQ;
			}		
		}

		// This class generates random passwords and pushes them through the generate passwords methods.

		/// <summary>
		/// Tests passwords.
		/// </summary>
		public static void TestPasswords(int iterations)
		{
			
				int count = 0;
				while (count++ < iterations)
				{				
					ValidatePwd(GenerateTestingPassword());
				}				
			
		}		

		/// <summary>
		/// Generates a test password for us to use to break.
		/// </summary>
		/// <returns></returns>
		private static string GenerateTestingPassword()
		{
			// A new Random per call is seeded from the clock, so calls made in quick succession
			// can yield the same password.
			Random ch = new Random();

			// The length of our massive password can't exceed 128 and no less than 8.
			int iRandomLength = ch.Next() % 120 + 8;
			StringBuilder sb = new StringBuilder();
			int iReqMask = 0;
			bool hasMetAll = false;
			// continue producing characters until we randomly get all 4 requirement characters and the length is long enough.
			while(!hasMetAll| sb.Length < iRandomLength)
			{
				char passChar;
				// pick a random character class and append a character from it
				switch(ch.Next() % 4 )
				{
					case 0:
				passChar = (char)(ch.Next() % 10 + '0');
						sb.Append(passChar);
						iReqMask |= 0x01;
						break;
					case 1:
				passChar = (char)(ch.Next() % 26 + 'A');
				sb.Append(passChar);
				iReqMask |= 0x02;
				break;
				case 2:
						passChar = (char)(ch.Next() % 26 + 'a');
				sb.Append(passChar);
				iReqMask |= 0x04;
				break;
				// '#' plus 0 to 3 gives '#', '$', '%' or '&', the same set as PASSSYMB and the
				// range CharacterOK accepts.
				case 3: passChar = (char)(ch.Next() % 4 + '#');
				sb.Append(passChar);
				iReqMask |= 0x08;
				break;
				}				
				// Bits are 1 for digit, 2 for upper case, 4 for lower case and 8 for symbol. The
				// values 7, 11, 13, 14 and 15 are exactly the masks with at least three of the
				// four classes.
				if (iReqMask > 12 || iReqMask == 11 || iReqMask == 7)
				{
					hasMetAll = true;
				}
			}
			return sb.ToString();
		}
		
		
		/// <summary>
		/// ValidatePwd 
		/// determines if our password conforms to minimum security standards
		/// built to conform with active directory requirements
		/// </summary>
		public static bool ValidatePwd(string sPwd)
		{
			bool retval = false;
			bool HaveMetAll;
			int iReqMask = 0;
			// to take advantage of the powerful list based tracking mechanism
			// using a list requires zero based counting.
			byte[] result = null;
			int iResultCounter; //lower bound
			int iResultCount;	//upper bound
			int szPwd = sPwd.Length;
			// this converts the input from strings into char or byte array
			// to permit easier selection
			result = System.Text.Encoding.Unicode.GetBytes(sPwd);

			// problems can occur when the length is too small or too large
			if ( szPwd > 7 && szPwd <129)
			{
				iResultCounter = 0;
				// divide the length of the array by two 
				// because it was declared as a char, the actual
				// length of the input string is result.length / 2
				// though counters start zero counting, the end result
				// must always be offset -1 because of the difference in
				// array length and string length, combining the -1 and the division
				// by two we end up with (szPwd -1) * 2
				iResultCount = (szPwd -1) * 2;
				while (iResultCounter <= iResultCount) 
				{
					if (! CharacterOK(result[iResultCounter] | (result[iResultCounter + 1] << 8), ref iReqMask, out HaveMetAll))
					{
						// A rejected character gives false even if three classes were already met
						// earlier.
						retval = false;	 // immediately disqualify invalid characters
						break;
					}
					else if (HaveMetAll)
					{
						retval = true;
					}					
					iResultCounter += 2;
				}
			}

			return retval;

		}

		/// <summary>
		/// Procedure to thoroughly evaluate character
		/// </summary>
		/// <param name="B"></param>
		/// <returns></returns>
		private static bool CharacterOK(int B, ref int iReqMask, out bool HaveMetAll)
		{
			bool retval = false;
			HaveMetAll = false;
			// Pull the decimal Unicode into binary
			// The initial 128 characters match up to ASCII
			retval = true;

			// numbers represent 1s place in bit mask
			if (B > 47 && B < 58)
			{
				iReqMask |= 0x01;
			}
				// caps represent 2s place in bit mask
			else if (B > 64 && B < 91)
			{
				iReqMask |= 0x02;
			}
				// lc represent 4s place in bit mask
			else if (B > 96 && B < 123)
			{
				iReqMask |= 0x04;
			}
				// symbols represent 8s place in bit mask
			else if (B > 34 && B < 39)
			{
				iReqMask |= 0x08;
			}
				// anything else is NOT acceptable
			else
			{
				retval = false;
			}

			// masks above 12, or equal to 11 or 7, set HaveMetAll to true.
			if (iReqMask > 12 || iReqMask == 11 || iReqMask == 7)
			{
				HaveMetAll = true;
			}
			return retval;
		}
	}
}
