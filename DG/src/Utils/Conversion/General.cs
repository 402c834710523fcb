using System.Globalization;

namespace DG.Utils.Conversion
{
    public static class General
    {
        /// <summary>
        /// Shown in place of an empty (null) value.
        /// </summary>
        public const string Dashes = "--";

        /// <summary>
        /// A writable copy of the en-US culture that DG.Resources.Global keeps; each caller gets its own.
        /// </summary>
        public static CultureInfo enUSCulture
        {
            get { return (CultureInfo)DG.Resources.Global.enUSCulture.Clone(); }
        }

        /// <summary>
        /// A number is true when not 0; text is true when it reads True, T, Yes or Y (any case).
        /// </summary>
        public static bool ConvertToBool(string sValue)
        {
            string s = (sValue ?? "").Trim().ToUpperInvariant();
            double d;
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                return d != 0;
            return s == "TRUE" || s == "T" || s == "YES" || s == "Y";
        }
    }
}
