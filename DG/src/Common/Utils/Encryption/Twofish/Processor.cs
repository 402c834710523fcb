using System;

namespace DG.Common.Utils.Encryption.Twofish
{
    /// <summary>
    /// Twofish text-to-hex processing behind DG.Utils.CoProcess. Its key is not part of this
    /// source, so the processing stays behind it: each call refuses.
    /// </summary>
    public class Processor
    {
        private static NotSupportedException KeyMissing()
        {
            return new NotSupportedException("The Twofish processing key is not part of this build.");
        }

        public string ProcessStringToHexString(string sInput)
        {
            throw KeyMissing();
        }

        public string DeprocessHexString(string sInput)
        {
            throw KeyMissing();
        }

        public string SfDeprocessHexString(string sInput)
        {
            throw KeyMissing();
        }
    }
}
