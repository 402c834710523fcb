using System;
using System.Text;

namespace DG.Common.Utils.Encryption
{
    /// <summary>
    /// The older encodings kept for values stored by earlier versions.
    /// </summary>
    public static class Legacy
    {
        /// <summary>
        /// The mangled key literals stay hidden in this source: no decoder for them is written
        /// here, so whatever needs such a key stays behind it.
        /// </summary>
        public static string UnMangle(string sMangled)
        {
            throw new NotSupportedException("The mangled key stays hidden; it is not decoded in this build.");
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
