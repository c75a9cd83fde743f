/*
 * Runs one directory-size check. Trigger builds a new ThresholdTriggerAgent from
 * DirChannelThreshodCapture and DirChannelAlogrithm, attaches a DirChannelThreshold that carries
 * the task ID for its log entries, and calls Notify; only the task ID is kept between calls.
 */
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities.Threshold;

namespace BELTARIA.Agent.Service.Business.Threshold
{
    public class DirChannelThresholdProxy : IThresholderProxy
    {
        private string taskID;
        public DirChannelThresholdProxy(string taskID)
        {
            this.taskID = taskID;
        }

        #region IThresholderProxy members

        public void Trigger()
        {
            ThresholdTriggerAgent agent = new ThresholdTriggerAgent(new DirChannelThreshodCapture(), new DirChannelAlogrithm());
            agent.Attach(new DirChannelThreshold(taskID));
            agent.Notify();
        }
        #endregion
    }
}
