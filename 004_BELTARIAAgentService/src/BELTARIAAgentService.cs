/*
 * Runs the agent as a Windows service by handing start and stop to the shared TaskMgr singleton.
 * OnStart calls TaskMgr.Start(true) on a new thread and returns without waiting for it, and OnStop
 * calls Stop on the same instance.
 */
using System.ServiceProcess;
using System.Threading;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using BELTARIA.Agent.Common.Entities;

using BELTARIA.Agent.Service.Business.Remoting;
using BELTARIA.Agent.Common;
using BELTARIA.Agent.Service.TaskManagement;


namespace BELTARIA.Agent.Service
{
	public class BELTARIAAgentService : ServiceBase
	{
		private TaskMgr taskMgr;

		public BELTARIAAgentService()
		{
			taskMgr = TaskMgr.Instance;
		}

		protected override void OnStart(string[] args)
		{
            ThreadStart start = delegate()
            {
                taskMgr.Start(true);
            };
            Thread th = new Thread(start);
            th.Start();
		}

		protected override void OnStop()
		{
			taskMgr.Stop();
		}
	}
}
