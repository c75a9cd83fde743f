using System;
using System.Threading;

using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Runs one task on the service from a worker thread, so the console can show its progress
    /// dialog meanwhile. The progress dialog polls IsFinished.
    /// </summary>
    internal class TaskExecutionThread
    {
        private readonly string taskGuid;
        private volatile bool finished;
        private bool succeeded;
        private ITaskReport report;
        private Exception exception;

        /// <summary>
        /// Starts the execution at once.
        /// </summary>
        public TaskExecutionThread(string taskGuid)
        {
            this.taskGuid = taskGuid;
            Thread thread = new Thread(new ThreadStart(Execute));
            thread.IsBackground = true;
            thread.Start();
        }

        public bool IsFinished()
        {
            return finished;
        }

        /// <summary>
        /// Read after the execution has finished. A failure of the call is thrown here, on the
        /// caller's thread, so the caller's exception handling reports it.
        /// </summary>
        public bool Succeeded
        {
            get
            {
                if (exception != null)
                {
                    throw exception;
                }
                return succeeded;
            }
        }

        public ITaskReport Report
        {
            get { return report; }
        }

        private void Execute()
        {
            try
            {
                LogManager.Logger.Info("Execute task, GUID = " + taskGuid);
                TaskMgrService service = new TaskMgrService();
                // No caller ID: the service raises no callbacks for a run from the task list.
                report = service.ExecuteTask(taskGuid, new TaskExecutionParameters(), null);
                succeeded = true;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Execute task failed, GUID = " + taskGuid, ex);
                exception = ex;
            }
            finally
            {
                finished = true;
            }
        }
    }
}
