using System;
using DG.Common.Utils.Encryption.Twofish;
using System.Runtime.InteropServices;

namespace DG.Utils
{
  [ProgId("CoProcess_NET.CoProcess")]
  public class CoProcess
  {
    /// <summary>
    /// Single Method that will be called to actually process data. 
    /// </summary>
    public string process(string strInput)
    {
      return new Processor().ProcessStringToHexString(strInput);
    }

    /// <summary>
    /// Complementary Method that will decode the data encoded for us.
    /// </summary>
    public string DeProcess(string strInput)
    {
      // Trailing spaces are removed from the decoded text, so input that ended in spaces doesn't
      // come back unchanged.
      return new Processor().DeprocessHexString(strInput).TrimEnd(' ');
    }

    /// <summary>
    /// Decodes data that was encoded with special (UTF) formatting.
    /// </summary>
    public string SfDeProcess(string strInput)
    {
      // Unlike DeProcess, the result is not trimmed.
      return new Processor().SfDeprocessHexString(strInput);
    }

    /// <summary>
    /// Converts a byte array into a hexadecimal string.
    /// </summary>
    private string BinaryToHexString(byte[] AR)
    {
      string tmpstr = string.Empty;
      int replyint = 0;
      // Bytes are taken from last to first and each digit is prepended, so the text follows array
      // order, high nibble first. {0x1F, 0xA0} gives "0x1FA0", and an empty array gives "0x".
      int iUpperBound = AR.GetUpperBound(0);     // return the last array position

      tmpstr = "";
      if (iUpperBound >= 0)                         // If there is something there, not empty
      {
        for (int x = iUpperBound; x >= 0; x--)
        {

          // Take the low 4 bits
          replyint = (int)((AR[x] & 0xF) > 0 ? System.Math.Floor((decimal)(AR[x] & 0xF)) : System.Math.Ceiling((decimal)(AR[x] & 0xF)));
          tmpstr = "0123456789ABCDEF"[replyint].ToString() + tmpstr;

          // Shift to get other 4 bits (do not need mask)
          replyint = (int)(AR[x] / 16 > 0 ? System.Math.Floor((decimal)(AR[x] / 16)) : System.Math.Ceiling((decimal)(AR[x] / 16)));
          tmpstr = "0123456789ABCDEF"[replyint].ToString() + tmpstr;
        }
      }

      return "0x" + tmpstr;
    }
  }
}
