using System;
using System.Collections.Generic;
using System.Threading;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Common.Utilities.Threading;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// This class define a thread that can keep track and monitor the task container and 
    /// auto re-cache updated tasks into the container by following certain logic.
    ///
    /// 1. On agent start, the waiting time is 2 seconds (Min waiting time);
    /// 2. When an update succeeds, the waiting time is set to 10 minutes (Max waiting time);
    /// 
    /// On the other hand, if an update fails right after a successful one, the waiting time
    /// is set back to 2 seconds. Each further failure doubles the waiting time, until it
    /// reaches 10 minutes.
    /// </summary>
    class TaskContainerMonitor : Common.Utilities.Threading.Thread
    {
        private TaskContainer taskContainer;

        private bool previousUpdateSuccess = true;
        private int waitingTime = MinimumWaitingTime;

        #region 用于控制 waitingTime 的常量、变量和属性
        /// <summary>
        /// 2 seconds, the wait at startup and after the first failure.
        /// </summary>
        private const int MinimumWaitingTime = 2000; // miniseconds

        /// <summary>
        /// 10 minutes, the wait after a successful update and the cap on backoff.
        /// </summary>
        private const int MaximumWaitingTime = 10 * 60 * 1000; // miniseconds

        public TaskContainerMonitor(TaskContainer taskContainer)
        {
            this.taskContainer = taskContainer;
        }
        /// <summary>
        /// 对 waitingTime 的大小进行范围控制
        /// </summary>
        public int WaitingTime
        {
            get
            {
                // Values below the minimum are read as the minimum without changing the field.
                if (waitingTime < MinimumWaitingTime)
                {
                    return MinimumWaitingTime;
                }
                if (waitingTime > MaximumWaitingTime)
                {
                    // Clamping the field itself keeps repeated doubling bounded instead of growing
                    // until int overflows.
                    waitingTime = MaximumWaitingTime;
                }
                return waitingTime;
            }

            set
            {
                waitingTime = value;
            }
        }
        #endregion

        public override void Run()
        {
            BELTARIABizUtilities.RefreshThreadCulture(System.Threading.Thread.CurrentThread);

            while (this.IsRunning)
            {
                logger.Info("Monitoring task container...");

                try
                {
                    // The list is not used; the wait below depends only on LastUpdateSuccess.
                    IList<Task> tasks = taskContainer.Tasks;
                }
                catch (Exception ex)
                {
                    logger.Error("Get cached tasks failed", ex);
                }

                if (taskContainer.LastUpdateSuccess)
                {
                    waitingTime = MaximumWaitingTime;
                }
                else
                {
                    // previousUpdateSuccess starts true, so a failure at startup also waits 2
                    // seconds first.
                    if (previousUpdateSuccess)
                    {
                        waitingTime = MinimumWaitingTime;
                    }
                    else
                    {
                        // Repeated failures wait 2, 4, 8 ... 512 seconds; the next doubling (1024
                        // s) is read back as 600 s.
                        waitingTime *= 2;
                    }
                }
                previousUpdateSuccess = taskContainer.LastUpdateSuccess;

                Common.Utilities.Threading.Thread.Sleep(WaitingTime);
            }
        }

        private static ILogger logger = LogManager.Logger;
    }

}
