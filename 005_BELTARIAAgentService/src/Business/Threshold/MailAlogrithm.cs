/*
 * Reports 1 when a captured source value exceeds its target threshold, and -1 otherwise.
 */
using BELTARIA.Agent.Common.Utilities.Threshold;

namespace BELTARIA.Agent.Service.Business.Threshold
{
    public class MailAlogrithm : IThresholdAlgorithm
    {
        #region IThresholdAlgorithm 成员

        public long Calculate(IThresholdCapture captureValue)
        {
            long targetValue = captureValue.TargetThreshold.Value;
            long sourceValue = captureValue.Source;
            // A zero target always yields -1; with target 100, only sources above 100, such as
            // 101, give 1.
            if (targetValue == 0 || sourceValue <= targetValue)
            {
                return -1;
            }
            return 1;
        }

        #endregion
    }
}
