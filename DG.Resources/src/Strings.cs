namespace DG.Resources
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Static lookup for display texts. Every cache here is a plain static dictionary with no
    /// locking, so all lookups are expected on one thread.
    /// </summary>
    public class Strings
    {
        private static Assembly __Assembly;
        /// <summary>
        /// Culture objects created so far, keyed by the hyphenated culture name.
        /// </summary>
        private static Dictionary<string, CultureInfo> _SpecificCultures = new Dictionary<string, CultureInfo>();
        private static Dictionary<string, string> _dctMissingKeys = new Dictionary<string, string>();
        private static bool _bDisableDefaultMnemonics = false;
        private static string _sCustomStringPath = "";
        /// <summary>
        /// Null means the custom string file for the current culture has not been read yet.
        /// CustomGetString loads it on the first lookup. ResetRM clears it on a culture change, so
        /// the file for the new culture is read on the next lookup.
        /// </summary>
        private static List<string> _lstParentStrings = null;
        private static Dictionary<string, string> _dictGlobalStrings = null;
        private static Dictionary<string, ResourceManager> _dctCommonRM = new Dictionary<string, ResourceManager>();
        private static Dictionary<string, ResourceManager> _dctMessageRM = new Dictionary<string, ResourceManager>();
        private static Dictionary<string, ResourceManager> _dctErrorRM = new Dictionary<string, ResourceManager>();

        private enum ResourceLib
        {
            commonstrings,
            errorstrings,
            messagestrings
        }

        public static CultureInfo GetSpecificCulture(string sCultureID)
        {            
            // Underscore form such as "en_GB" is accepted and turned into "en-GB" before lookup
            // and caching, so both spellings share one cache entry.
            if (sCultureID.Contains("_"))
            {
                sCultureID = sCultureID.Replace("_", "-");
            }
            if (!_SpecificCultures.ContainsKey(sCultureID))
            {
                _SpecificCultures.Add(sCultureID, CultureInfo.CreateSpecificCulture(sCultureID));
            }

            return _SpecificCultures[sCultureID];
        }

        /// <summary>Specific culture for Thread.CurrentThread.CurrentCulture eg: en-US</summary>
        public static void ChangeResourceCulture(string sNewCultureID)
        {
            try
            {
                // The resource managers are warmed only when the culture really changed. Any
                // failure, such as an unknown culture name, is swallowed and the old culture
                // stays.
                if (Global.InternalResetCurrentResourceCulture(GetSpecificCulture(sNewCultureID)))
                {
                    ResetRM();
                }
            }
            catch
            {
            }
        }

        public static string ConvertStringToLocalizationKey(string sText)
        {
            Ops op;
            return ConvertStringToLocalizationKey(sText, out op);
        }

        /// <summary>
        /// Builds a key from the visible text and reports in ops how to rebuild its decoration. For
        /// example, "&amp;Save As..." gives ops AddDots and key "SaveAs". "Name:" gives
        /// StripMnemonic | AddColon and key "Name".
        /// </summary>
        public static string ConvertStringToLocalizationKey(string sText, out Ops ops)
        {
            ops = Ops.StripMnemonic;

            if (sText.Contains("&"))
            {
                // Text that already has a hotkey marker keeps it, so StripMnemonic is cleared.
                ops = ops & ~Ops.StripMnemonic;
            }

            if (sText.EndsWith("..."))
            {
                ops = ops | Ops.AddDots;
            }

            if (sText.EndsWith(":"))
            {
                ops = ops | Ops.AddColon;
            }

            if (sText.StartsWith(" *"))
            {
                ops = ops | Ops.AddRequiredTab;
            }

            // "&" and "..." are removed before "." so every dot goes. The list order only matters
            // for the flags found above, not for the result.
            string[] ss = { @"&", @"...", @":", @".", @"*", @"-", @"?", @",", @"/", @"(", @")", @"#", @"%", @">", @"<", @"'" };
            string sRetVal = sText;
            foreach (string s in ss)
            {
                sRetVal = sRetVal.Replace(s, "");
            }
            // Placeholders such as "@01" become spaces, so the words around them still split into
            // separate title-cased parts.
            sRetVal = Regex.Replace(sRetVal, @"\@[0-9]{2}", " ");
            sRetVal = SplitCamelCase(sRetVal);

            // Title casing uses en-US so the key does not depend on the current culture. For
            // example, "file name" becomes "FileName".
            return Global.enUSCulture.TextInfo.ToTitleCase(sRetVal).Replace(" ", "");
        }

        private static string SplitCamelCase(string candidateKey)
        {
            // A space goes before an upper-case letter followed by a lower-case one, or after a
            // lower-case one, except at the start. "saveAsHTML" becomes "save As HTML".
            return Regex.Replace(candidateKey, "(?<!^)([A-Z][a-z]|(?<=[a-z])[A-Z])", " $1",
                RegexOptions.Compiled).Trim();
        }

        public static string ProcessLocalizationCommandStrings(string sCommandStrings)
        {
            StringBuilder sRetVal = new StringBuilder(sCommandStrings);
            int index = sRetVal.ToString().IndexOf("[");
            int index2 = -1;
            while (index >= 0)
            {
                // Each "[...]" span is handed on whole. A "[" with no later "]" is left as it is.
                index2 = sRetVal.ToString().IndexOf("]", index);
                if (index2 > 0)
                {
                    string sCommandString = sRetVal.ToString().Substring(index, index2 - index + 1);
                    string sProcessedString = ProcessLocalizationCommandString(sCommandString);
                    if (!string.IsNullOrEmpty(sProcessedString))
                    {
                        // StringBuilder.Replace changes every copy of the same command in the text
                        // at once.
                        sRetVal.Replace(sCommandString, sProcessedString);
                    }
                }
                // The search restarts one character past the last "[". When nothing was replaced
                // it moves past the unprocessed span. When text was replaced, a "[" inside the
                // replacement may be read as a command again.
                index = sRetVal.ToString().IndexOf("[", index+1);
            }

            return sRetVal.ToString();
        }

        public static string ProcessLocalizationCommandString(string sCommandString)
        {
            // Format is "[XL8:Ops:Key:arg1:arg2...]". The Ops name must parse as an Ops member, or
            // Enum.Parse throws. Brackets are removed by position, so the text must start and end
            // with them.
            string[] cmdParts = sCommandString.Substring(1, sCommandString.Length - 2).Split(':');
            string sCmdKey = cmdParts[0];
            if (sCmdKey == "XL8")
            {
                if (cmdParts.Length > 3)
                {
                    string[] sParameters = new string[cmdParts.Length - 3];
                    for (int i = 0; i < sParameters.Length; i++)
			        {
                        sParameters[i] = cmdParts[i + 3];
			        }
                    // An empty parent is passed, so only the global custom strings and plain
                    // resource keys are checked.
                    return Strings.StringGet("",
                        cmdParts[2], 
                        (Ops)Enum.Parse(typeof(Ops), cmdParts[1]),
                        sParameters
                        );
                }
                else
                {
                    return Strings.StringGet("",
                        cmdParts[2], 
                        (Ops)Enum.Parse(typeof(Ops), cmdParts[1])
                        );
                }
            }
            return null;
        }

        /// <summary>
        /// splits a MessageString into its constituent parts returning a string array
        /// should be the same as the number of strings passed into the MessageStringGet method
        /// </summary>
        /// <param name="sMessageStringWithParamPlaceholders">A MessageString that has not been parsed by the MesssageStringGet method</param>
        /// <returns>A string array of the different parts of the message string, split at the placeholders in the messagestring</returns>
        public static string[] MessageStringSplit(string sMessageStringWithParamPlaceholders)
        {
            // Splits at every "<@0...>" placeholder. Only placeholders 01 to 09 match the pattern,
            // so "<@10>" stays in the text.
            return Regex.Split(sMessageStringWithParamPlaceholders, @"\<@0.*?\>",
                RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string MessageStringGet(string sParent, string sKey, params object[] args)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                return "";
            }

            string sRetVal;
            // Lookup order is the custom file for the culture, then resources for the culture and
            // its base cultures, then the key itself.
            if (!CustomGetString(sParent, sKey, out sRetVal))
            {
                if (!CultureGetString(Strings.ResourceLib.messagestrings, sParent, sKey, out sRetVal))
                {
                    sRetVal = sKey;
                }
            }

            for (int i = 0; i < args.Length; i++)
            {
                // Each argument i fills every copy of the first text matched by "<@0{i+1}...>".
                // Arguments must be strings, because the cast throws for any other type.
                Regex regEx = new Regex(@"\<@" + (i + 1).ToString("00") + @".*?\>");
                if (regEx.Match(sRetVal).Success)
                {
                    sRetVal = sRetVal.Replace(regEx.Match(sRetVal).Value, (string)args[i]);
                }
            }

            sRetVal = LocalizationEncoder.Decode(sRetVal);
            return sRetVal;
        }

        public static string ErrorStringGet(string sKey, params object[] args)
        {
            // Error texts looked up this way always use the "Exception" parent, with "...  "
            // appended.
            return ErrorStringGet("Exception", sKey, args) + "...  ";
        }
        
        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ErrorStringGet(string sParent, string sKey, params object[] args)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                return "";
            }

            string sRetVal;
            if (!CustomGetString(sParent, sKey, out sRetVal))
            {
                if (!CultureGetString(Strings.ResourceLib.errorstrings, sParent, sKey, out sRetVal))
                {
                    sRetVal = sKey;
                }
            }
            
            for (int i = 0; i < args.Length; i++)
            {
                Regex regEx = new Regex(@"\<@" + (i + 1).ToString("00") + @".*?\>");
                if (regEx.Match(sRetVal).Success)
                {
                    sRetVal = sRetVal.Replace(regEx.Match(sRetVal).Value, (string)args[i]);
                }
            }

            sRetVal = LocalizationEncoder.Decode(sRetVal);
            return sRetVal;
        }
        
        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, string sControl_Prop, Ops opFlags)
        {
            return StringGet(sParent, sKey, opFlags);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, object control)
        {
            return StringGet(sParent, sKey);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, Control control)
        {
            return StringGet(sParent, sKey);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, MenuItem control)
        {
            return StringGet(sParent, sKey);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, ToolStripItem control)
        {
            return StringGet(sParent, sKey);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, Control control, Ops opFlags)
        {
            return StringGet(sParent, sKey, opFlags);
        }
        
        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, MenuItem control, Ops opFlags)
        {
            return StringGet(sParent, sKey, opFlags);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ControlStringGet(string sParent, string sKey, ToolStripItem control, Ops opFlags)
        {
            return StringGet(sParent, sKey, opFlags);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ColumnStringGet(string sParent, string sKey, ColumnHeader columnheader)
        {
            return StringGet(sParent, sKey);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ColumnStringGet(string sParent, string sKey, ColumnHeader columnheader, Ops opFlags)
        {
            return StringGet(sParent, sKey, opFlags);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ColumnStringGet(string sParent, string sKey, object columnheader)
        {
            return StringGet(sParent, sKey);
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string ColumnStringGet(string sParent, string sKey, object columnheader, Ops opFlags)
        {
            return StringGet(sParent, sKey, opFlags);
        }

        public static string StringGet(string sParent, Enum enm)
        {
            string sRetVal = enm.ToString();
            Type t = enm.GetType();
            
            System.Reflection.MemberInfo[] info = t.GetMember(enm.ToString());
            // A DGLanguageKey attribute on the enum member gives the key. Without it the key is
            // "TypeName.Member". If the member is not found, the member name is returned as it is.
            if (info != null && info.Length > 0)
            {// Pull out the LanguageKey from the Enumeration via it's custom attribute
                object[] attrs = info[0].GetCustomAttributes(typeof(DGLanguageKey), false);
                if (attrs != null)
                {
                    if (attrs.Length > 0)
                    {
                        sRetVal = StringGet(sParent, ((DGLanguageKey)attrs[0]).Key);
                    }
                    else // default if not specified
                    {
                        sRetVal = StringGet(sParent, t.Name + "." + enm.ToString());
                    }
                }
            }

            return sRetVal;
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string StringGet(string sParent, string sKey)
        {
            return StringGet(sParent, sKey, Ops.None);
        }

        public static void ShowMissingKeysLog()
        {
            // Empty loop; the collected keys are not shown anywhere yet.
            foreach (var missingKey in _dctMissingKeys)
            {
            }
        }

        private static void LogMissingKey(string sKey)
        {
            if (!_dctMissingKeys.ContainsKey(sKey))
            {
                _dctMissingKeys.Add(sKey, sKey);
            }
        }

        /// <summary>
        /// If sParent is specified we will check for items that exist under that category name first.
        /// If the parent category is not specified or if it does not contain the sKey we will check
        /// in the supra list of language keys.
        /// If sParent is null we will not perecede in checking the supra list of keys.
        /// </summary>
        public static string StringGet(string sParent, string sKey, Ops opFlags, params object[] args)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                return "";
            }
            string sRetVal;
            if (!CustomGetString(sParent, sKey, out sRetVal))
            {
                if (!CultureGetString(Strings.ResourceLib.commonstrings, sParent, sKey, out sRetVal))
                {
                    // Missing common strings come back in brackets, such as "[Save]", unless
                    // IgnoreMissing is set. Message and error lookups return the bare key instead.
                    sRetVal = ContainsFlag(opFlags, Ops.IgnoreMissing) ? sKey : "[" + sKey + "]";
                }
            }
            // Each placeholder number is replaced once, in order. Any argument type is allowed
            // through ToString, but a null argument throws.
            switch (args.Length)
            {
                case 1:
                    sRetVal = (new Regex(@"\<@01.*?\>")).Replace(sRetVal, args[0].ToString(), 1);
                    break;
                case 2:
                    sRetVal = (new Regex(@"\<@01.*?\>")).Replace(sRetVal, args[0].ToString(), 1);
                    sRetVal = (new Regex(@"\<@02.*?\>")).Replace(sRetVal, args[1].ToString(), 1);
                    break;
                case 3:
                    sRetVal = (new Regex(@"\<@01.*?\>")).Replace(sRetVal, args[0].ToString(), 1);
                    sRetVal = (new Regex(@"\<@02.*?\>")).Replace(sRetVal, args[1].ToString(), 1);
                    sRetVal = (new Regex(@"\<@03.*?\>")).Replace(sRetVal, args[2].ToString(), 1);
                    break;
                case 4:
                    sRetVal = (new Regex(@"\<@01.*?\>")).Replace(sRetVal, args[0].ToString(), 1);
                    sRetVal = (new Regex(@"\<@02.*?\>")).Replace(sRetVal, args[1].ToString(), 1);
                    sRetVal = (new Regex(@"\<@03.*?\>")).Replace(sRetVal, args[2].ToString(), 1);
                    sRetVal = (new Regex(@"\<@04.*?\>")).Replace(sRetVal, args[3].ToString(), 1);
                    break;
                    
                default:
                    for (int i = 0; i < args.Length; i++)
                    {
                        Regex regEx = new Regex(@"\<@" + (i + 1).ToString("00") + @".*?\>");
                        sRetVal = regEx.Replace(sRetVal, args[i].ToString(), 1);
                        // by simply specifying "1" as a limit we can process the replacements in order
                    }
                    break;
            }
            // Decoding comes after substitution, so argument text is decoded too.
            sRetVal = LocalizationEncoder.Decode(sRetVal);
            return FormatString(sRetVal, opFlags);
        }

        public static string StripMnemonic(string sInput)
        {
            // Removes one "&" that comes before a word character. Doubled "&&" (a literal
            // ampersand) is kept.
            Regex rgMnemonic = new Regex(@"(?<!&)&(?!&)(?=\w+)");
            return rgMnemonic.Replace(sInput, "");
        }

        public static string StripColon(string sInput)
        {
            return sInput.TrimEnd().TrimEnd(':');
        }

        public static bool DisableDefaultMnemonics
        {
            get
            {
                return _bDisableDefaultMnemonics;
            }
            set
            {
                _bDisableDefaultMnemonics = value;
            }
        }

        public static string FormatString(string sOutput, Ops opFlags)
        {
            if (ContainsFlag(opFlags, Ops.LeaveAlone))
            {
                return sOutput;
            }
            // Global disabling strips hotkeys unless ForceMnemonic is set. An explicit
            // StripMnemonic always wins, even over ForceMnemonic.
            if ((_bDisableDefaultMnemonics && !ContainsFlag(opFlags, Ops.ForceMnemonic)) || ContainsFlag(opFlags, Ops.StripMnemonic))
            {
                sOutput = StripMnemonic(sOutput);
            }
            if (ContainsFlag(opFlags, Ops.Plural))
            {
                sOutput = Plural(sOutput);
            }
            if (ContainsFlag(opFlags, Ops.Capitalize) && sOutput.Length > 0)
            {
                sOutput = char.ToUpper(sOutput[0]) + sOutput.Substring(1);
            }
            // Colon, dots and the required marker exclude each other, in that order of priority.
            // The footnote "**" is added only together with a colon.
            if (ContainsFlag(opFlags, Ops.AddColon))
            {
                sOutput += ":";
                if (ContainsFlag(opFlags, Ops.AddFootnote))
                {
                    sOutput += "**";
                }
            }
            else if (ContainsFlag(opFlags, Ops.AddDots))
            {
                sOutput += "...";
            }
            else if (ContainsFlag(opFlags, Ops.AddRequiredTab))
            {
                sOutput += " *";
            }
            if (ContainsFlag(opFlags, Ops.Question))
            {
                return Question(sOutput);
            }
            else if (ContainsFlag(opFlags, Ops.Exclamation))
            {
                return Exclamation(sOutput);
            }
            return sOutput;
        }

        private static string Plural(string sOutput)
        {
            // "box" gives "boxes", "company" gives "companies", "database" gives "databases".
            if (Regex.IsMatch(sOutput, "(s|x|z|ch|sh)$", RegexOptions.IgnoreCase))
            {
                return sOutput + "es";
            }
            if (Regex.IsMatch(sOutput, "[^aeiou]y$", RegexOptions.IgnoreCase))
            {
                return sOutput.Substring(0, sOutput.Length - 1) + "ies";
            }
            return sOutput + "s";
        }

        private static string Exclamation(string sOutput)
        {
            return sOutput + @"!";
        }

        private static string Question(string sOutput)
        {
            return sOutput + @"?";
        }

        private static bool ContainsFlag(Ops ops, Ops op)
        {
            // True only when every bit of op is set. A combined value such as
            // StripMnemonicAddColon therefore needs both bits.
            return (ops & op) == op;
        }

        private static XPathDocument LoadXPathDocument(string sPath)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // The DTD is ignored and no external resolver is used, so the custom file is read
            // without fetching outside content.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(sPath, settings))
            {
                return new XPathDocument(reader);
            }
        }

        private static bool CustomGetString(string sParent, string sKey, out string sOutput)
        {
            try
            {
                sOutput = null;
                if (_lstParentStrings == null)
                {// Load up the file containing contract strings for this culture
                    _sCustomStringPath = Path.Combine(Path.ConfigRootPath, @"config");
                    // The path is "<config root>/config/<culture without
                    // hyphen>/customstrings.xml", for example "enGB\customstrings.xml" for en-GB.
                    _sCustomStringPath = Path.Combine(_sCustomStringPath, Global.CurrentResourceCultureName.Replace("-", "") + @"\customstrings.xml");
                    _lstParentStrings = new List<string>();
                    _dictGlobalStrings = new Dictionary<string, string>();
                    if (File.Exists(_sCustomStringPath))
                    {// load the file containing contract strings for this culture
                        XPathDocument doc = LoadXPathDocument(_sCustomStringPath);
                        XPathNavigator nav = doc.CreateNavigator();
                        XPathNodeIterator xni;
                        xni = nav.Select("/root/parent");
                        if (xni.Count > 0)
                        {
                            while (xni.MoveNext())
                            {
                                string sContractName = xni.Current.GetAttribute("name", "");
                                if (!string.IsNullOrEmpty(sContractName))
                                {
                                    _lstParentStrings.Add(sContractName.ToLower());
                                }
                            }
                        }
                        // Strings under a parent with an empty name are global. They are used for
                        // any parent. A duplicate languagekey throws, the catch below returns
                        // false, and the lists stay partly filled.
                        xni = nav.Select("/root/parent[@name='']/string");
                        if (xni.Count > 0)
                        {
                            while (xni.MoveNext())
                            {
                                string sLanguageKey = xni.Current.GetAttribute("languagekey", "");
                                string sDisplay = xni.Current.GetAttribute("display", "");
                                _dictGlobalStrings.Add(sLanguageKey.ToLower(), sDisplay);
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(sParent))
                {
                    sParent = "";
                }

                // Parent names are listed lower-cased, but the match below compares the name
                // exactly. A parent whose case differs passes this check and then finds nothing.
                // The file is parsed again on every such lookup.
                if (_lstParentStrings.Contains(sParent.ToLower()))
                {
                    // get the contract strings for this contract if it exists
                    XPathDocument doc = LoadXPathDocument(_sCustomStringPath);
                    XPathNavigator nav = doc.CreateNavigator();
                    XPathNodeIterator xni;
                    xni = nav.Select("/root/parent/string");
                    if (xni.Count > 0)
                    {// output the localized resource string
                        while (xni.MoveNext())
                        {
                            XPathNavigator parentNav = xni.Current.Clone();
                            parentNav.MoveToParent();
                            if (parentNav.GetAttribute("name", "") != sParent)
                            {
                                continue;
                            }
                            string sLanguageKey = xni.Current.GetAttribute("languagekey", "");
                            string sDisplay = xni.Current.GetAttribute("display", "");
                            if (sLanguageKey.ToLower() == sKey.ToLower())
                            {
                                sOutput = sDisplay;
                                return true;
                            }
                        }
                    }
                }
                // The global strings are tried after the parent-specific ones, so a parent entry
                // overrides a global one.
                if (_dictGlobalStrings.ContainsKey(sKey.ToLower()))
                {
                    sOutput = _dictGlobalStrings[sKey.ToLower()];
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                sOutput = null;
                return false;
            }
        }
        
        private static bool CultureGetString(ResourceLib lib, string sParent, string sKey, out string sOutput)
        {
            bool bRetVal = false;
            bool bContinue = true; // have not hit the default culture yet
            sOutput = "";
            // The invariant culture (no name, as under a C locale) reads the default en-US set.
            string sCurrentCulture = Global.CurrentResourceCultureName == "" ? "en-US" : Global.CurrentResourceCultureName;
            // Walks from the current culture to its base cultures until a value is found.
            // GetBaseCulture returns "" at the end of the chain, GetRM returns null for that, and
            // the loop stops.
            while (!bRetVal && bContinue)
            {
                //can be null if no base culture for any specific culture
                ResourceManager rm = GetRM(lib, sCurrentCulture);
                if (rm == null)
                {
                    bContinue = false;
                    continue;
                }
                if (!RMGetString(rm, sParent, sKey, out sOutput))
                {
                    sCurrentCulture = GetBaseCulture(sCurrentCulture);
                    continue;
                }
                bRetVal = true;
            }
            return bRetVal;
        }

        static bool RMGetString(ResourceManager rm, string sParent, string sKey, out string sOutput)
        {
            try
            {
                if (rm == null)
                {
                    sOutput = null;
                    return false;
                }
                if (string.IsNullOrEmpty(sParent))
                {
                    // CurrentCulture is the thread culture, not the resource culture. The culture
                    // is chosen by the resource manager for each culture, loaded in LoadRm.
                    sOutput = rm.GetString(sKey, CultureInfo.CurrentCulture);
                }
                else
                {// first try to get the parent based specific prompt, eg, 
                    // lblCFDoc_CompilationDate
                    sOutput = rm.GetString(sParent + "_" + sKey, CultureInfo.CurrentCulture);
                    // An empty value counts as missing, so the plain key is tried next.
                    if (string.IsNullOrEmpty(sOutput))
                    {// if it's not found then fall back on the simple "key" only
                        sOutput = rm.GetString(sKey, CultureInfo.CurrentCulture);
                    }
                }
                if (string.IsNullOrEmpty(sOutput))
                {
                    sOutput = null;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    // The inner exception is rethrown without the outer wrapper, which loses its
                    // stack trace.
                    throw e.InnerException;
                }
                throw e;
            }
        }

        private static Assembly _Assembly
        {
            get
            {
                if (__Assembly == null)
                {
                    Strings obj = new Strings();
                    __Assembly = obj.GetType().Assembly;
                }
                return __Assembly;
            }
        }

        private static string GetBaseResourceNameForCulture(string sResourceName, string sCultureName)
        {
            // Resource names are "DG.Resources.<culture without hyphen>.<lib>". en-US has no
            // prefix, for example "DG.Resources.commonstrings" against
            // "DG.Resources.enGB.commonstrings".
            if (sCultureName != "en-US")
            {
                sResourceName = sCultureName.Replace("-", "") + "." + sResourceName;
            }
            sResourceName = "DG.Resources." + sResourceName;
            return sResourceName;
        }


        /// <summary>
        /// This will load specific cultures such as en-AU, if they are not defined, tries to fall
        /// back on en-US.  If en-US is not defined, then it looks for defined resources in the assembly.
        /// If these resources don't exist, then the application will throw an exception.
        /// </summary>
        /// <param name="sCultureName">The name of the culture to search for (i.e. "en")</param>
        /// <param name="sResourceBaseName">The name of the resource file to look for (i.e."strings_" + sCultureName)</param>
        private static ResourceManager LoadRm(string sCultureName, string sResourceBaseName)
        {
            // set the reource manager to look for the current culture resources
            ResourceManager rm = new ResourceManager(GetBaseResourceNameForCulture(sResourceBaseName, sCultureName), _Assembly);
            // Probing with an empty key forces the resource set to load. A missing set throws
            // here, and the en-US set is used instead.
            try
            {   // try to find the resources that are there bfore falling
                // back on the en-US culture resources.
                rm.GetString("");
            }
            catch
            {// on failure fall back on en-US
                rm = new ResourceManager(GetBaseResourceNameForCulture(sResourceBaseName, "en-US"), _Assembly);
            }
            // Keys are matched regardless of case.
            rm.IgnoreCase = true;
            return rm;
        }

        private static string GetBaseCulture(string sCurrentCulture)
        {// hmm.. dumb lookup.  if en-US it is not specific if anything else it is probably looking for en-US
            // en-IE falls back to en-GB, then to en-US on the next step. Any other culture has no
            // base and the walk ends.
            if (sCurrentCulture == "en-IE")
            {
                return "en-GB";
            }
            else if (sCurrentCulture.StartsWith("en") && !sCurrentCulture.Contains("en-US"))
            {// if culture starts with -en (-en-GB) or if less than 4 chars long (en) AND it's not really en-US
                return "en-US";
            }
            return "";
        }

        /// <summary>
        /// the resource manager is stored in a array per resource file, and cached
        /// </summary>
        private static ResourceManager GetRM(ResourceLib enResourceLib)
        {
            return GetRM(enResourceLib, Global.CurrentResourceCultureName);
        }

        /// <summary>
        /// the resource manager is stored in a array per resource file, and cached
        /// </summary>
        private static ResourceManager GetRM(ResourceLib enResourceLib, string sCurrentCulture)
        {
            if (string.IsNullOrEmpty(sCurrentCulture))
            {
                return null;
            }
            switch (enResourceLib)
            {
                case ResourceLib.commonstrings:
                    // One cached manager for each library and culture. It is created on first use
                    // and never removed.
                    if (!_dctCommonRM.ContainsKey(sCurrentCulture))
                    {
                        _dctCommonRM.Add(sCurrentCulture, LoadRm(sCurrentCulture, enResourceLib.ToString()));
                    }
                    return _dctCommonRM[sCurrentCulture];
                case ResourceLib.messagestrings:
                    if (!_dctMessageRM.ContainsKey(sCurrentCulture))
                    {
                        _dctMessageRM.Add(sCurrentCulture, LoadRm(sCurrentCulture,enResourceLib.ToString()));
                    }
                    return _dctMessageRM[sCurrentCulture];
                case ResourceLib.errorstrings:
                    if (!_dctErrorRM.ContainsKey(sCurrentCulture))
                    {                        
                        _dctErrorRM.Add(sCurrentCulture, LoadRm(sCurrentCulture, enResourceLib.ToString()));
                    }
                    return _dctErrorRM[sCurrentCulture];
                default:
                    return null;
            }
        }

        /// <summary>Resets the resource managers whenever a culture change occurs.</summary>
        public static void ResetRM()
        {
            // Creates managers for the new culture and clears the custom string cache. Earlier
            // managers stay cached.
            _lstParentStrings = null;
            GetRM(ResourceLib.commonstrings);
            GetRM(ResourceLib.messagestrings);
            GetRM(ResourceLib.errorstrings);
        }
    }
}
