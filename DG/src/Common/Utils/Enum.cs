namespace DG.Common.Utils
{
    public static class Enum
    {
        /// <summary>
        /// True when every bit of flag is set in value.
        /// </summary>
        public static bool HasFlag(System.Enum value, System.Enum flag)
        {
            return value.HasFlag(flag);
        }
    }
}
