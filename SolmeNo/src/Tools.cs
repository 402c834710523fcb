/*
 * Holds key-name constants, a routine that restores characters by bit masking, and a pass-through
 * to the library's legacy SimpleCrypt.
 */
using System;
using System.Text;

namespace SolmeNo
{
    internal class Tools
    {
        public const int CurrentEncType = 1;
        public const string EXECPWDKY = "executivepwd";
        public const string RDPWDKY = "readonlypwd";
        public const string COEXECUSER = "coexecutive";
        public const string TOOL = "ÅäòÞòt\u00A0ÆáÜ§è\u00A0ÞðÊî@ôÐå@óàåÆéÌéÊä@æÒìÊ.";
        /// <summary>
        /// Every '.' is kept. Other characters at even indexes keep their low seven bits, and those
        /// at odd indexes are shifted right one bit first, so 0xC1 gives 0x41 at index 0 and 0x60
        /// at index 1.
        /// </summary>
        public static string UnMangle(string sMangled)
        {
            int iLen = sMangled.Length;
            char[] ca = sMangled.ToCharArray();
            char[] cv = new char[iLen];

            for (int i = 0; i < iLen; i++)
            {
                if (ca[i] != '.')
                {
                    if (((i + 1) % 2) == 1)
                        cv[i] = (char)((int)ca[i] & 0x7F);
                    else
                        cv[i] = (char)(((int)ca[i] >> 1) & 0x7F);
                }
                else
                    cv[i] = ca[i];
            }

            return new string(cv);
        }

        public static string SimpleCrypt(int iEncType, string sTextValue, string sKeyValue, bool bEncrypting)
        {
            // Forwards all four arguments unchanged.
            return DG.Common.Utils.Encryption.Legacy.SimpleCrypt(iEncType, sTextValue, sKeyValue, bEncrypting);
        }


    }


}
