/*
 * P/Invoke binding for shell32 SHGetFileInfo. Callers pass SHFILEINFO by ref, together with its
 * size and SHGFI_ flags from Consts.
 */
using System;
using System.Runtime.InteropServices;

namespace DG.Utils.operatingsystem.WinBL
{
    public static class Instance
    {
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(string pszPath,
            uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo,
            uint uFlags);
    }
}
