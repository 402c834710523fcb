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
            int i;
            float fR;
            short iInt, iOldInt, iKey, iAscNow, iAscNext;
            byte[] bKey = System.Text.ASCIIEncoding.ASCII.GetBytes(sKeyValue);
            byte[] bText = null;
            byte[] bVal = new byte[sTextValue.Length];
            string sRV;

            if ((iEncType != 0) && (!bEncrypting))
            {
                bText = System.Convert.FromBase64String(sTextValue);
            }
            else
            {
                bText = System.Text.ASCIIEncoding.ASCII.GetBytes(sTextValue);
            }

            iOldInt = 42;
            iAscNext = 0;
            iAscNow = (short)sKeyValue.Length;
            for (i = 0; i < bText.GetLength(0); i++)
            {
                iInt = bText[i];
                iKey = bKey[iAscNext];

                fR = i + 1;
                double iR = Math.Round((double)(fR / 3f));
                short iRRemain = (short)(iR % 255);

                iInt = (short)(iInt ^ iKey ^ iOldInt ^ iRRemain);
                bVal.SetValue((byte)iInt, i);

                if (bEncrypting)
                {
                    iOldInt = bText[i];
                }
                else
                {
                    iOldInt = iInt;
                }

                iAscNext++;

                if (iAscNext == iAscNow)
                {
                    iAscNext = 0;
                }
            }

            if (((iEncType != 0) & bEncrypting))
            {
                sRV = System.Convert.ToBase64String(bVal);
            }
            else
            {
                //ascii decode and remove nulls so strings show correctly
                sRV = System.Text.ASCIIEncoding.ASCII.GetString(bVal);
                sRV = sRV.Replace("\0", "");
            }
            return sRV;
        }


    }


}
