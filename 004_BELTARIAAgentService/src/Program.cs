/*
 * Starts the agent either from a console or as a Windows service. Logging is set up first; if that
 * fails, the error is written to the Windows event log, creating the event source if it is
 * missing, and the program exits. With the single argument "-c" it starts TaskMgr directly. Any
 * other arguments hand control to ServiceBase.Run with one BELTARIAAgentService.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities.Threading;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			try
			{
				LogManager.Initialize();
			}
			catch(Exception ex)
			{
				string message = "Logging manager initialization failed:\n" + ex;
				const string sLog = "BELTARIA";
				const string sEvent = "BELTARIA Agent Service";

				EventLog appLog = new EventLog(sLog);
				appLog.Source = sEvent;

				if (!EventLog.SourceExists(sEvent))
				{
					EventLog.CreateEventSource(sEvent, sLog);
				}

				appLog.WriteEntry(message, EventLogEntryType.Error);

				return;
			}

			if (1 == args.Length && "-c" == args[0])
			{
				System.Console.WriteLine("Start BELTARIA Agent Service in Console mode");
				TaskMgr taskMgr = TaskMgr.Instance;

                taskMgr.Start(true);

                // Main never returns from here, so the console process runs until it is killed.
                while (true)
				{
					BELTARIA.Agent.Common.Utilities.Threading.Thread.Sleep(1000);
				}
			}
			else
			{
				ServiceBase[] ServicesToRun;
				ServicesToRun = new ServiceBase[]
				{ 
					new BELTARIAAgentService() 
				};
				ServiceBase.Run(ServicesToRun);
			}
		}
	}
}
