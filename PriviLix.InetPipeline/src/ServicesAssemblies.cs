/*
 * Builds the list of service assembly paths by scanning folders for .config files that declare the
 * privilixInetPipeline section. The folders are the string values under the SvcPaths registry key
 * in HKLM, with the application base folder put first when it is absent. Each matching config maps
 * to an assembly path by dropping its .config extension, and ServicesAssembly only carries that
 * path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using log4net;

namespace PriviLix.InetPipeline
{
    public class ServicesAssembly
    {
        public ServicesAssembly(string assemblyFilename)
        {
            Filename = assemblyFilename;
        }

        public string Filename { get; private set; }
    }

    public class ServicesAssemblies : List<ServicesAssembly>
    {
        internal const string RootKeyPath = "SOFTWARE\\PriviLix\\PriviLix Internet Services Host";
        internal const string RootPathsKeyPath = "SvcPaths";
        private const string SectionRegexPattern = "<section name=\"privilixInetPipeline\"";
        private const string AppConfigFileExtension = ".config";

        public static ServicesAssemblies GetServicesAssemblies()
        {
            var svcAssemblies = new ServicesAssemblies();

            // CreateSubKey opens the key or creates it when missing, so a machine without the key
            // gives an empty path list rather than a null key.
            var rootKey = Registry.LocalMachine.CreateSubKey(RootKeyPath);
            var pathsKey = rootKey.CreateSubKey(RootPathsKeyPath);
            // Value names are ignored; each value's data is used as a folder path, and blank or
            // whitespace-only entries are dropped.
            var paths = pathsKey.GetValueNames()
                .Select(svc => (string)pathsKey.GetValue(svc))
                .Where(path => path.Trim().Length > 0)
                .ToList();

            if (!paths.Contains(AppDomain.CurrentDomain.SetupInformation.ApplicationBase))
            {
                // Put first so that, with the first-wins de-duplication below, a Foo.dll.config in
                // the application folder beats a same-named one in a registered folder.
                paths.Insert(0, AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
            }

            var assemblyNames = new Dictionary<string, string>();

            paths.ForEach(path =>
            {
                _log.Debug(string.Format("Checking path {0} for internet service assemblies...", path));

                var di = new DirectoryInfo(path);

                if (di.Exists)
                {
                    var configFiles = di.GetFiles("*.config");

                    foreach (var configFile in configFiles)
                    {
                        // Skips any config whose name starts with privilix.inetpipeline.exe, even
                        // if it declares the section.
                        if (configFile.Name.ToLower().StartsWith("privilix.inetpipeline.exe")) continue;

                        var config = File.ReadAllText(configFile.FullName);

                        // A case-insensitive text search for the section declaration, so a config
                        // that uses the section without declaring it does not match.
                        if (Regex.IsMatch(config, SectionRegexPattern, RegexOptions.IgnoreCase))
                        {
                            if (!assemblyNames.ContainsKey(configFile.Name))
                            {
                                // Keyed by file name: only the first folder's copy is kept.
                                // "C:\Svc\Foo.dll.config" becomes "C:\Svc\Foo.dll"; the case is kept for case-sensitive file systems.
                                assemblyNames.Add(configFile.Name, configFile.FullName.Replace(AppConfigFileExtension, string.Empty));
                            }
                        }
                    }
                }
            });

            svcAssemblies.AddRange(assemblyNames.Values.Select(name => new ServicesAssembly(name)));

            return svcAssemblies;
        }

        private static readonly ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
