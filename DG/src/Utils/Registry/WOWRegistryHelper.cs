using Microsoft.Win32;

namespace DG.Utils.Registry
{
    public static class WOWRegistryHelper
    {
        /// <summary>
        /// Opens a sub-key in the 32-bit registry view (WOW6432Node on 64-bit Windows), where
        /// 32-bit programs keep their settings, whatever this process's own bitness. Returns null
        /// when the key is not there.
        /// </summary>
        public static RegistryKey openSubKey(RegistryKey rootKey, string sSubKey)
        {
            RegistryHive hive = rootKey.Name == Microsoft.Win32.Registry.CurrentUser.Name ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32))
                return baseKey.OpenSubKey(sSubKey);
        }
    }
}
