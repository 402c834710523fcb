using System;
using System.Runtime.InteropServices;

namespace DG.Common.Utils
{
    /// <summary>
    /// Remote desktop (terminal server) session facts from the Windows API; off Windows there is
    /// no such session.
    /// </summary>
    public static class TerminalServices
    {
        private const int SM_REMOTESESSION = 0x1000;
        private const int WTSClientAddress = 14;
        private const int AF_INET = 2;

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int nIndex);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern bool WTSQuerySessionInformation(IntPtr hServer, int iSessionId, int iInfoClass, out IntPtr pBuffer, out int iBytesReturned);

        [DllImport("wtsapi32.dll")]
        private static extern void WTSFreeMemory(IntPtr pMemory);

        public static bool TerminalServerSession
        {
            get { return System.Environment.OSVersion.Platform == PlatformID.Win32NT && GetSystemMetrics(SM_REMOTESESSION) != 0; }
        }

        /// <summary>
        /// The IPv4 address of the client of the current remote session.
        /// </summary>
        public static string GetRemoteIPAddress()
        {
            IntPtr pBuffer;
            int iBytes;
            // IntPtr.Zero is the current server, -1 the current session.
            if (!WTSQuerySessionInformation(IntPtr.Zero, -1, WTSClientAddress, out pBuffer, out iBytes))
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                // WTS_CLIENT_ADDRESS: a 4-byte address family, then 20 address bytes; IPv4 is at 2..5.
                if (Marshal.ReadInt32(pBuffer) != AF_INET)
                    throw new NotSupportedException("The remote client address is not IPv4.");
                byte[] arAddress = new byte[20];
                Marshal.Copy(pBuffer + 4, arAddress, 0, 20);
                return new System.Net.IPAddress(new byte[] { arAddress[2], arAddress[3], arAddress[4], arAddress[5] }).ToString();
            }
            finally
            {
                WTSFreeMemory(pBuffer);
            }
        }
    }
}
