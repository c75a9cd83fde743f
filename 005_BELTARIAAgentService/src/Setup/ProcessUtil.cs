/*
 * Ends running console processes for COM callers. It first kills each process with the exact
 * console name. If there are none, it scans all processes and kills only the first whose name
 * starts with that name. It returns 0 also when nothing was found, and -1 if listing or killing
 * throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    [ComVisible(true)]
    public class ProcessUtil
    {
        public int KillConsole()
        {
            int nStatus = 0;

            try
            {
                Process[] myProcesses = Process.GetProcessesByName("EWAAgentConsole");
                if (myProcesses.Length > 0)
                {
                    foreach (Process myProcess in myProcesses)
                    {
                        myProcess.Kill();
                    }
                    return nStatus;
                }

                myProcesses = Process.GetProcesses();
                foreach (Process myProcess in myProcesses)
                {
                    if (myProcess.ProcessName.StartsWith("EWAAgentConsole"))
                    {
                        myProcess.Kill();
                        return nStatus;
                    }
                }
            }
            catch (System.Exception)
            {
                nStatus = -1;
            }

            return nStatus;
        }
    }
}
