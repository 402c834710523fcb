/*
 * Re-indents JSON text in one pass using only a depth counter and an in-string flag, without
 * parsing it, so malformed input is laid out rather than rejected.
 */
using System.Text;

namespace DG.Common.Utils.JSON
{
    public static class JsonFormatter
    {
        private const string INDENT = "    ";

        /// <summary>
        /// Lays compact JSON text out one member per line, indented by depth. Text inside strings
        /// is copied as it is.
        /// </summary>
        public static string Format(string sJson)
        {
            StringBuilder sb = new StringBuilder();
            int iDepth = 0;
            bool bInString = false;
            for (int i = 0; i < sJson.Length; i++)
            {
                char c = sJson[i];
                // Inside a string every character is copied, and a backslash copies the next
                // character too, so an escaped quote such as \" does not end the string.
                if (bInString)
                {
                    sb.Append(c);
                    if (c == '\\' && i + 1 < sJson.Length)
                        sb.Append(sJson[++i]);
                    else if (c == '"')
                        bInString = false;
                    continue;
                }
                switch (c)
                {
                    case '"':
                        bInString = true;
                        sb.Append(c);
                        break;
                    case '{':
                    case '[':
                        sb.Append(c).AppendLine().Append(Indent(++iDepth));
                        break;
                    case '}':
                    case ']':
                        sb.AppendLine().Append(Indent(--iDepth)).Append(c);
                        break;
                    case ',':
                        sb.Append(c).AppendLine().Append(Indent(iDepth));
                        break;
                    case ':':
                        sb.Append(": ");
                        break;
                    default:
                        // Whitespace outside strings is dropped, so already indented input is laid
                        // out again. For example {"a":1} becomes {, a newline, four spaces, "a":
                        // 1, a newline and }.
                        if (!char.IsWhiteSpace(c))
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        private static string Indent(int iDepth)
        {
            // Clamped at zero, so extra closing brackets give no indent rather than an exception
            // from a negative repeat count.
            return new StringBuilder().Insert(0, INDENT, System.Math.Max(iDepth, 0)).ToString();
        }
    }
}
