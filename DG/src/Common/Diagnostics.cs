using System;
using System.Diagnostics;

namespace DG.Common
{
    /// <summary>
    /// Debug output and the activity-log relay. The relay only raises an event: the host (or
    /// DG.Utils.ErrMod) attaches the handler that writes the activity log.
    /// </summary>
    public static class Diagnostics
    {
        public static void WriteDebugLines(string[] arLines)
        {
            foreach (string sLine in arLines)
                Debug.WriteLine(sLine.TrimEnd('\r'));
        }

        public static class EventLog
        {
            public delegate void ActivityLogRelayHandler(bool bVerbose, EventLogEntryType enEventClass, string sDescription, string sAdditionalData);

            public static event ActivityLogRelayHandler ActivityLogRelay;

            public static void ActivityLogEntry(EventLogEntryType enEventClass, string sDescription, string sAdditionalData)
            {
                ActivityLogEntry(false, enEventClass, sDescription, sAdditionalData);
            }

            /// <summary>
            /// Does nothing when no relay is attached.
            /// </summary>
            public static void ActivityLogEntry(bool bVerbose, EventLogEntryType enEventClass, string sDescription, string sAdditionalData)
            {
                ActivityLogRelayHandler relay = ActivityLogRelay;
                if (relay != null)
                    relay(bVerbose, enEventClass, sDescription, sAdditionalData);
            }
        }
    }
}
