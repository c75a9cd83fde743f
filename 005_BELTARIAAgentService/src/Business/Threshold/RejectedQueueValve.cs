/*
 * Pairs a limit with a live count for a threshold check: the limit is the configured maximum
 * number of rejected results, falling back to 10, and the count is the number of results the task
 * manager holds in Rejected status. Both are read fresh on every property access.
 */
using System.Collections.Generic;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Service.Business.Threshold
{
    public class RejectedQueueValve : IThresholdCapture 
    {
       /// <summary>
       /// A single instance is reused, so each read of TargetThreshold overwrites its Value and
       /// every caller holding it sees the latest limit.
       /// </summary>
       private ThresholdValue valve = new ThresholdValue();
   
        /// <summary>
        /// Gets the thresholdValue.
        /// </summary>
        /// <value>The number of threshold value.</value>
        public ThresholdValue TargetThreshold
        {
            get
            {
                ConfigProvider<GeneralConfig> configProvider = new ConfigProvider<GeneralConfig>();
                GeneralConfig generalConfig = configProvider.GetConfig();
                // there is a default value
                valve.Value = (long)generalConfig.RejectedResultMaxSize;
                // Any configured value below 1 becomes 10; for example, 0 or -5 gives 10, while 25
                // stays 25.
                if (valve.Value < 1)
                {
                    valve.Value = 10;
                }
                return valve;
            }
        }

        /// <summary>
        /// Gets the number of rejected results.
        /// </summary>
        /// <value>The rejected results count.</value>
        public long Source
        {
            get
            {
                TaskMgr taskMgr = TaskMgr.Instance;
                // A full list of rejected results is built on each read, though only its length is
                // used.
                List<ResultEntity> resultCount = taskMgr.GetResultsByStatus(new ResultStatus[] { ResultStatus.Rejected });
                return resultCount.Count;
              
            }  
        }
    }
}
