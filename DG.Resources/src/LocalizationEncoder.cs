/*
 * Converts between escape sequences written as literal backslash text and named entity tokens.
 * Encode replaces each SpecialChars entry with its token, Decode turns tokens into the real
 * control characters or punctuation, and StripCharTags deletes tokens outright. The order of
 * SpecialChars matters: "\r\n" is tried before "\n" and "\r", so the pair becomes a single token.
 */
using System;
using System.Collections.Generic;

namespace DG.Resources
{
    public class LocalizationEncoder
    {
        #region Private Constants
        private const string ESCAPE_CHAR = "\\";
        private const string NEW_LINE = "\\n";
        private const string RETURN = "\\r";
        private const string CARRIAGE_RETURN = "\\r\\n";
        /// <summary>
        /// This constant has a token in both switches but is not in SpecialChars, so no public
        /// method touches '&amp;' or "&amp;amp;".
        /// </summary>
        private const string AMPERSAND = "&";
        private const string DOUBLE_QUOTE = "\\\"";
        private const string SINGLE_QUOTE = "\\'";
        /// <summary>
        /// Unlike the other entries, this is a bare '?', so Encode turns every question mark into a
        /// token.
        /// </summary>
        private const string QUESTION_MARK = "?";
        private const string TAB = "\\t";

        #endregion Private Constants

        #region Public Methods

        public static string Encode(string sInput)
        {
            foreach (string s in SpecialChars)
            {
                sInput = sInput.Replace(s, GetSpecialCode(s));
            }
            return sInput;
        }

        public static string Decode(string sInput)
        {
            foreach (string s in SpecialChars)
            {
                // CARRIAGE_RETURN is processed first and shares "&newline;" with NEW_LINE, so
                // every "&newline;" decodes to CRLF. Example: Encode of "a\nb" as literal text
                // gives "a&newline;b", and Decode then gives "a", CR, LF, "b".
                sInput = sInput.Replace(GetSpecialCode(s), GetOriginalCode(s));
            }
            return sInput;
        }

        public static string StripCharTags(string sInput)
        {
            foreach (string s in SpecialChars)
            {
                // Removes tokens only; literal escape sequences that were never encoded remain.
                sInput = sInput.Replace(GetSpecialCode(s), String.Empty);
            }
            return sInput;
        }

        #endregion Public Methods

        #region Private Methods

        private static bool IsSpecialChar(String sChar)
        {
            foreach (string s in SpecialChars)
            {
                if (sChar == s)
                    return true;
            }
            return false;
        }

        private static string GetSpecialCode(string sInput)
        {
            switch (sInput)
            {
                case AMPERSAND:
                    return "&amp;";
                case NEW_LINE:
                    return "&newline;";  //custom and not already used
                case RETURN:
                    return "&return;";   //custom and not already used
                case DOUBLE_QUOTE:
                    return "&quot;";
                case SINGLE_QUOTE:
                    return "&rsquo;";
                case QUESTION_MARK:
                    return "&quest;";
                case CARRIAGE_RETURN:
                    return "&newline;";
                case TAB:
                    return "&tab;";
                default:
                    // Unreachable for every entry in SpecialChars.
                    return "&error;";  //should never get here
            }
        }

        private static string GetOriginalCode(string sInput)
        {
            switch (sInput)
            {
                case NEW_LINE:
                    return "\n";
                case RETURN:
                    return "\r";
                case CARRIAGE_RETURN:
                    return "\r\n";
                case AMPERSAND:
                    return "&";
                case DOUBLE_QUOTE:
                    return "\"";
                case SINGLE_QUOTE:
                    return "'";
                case QUESTION_MARK:
                    return "?";
                case TAB:
                    return "\t";
                default:
                    return "&error;";//should never get here
            }
        }

        #endregion Private Methods

        #region Private Properties

        private static List<String> SpecialChars
        {
            get
            {
                // A fresh list is built on each access. Its order sets replacement precedence in
                // all three public methods.
                return new List<string> { CARRIAGE_RETURN, NEW_LINE, DOUBLE_QUOTE, RETURN, SINGLE_QUOTE, QUESTION_MARK, TAB };
            }
        }

        #endregion Private Properties
    }
}
