/*
 * Encodes and decodes Base64 by hand on a shared bit buffer: _arWorking holds the bytes and
 * _lTotalBits marks the current bit position. ReadBitsAsInt advances that position while encoding,
 * and WriteBitsAsInt advances it while decoding. Each public call runs Reset first, so no state
 * carries over between calls and one instance serves one call at a time. Strings become bytes by
 * casting each char to one byte, and bytes become chars again on the way back.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DG.Utils.Obsolete
{

    [ProgIdAttribute("CoBase64_NET.CoBase64")]
    public class CoBase64 
    {
        private const string ME_NAME = "CoBase64";

        private byte[] _arWorking;
        private int _lChunkSize;
        private int _lTotalBits;
        private int _lLastBitLen;

        /// <summary>
        /// Index n holds the character for the 6-bit value n, and Decode builds its reverse map
        /// from this string.
        /// </summary>
        private const string _sBase64Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

        private void Reset()
        {
            _arWorking = new byte[1];
            _lChunkSize = 6;
            _lTotalBits = 0;
            _lLastBitLen = 0;
        }

        public string Encode(string szEncoding)
        {
            StringBuilder sConverted = new StringBuilder();
            sConverted.Append(string.Empty);
            int nValue = 0;
            sConverted = new StringBuilder("");
            Reset();
            if ((szEncoding.Length == 0))
            {
                return sConverted.ToString();
            }
            _arWorking = StringToBinary(szEncoding, true);
            // Trace for A (65): the first read gives 16, the second gives 16 from 2 real bits
            // padded with zeros, and the third stops with _lLastBitLen 0. That produces QQ, which
            // the padding loop turns into QQ==.
            nValue = ReadBitsAsInt();
            while ((_lLastBitLen > 0))
            {
                sConverted.Append(_sBase64Alphabet[nValue]);
                nValue = this.ReadBitsAsInt();
            }
            while ((sConverted.ToString().Length % 4) != 0)
            {
                sConverted.Append("=");
            }
            return sConverted.ToString();

        }

        public string Decode(string szDecoding)
        {
            int sChar;
            int nVal;
            int[] nMap = new int[257];

            if ((szDecoding.Length == 0))
            {
                return "";
            }

            // Padding is dropped up front, so only the bit count decides how many bytes come out.
            szDecoding = szDecoding.Replace("=", "");
            Reset();
            // The buffer is presized to about three quarters of the input length plus one, and
            // WriteBitsAsInt grows it if that is too small.
            _arWorking = new byte[(Convert.ToInt32((szDecoding.Length - (szDecoding.Length * 2 / 8d))) + 1)];

            // -2 marks an invalid character, and any such character makes Decode return an empty
            // string. Entries set to -1 are skipped without writing bits.
            for (int i = 0; (i <= 256); i++)
            {
                nMap[i] = -2;
            }

            for (int i = 0; (i <= 63); i++)
            {
                // Each letter is registered with its high bit both clear and set, and input chars
                // are masked to 7 bits, so a char that differs only in bit 7 decodes the same.
                nMap[_sBase64Alphabet[i] & 127] = i;
                nMap[_sBase64Alphabet[i] | 128] = i;
            }

            nMap[61] = -1;
            nMap[189] = -1;

            for (int i = 0; (i <= (szDecoding.Length - 1)); i++)
            {
                sChar = szDecoding[i];
                nVal = nMap[(sChar & 127)];
                if ((nVal < -1))
                {
                    return "";
                }
                if ((nVal >= 0))
                {
                    this.WriteBitsAsInt((nVal & 63));
                }
            }
            // Only whole bytes are kept and leftover bits are dropped: QQ gives 12 bits, which is
            // one byte, 65, so the result is A.
            byte[] array = new byte[((int)Floor((_lTotalBits / 8d)))];
            Array.Copy(_arWorking, array, System.Math.Min(_arWorking.Length, array.Length));
            _arWorking = array;
            return BinaryToString(_arWorking);
        }

        /// <summary>
        /// Writes a 6-bit value at bit position _lTotalBits. If the value starts at bit 0 to 2 of a
        /// byte, it fits in that byte after a left shift of 2 minus the offset. Otherwise its top
        /// bits fill the low end of this byte and the rest go to the top of the next byte; at bit
        /// 6, for example, the top 2 bits end this byte and the low 4 start the next.
        /// </summary>
        private void WriteBitsAsInt(int nBits)
        {
            int nBitsShift = 0;
            int lByteNbr = 0;
            int lBitNbr = 0;

            lByteNbr = (int)Floor(_lTotalBits / 8d);
            lBitNbr = _lTotalBits % 8;
            if (lByteNbr > _arWorking.GetUpperBound(0))
            {
                byte[] array = new byte[(lByteNbr + 1)];
                Array.Copy(_arWorking, array, System.Math.Min(_arWorking.Length, array.Length));
                _arWorking = array;
            }
            nBitsShift = lBitNbr - 2;
            if ((nBitsShift <= 0))
            {
                _arWorking[lByteNbr] = (byte)(_arWorking[lByteNbr] | LShift((byte)nBits, -nBitsShift));
            }
            else
            {
                _arWorking[lByteNbr] = (byte)(_arWorking[lByteNbr] | RShift((byte)nBits, nBitsShift));
                if (((lByteNbr + 1) > _arWorking.GetUpperBound(0)))
                {
                    byte[] array = new byte[(lByteNbr + 2)];
                    Array.Copy(_arWorking, array, System.Math.Min(_arWorking.Length, array.Length));
                    _arWorking = array;
                }
                _arWorking[(lByteNbr + 1)] = (byte)(_arWorking[(lByteNbr + 1)] | LShift(((byte)nBits), (8 - nBitsShift)));
            }
            _lTotalBits = (_lTotalBits + 6);
        }

        /// <summary>
        /// Reads the next 6 bits from _lTotalBits and records in _lLastBitLen how many bits it
        /// consumed; a value of 0 means the buffer is used up and ends Encode's loop. A group that
        /// spans two bytes takes its low bits from the top of the next byte. At the last byte the
        /// missing bits are zero and fewer than 6 bits are counted, so the following call returns
        /// 0.
        /// </summary>
        private int ReadBitsAsInt()
        {
            int nReturn = 0;
            int lByteNbr = 0;
            int lBitNbr = 0;
            int lOffsetBits = 0;
            nReturn = 0;
            lByteNbr = (int)Floor(_lTotalBits / 8d);
            lBitNbr = _lTotalBits % 8;
            _lLastBitLen = 0;
            if ((lByteNbr <= _arWorking.GetUpperBound(0)))
            {
                nReturn = ((int)RShift(LShift(_arWorking[lByteNbr], lBitNbr), 2));
            }
            else
            {
                return 0;
            }
            lOffsetBits = 0;

            if (((8 - lBitNbr) > 6))
            {
                lOffsetBits = ((8 - lBitNbr) % 6);
            }
            _lLastBitLen = (8 - lBitNbr - lOffsetBits);
            if ((_lLastBitLen < _lChunkSize))
            {
                if (((lByteNbr + 1) <= _arWorking.GetUpperBound(0)))
                {
                    nReturn = (nReturn | RShift(_arWorking[(lByteNbr + 1)], (8 - (6 - _lLastBitLen))));
                    _lLastBitLen = 6;
                }
                else
                {
                    nReturn = (nReturn | RShift(0, (8 - (6 - _lLastBitLen))));
                }
            }
            _lTotalBits = (_lTotalBits + _lLastBitLen);
            return nReturn;
        }

        /// <summary>
        /// Shifts left by multiplying by 2 to the power nDigits and keeps the low 8 bits; RShift
        /// divides instead of multiplying.
        /// </summary>
        private byte LShift(byte nBits, int nDigits)
        {
            return ((byte)(Floor(((double)nBits) * ((int)System.Math.Pow(2, nDigits))) & 255));
        }

        private byte RShift(byte nBits, int nDigits)
        {
            return ((byte)(Floor((((double)nBits) / ((int)System.Math.Pow(2, nDigits)))) & 255));
        }

        /// <summary>
        /// Subtracting just under one half and then rounding to nearest gives the floor for the
        /// non-negative quotients passed here.
        /// </summary>
        private int Floor(double dblInput)
        {
            return Convert.ToInt32(System.Math.Round(Convert.ToDouble(dblInput - 0.4999999999999), 0));
        }

        private string BinaryToString(byte[] AR)
        {
            StringBuilder sOutputString = new StringBuilder();
            sOutputString.Append(string.Empty);
            foreach (byte by in AR)
            {
                sOutputString.Append((char)by);
            }
            return sOutputString.ToString();
        }

        private byte[] StringToBinary(string strInput, bool bRemoveNullTerminator)
        {
            byte[] arReturn = new byte[0];

            if ((strInput.Length == 0))
            {
                arReturn = new byte[0];
                return arReturn;
            }
            if (bRemoveNullTerminator)
            {
                // Null characters are removed before conversion, so they never reach the encoded
                // output.
                strInput = strInput.Replace("\0", "");
            }

            arReturn = new byte[strInput.Length];
            for (int nCounter = 0; (nCounter <= (strInput.Length - 1)); nCounter++)
            {
                arReturn[nCounter] = (byte)strInput[nCounter];
            }
            return arReturn;
        }
        private byte[] StringToBinary(string strInput)
        {
            return StringToBinary(strInput, false);
        }
    }
}
