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
        /// The en-US culture, the one DG.Resources.Global keeps.
        /// </summary>
        public static CultureInfo enUSCulture
        {
            get { return DG.Resources.Global.enUSCulture; }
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
