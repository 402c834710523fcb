/*
 * Sequential layout of the Win32 SHFILEINFO structure. Both strings marshal as inline fixed-length
 * buffers of MAX_PATH and 80 characters.
 */
using System;
using System.Runtime.InteropServices;

namespace DG.Utils.operatingsystem.WinBL
{
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes; 
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=Consts.MAX_PATH)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=80)]
        public string szTypeName;
    }
}
