/*
 * Finds and caches the root folder for config files, and joins path fragments with backslashes.
 * ConfigRootPath uses the web request's mapped folder if there is one, then the entry assembly's
 * folder, then the process working directory when the host is Excel. A null result is not cached,
 * so the lookup runs again on the next read. Combine normalizes separators and returns an absolute
 * path.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Web;

namespace DG.Resources
{
    public class Path
    {
        #region Private Fields

        private static string _sConfigRootPath = null;

        #endregion Private Fields

        #region Public Properties

        public static string ConfigRootPath
        {
            get
            {
                if (_sConfigRootPath == null)
                {
                    if (HttpContext.Current != null)
                    {
                        _sConfigRootPath = HttpContext.Current.Server.MapPath("");
                    }
                    else // EXE or MSSQL host
                    {
                        if (Assembly.GetEntryAssembly() != null)
                        {
                            _sConfigRootPath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                        }
                        else if (Process.GetCurrentProcess().MainModule.ModuleName.ToLower() == "excel.exe")
                        {
                            _sConfigRootPath = Process.GetCurrentProcess().StartInfo.WorkingDirectory;
                        }
                    }
                }

                return _sConfigRootPath;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public static string Combine(string sPathFragment1, string sPathFragment2)
        {
            string sBackSlash = "\\";

            // Example: "C:/App/" and "/config" become "C:\App\" and "\config", then
            // "C:\App\config".
            if (sPathFragment1.IndexOf("/") > -1 || sPathFragment2.IndexOf("/") > -1)
            {
                sPathFragment1 = sPathFragment1.Replace("/", "\\");
                sPathFragment2 = sPathFragment2.Replace("/", "\\");
            }

            if (sPathFragment1.EndsWith(sBackSlash))
            {
                // TrimEnd removes every trailing backslash, not just one.
                sPathFragment1 = sPathFragment1.TrimEnd(sBackSlash[0]);
            }

            if (sPathFragment2.StartsWith(sBackSlash))
            {
                sPathFragment2 = sPathFragment2.TrimStart(sBackSlash[0]);
            }

            // GetFullPath resolves ".." segments and anchors relative fragments at the process's
            // current directory.
            return System.IO.Path.GetFullPath(sPathFragment1 + sBackSlash + sPathFragment2);
        }

        #endregion Public Methods
    }
}
