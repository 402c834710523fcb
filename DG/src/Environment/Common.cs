/*
 * Holds the process-wide session settings as static properties that callers set and then read from
 * anywhere, together with helpers that describe the running program. Most program facts come from
 * GetTopMostAssembly, so they name the started executable rather than this library whenever an
 * entry assembly exists. GetClientInfoXML gathers those facts and the session settings into one
 * clientinfo XML fragment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace DG.Environment
{
    /// <summary>
    /// Process-wide session state (login, company, SQL and licence-server settings) and facts
    /// about the running application. The state members are properties, because list-dialog
    /// macros read them by reflection.
    /// </summary>
    public static class Common
    {
        public const string SystemDatabaseName = "CoSystem";
        public const string MasterDatabaseName = "master";
        public const int CurrentEncType = 1;
        public const string DEFAULTSQLEXECUSERNAME = "coexecutive";
        public const string DEFAULTSQLREADUSERNAME = "coreadonly";
        public const string EautomateHomeRegKey = "SOFTWARE\\FenraRa Inc\\NET\\e-automate\\";

        public static int ApplicationID { get; set; }
        /// <summary>
        /// The string settings start as empty strings rather than null, so they can be joined and
        /// written as XML before anything sets them.
        /// </summary>
        public static string AppUserName { get; set; } = "";
        public static string AppFullUserName { get; set; } = "";
        public static string AppPassword { get; set; } = "";
        public static string Company { get; set; } = "";
        public static string CompanyName { get; set; } = "";
        public static string CompanyDatabase { get; set; } = "";
        public static string CompanyDatabaseType { get; set; } = "";
        public static int CompanyDatabaseTypeID { get; set; }
        public static int BranchID { get; set; }
        public static bool ShowOnlyLoggedInBranch { get; set; }
        public static int LeaseID { get; set; }
        public static string SqlServerName { get; set; } = "";
        public static string SqlUserName { get; set; } = "";
        public static string SqlPassword { get; set; } = "";
        public static string SqlReadUserName { get; set; } = "";
        public static string SqlReadPassword { get; set; } = "";
        public static string SqlVersionString { get; set; } = "";
        public static string DBVersionString { get; set; } = "";
        public static string DBVersionScriptMinor { get; set; } = "";
        public static string DGServer { get; set; } = "";
        public static int DGServerPort { get; set; }

        /// <summary>
        /// Server time minus local time, and zero until SetServerReferenceDate is called. For
        /// example, a server reading 10:00:05 while the local clock shows 10:00:00 gives plus five
        /// seconds.
        /// </summary>
        private static TimeSpan _tsServerOffset = TimeSpan.Zero;

        /// <summary>
        /// Keeps the difference between the database server's clock and this machine's.
        /// </summary>
        public static void SetServerReferenceDate(DateTime dtServerNow)
        {
            _tsServerOffset = dtServerNow - DateTime.Now;
        }

        /// <summary>
        /// The program that was started (the entry assembly), or this library when there is none.
        /// </summary>
        public static Assembly GetTopMostAssembly()
        {
            // GetEntryAssembly returns null when the process was not started from a managed
            // executable, such as when code is loaded by an unmanaged host.
            return Assembly.GetEntryAssembly() ?? typeof(Common).Assembly;
        }

        public static string ExecutingAppName
        {
            get { return GetTopMostAssembly().GetName().Name; }
        }

        public static string ExecutingAppPath
        {
            get { return Path.GetDirectoryName(GetTopMostAssembly().Location); }
        }

        public static Version ExecutingAppVersion
        {
            get { return GetTopMostAssembly().GetName().Version; }
        }

        public static string ExecutingAppVersionString(int iFieldCount)
        {
            return ExecutingAppVersion.ToString(iFieldCount);
        }

        /// <summary>
        /// The client reference the licence server records: application, version and revision.
        /// </summary>
        public static string ExecutingAppClientRef(string sRevision)
        {
            return (ExecutingAppName + " " + ExecutingAppVersionString(4) + " " + sRevision).Trim();
        }

        public static int ExecutingProcessBitness
        {
            // IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one, which gives 32 or 64.
            get { return IntPtr.Size * 8; }
        }

        public static int OSBitness
        {
            get { return System.Environment.Is64BitOperatingSystem ? 64 : 32; }
        }

        /// <summary>
        /// The build time the linker wrote into the program file's PE header.
        /// </summary>
        public static DateTime LinkerTimestamp
        {
            get
            {
                // Only the first 2048 bytes are read, so the PE header must start within them;
                // otherwise the reads below go past the buffer and throw.
                byte[] arHeader = new byte[2048];
                using (FileStream fs = new FileStream(GetTopMostAssembly().Location, FileMode.Open, FileAccess.Read))
                    fs.Read(arHeader, 0, arHeader.Length);
                // Offset 60 of the DOS header holds the file offset of the PE header. The
                // timestamp follows the header's 4-byte signature, 2-byte machine field and 2-byte
                // section count, so it sits at plus 8.
                int iPEHeader = BitConverter.ToInt32(arHeader, 60);
                int iSeconds = BitConverter.ToInt32(arHeader, iPEHeader + 8);
                // The timestamp counts seconds since the Unix epoch in UTC, and the result is
                // converted to local time.
                return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(iSeconds).ToLocalTime();
            }
        }

        public static string GetLoadedAssemblyList()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                sb.AppendLine(a.FullName);
            return sb.ToString();
        }

        /// <summary>
        /// The application, server, database, machine and (when connected) user facts as XML, with
        /// the additional data as Value elements.
        /// </summary>
        public static string GetClientInfoXML(bool bSqlConnected, Dictionary<string, string> dctAdditionalData)
        {
            StringBuilder sb = new StringBuilder();
            // The writer must be disposed before sb is read, because only then is its buffered
            // output flushed into sb. The XML declaration is left out, so the result is a bare
            // fragment.
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("clientinfo");
                w.WriteElementString("Application", ExecutingAppName);
                w.WriteElementString("Version", ExecutingAppVersionString(4));
                w.WriteElementString("Server", SqlServerName);
                w.WriteElementString("ServerVersion", SqlVersionString);
                w.WriteElementString("Database", CompanyDatabase);
                // The two parts are joined with a dot, so empty version parts give a lone dot.
                w.WriteElementString("DatabaseVersion", DBVersionString + "." + DBVersionScriptMinor);
                w.WriteElementString("OSUser", System.Environment.UserName);
                w.WriteElementString("Workstation", System.Environment.MachineName);
                w.WriteElementString("OSDomain", System.Environment.UserDomainName);
                w.WriteElementString("OS", System.Environment.OSVersion.VersionString);
                w.WriteElementString("ProcessBitness", ExecutingProcessBitness.ToString());
                w.WriteElementString("OSBitness", OSBitness.ToString());
                w.WriteElementString("ProcessID", Process.GetCurrentProcess().Id.ToString());
                w.WriteElementString("Culture", CultureInfo.CurrentCulture.Name);
                w.WriteElementString("UICulture", CultureInfo.CurrentUICulture.Name);
                if (bSqlConnected)
                {
                    // User and company appear only when bSqlConnected is true, so a caller that is
                    // not connected gets machine and application facts alone.
                    w.WriteElementString("User", AppUserName);
                    w.WriteElementString("Company", Company);
                }
                if (dctAdditionalData != null)
                {
                    foreach (KeyValuePair<string, string> kvp in dctAdditionalData)
                    {
                        // Each pair becomes a Value element, in dictionary order, whose Name
                        // attribute holds the key and whose text holds the value. A null value is
                        // written as empty text, and the writer escapes markup characters in both
                        // the key and the value.
                        w.WriteStartElement("Value");
                        w.WriteAttributeString("Name", kvp.Key);
                        w.WriteString(kvp.Value ?? "");
                        w.WriteEndElement();
                    }
                }
                w.WriteEndElement();
            }
            return sb.ToString();
        }
    }
}
