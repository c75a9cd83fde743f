using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    /// <summary>
    /// Writes the setup helpers' messages to the system event log, under the log and source the
    /// agent service uses. A failure to write (creating a source needs administrative rights) is
    /// reported on the console, so that it does not replace the error being logged.
    /// </summary>
    [ComVisible(true)]
    public class SystemEventLogger
    {
        private const string sLog = "BELTARIA";
        private const string sEvent = "BELTARIA Agent Service";

        private static SystemEventLogger current = new SystemEventLogger();

        public static SystemEventLogger Current
        {
            get { return current; }
        }

        public void WriteEntry(EventLogEntryType type, string message)
        {
            try
            {
                if (!EventLog.SourceExists(sEvent))
                {
                    EventLog.CreateEventSource(sEvent, sLog);
                }

                using (EventLog appLog = new EventLog(sLog))
                {
                    appLog.Source = sEvent;
                    appLog.WriteEntry(message, type);
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Write event log failed: " + ex.Message);
            }
        }
    }
}
