/*
 * Exposes two COM entry points that reinstall or remove the agent's Windows service by shelling
 * out to cmd.exe. Each entry point returns -1 for null or rejected input and cuts strings at their
 * first NUL. It then runs a fixed sequence of service-control commands around the caller's
 * program. Any exception is logged to the console and the system event log, then rethrown.
 * Register deletes the service, runs the program and then starts the service; Unregister stops the
 * service and then runs the program.
 */
using System;

using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    [ComVisible(true)]
    public class BELTARIAService
    {
        public int RegisterService(string szProgram, string szCmdLine)
        {
            if (szProgram == null)
            {
                return -1;
            }
            // For example, a program value of setup.exe followed by a NUL and xyz is cut to
            // setup.exe before the checks run.
            if (szProgram.IndexOf("\0") > -1)
            {
                szProgram = szProgram.Substring(0, szProgram.IndexOf("\0"));
            }
            if (HasCommandSeparator(szProgram))
            {
                return -1;
            }

            if (szCmdLine == null)
            {
                return -1;
            }
            if (szCmdLine.IndexOf("\0") > -1)
            {
                szCmdLine = szCmdLine.Substring(0, szCmdLine.IndexOf("\0"));
            }
            // The command line is wrapped in double quotes below, so any quote or line break
            // inside it is refused rather than escaped.
            if (szCmdLine.IndexOf("\"") > -1 || szCmdLine.IndexOfAny(new char[] { '\r', '\n' }) > -1)
            {
                return -1;
            }

            string szServiceName = "SAP Business One BELTARIA Agent Service";

            try
            {
                // ExecCmd does not check exit codes, so a failed delete, for example when the
                // service does not exist yet, does not stop the install.
                DeleteService(szServiceName);

                ExecCmd(szProgram + " \"" + szCmdLine + "\"");

                StartService(szServiceName);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Register service failed: " + ex.ToString());

                SystemEventLogger.Current.WriteEntry(
                    EventLogEntryType.Error,
                    string.Format("Register service failed, exception: {0} ", ex));

                throw ex;
            }

            return 0;
        }

	
        public int UnregisterService(string szProgram, string szCmdLine)
        {
            if (szProgram == null)
            {
                return -1;
            }
            if (szProgram.IndexOf("\0") > -1)
            {
                szProgram = szProgram.Substring(0, szProgram.IndexOf("\0"));
            }
            if (HasCommandSeparator(szProgram))
            {
                return -1;
            }

            if (szCmdLine == null)
            {
                return -1;
            }
            if (szCmdLine.IndexOf("\0") > -1)
            {
                szCmdLine = szCmdLine.Substring(0, szCmdLine.IndexOf("\0"));
            }
            if (szCmdLine.IndexOf("\"") > -1 || szCmdLine.IndexOfAny(new char[] { '\r', '\n' }) > -1)
            {
                return -1;
            }

            string szServiceName = "SAP Business One BELTARIA Agent Service";

            try
            {
                StopService(szServiceName);

                ExecCmd(szProgram + " \"" + szCmdLine + "\"");
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Unregister service failed: " + ex.ToString());

                SystemEventLogger.Current.WriteEntry(
                    EventLogEntryType.Error,
                    string.Format("Unregister service failed, exception: {0} ", ex));

                throw ex;
            }

            return 0;
        }
	

	/// <summary>
	/// Rejects text with an odd number of double quotes or with any cmd.exe operator or line break.
	/// Split yields one more part than there are quotes, so a"b gives 2 parts and 1 quote, which is
	/// odd.
	/// </summary>
	private static bool HasCommandSeparator(string text)
	{
	    int quoteCount = text.Split('"').Length - 1;
	    return quoteCount % 2 != 0
	        || text.IndexOfAny(new char[] { '&', '|', '<', '>', '^', '\r', '\n' }) > -1;
	}

	private bool StartService(string szServiceName)
	{
	    string para = "net start \"" + szServiceName + "\"";
	    ExecCmd(para);
	    return true;
	}

	private bool StopService(string szServiceName)
	{
	    string para = "net stop \"" + szServiceName + "\"";
	    ExecCmd(para);
	    return true;
	}

	private bool DeleteService(string szServiceName)
	{
	    string para = "sc delete \"" + szServiceName + "\"";
	    ExecCmd(para);
	    return true;
	}

	/// <summary>
	/// Starts a hidden cmd.exe and types the command and exit into its standard input. It then
	/// blocks until standard output reaches end of stream, which happens once cmd exits. The
	/// captured text is returned, but the callers here ignore it.
	/// </summary>
	private string ExecCmd(string para)
	{
	    Process p = new Process();  
	    p.StartInfo.FileName = "cmd.exe";           
	    p.StartInfo.UseShellExecute = false;        
	    p.StartInfo.RedirectStandardInput = true;   
	    p.StartInfo.RedirectStandardOutput = true;  
	    p.StartInfo.RedirectStandardError = true;
	    p.StartInfo.CreateNoWindow = true; 
	    p.Start();
      
	    p.StandardInput.WriteLine(para);          
	    p.StandardInput.WriteLine("exit");         
	    string strRst = p.StandardOutput.ReadToEnd();
	    p.Close();
	    return strRst;
	}

    }
}
