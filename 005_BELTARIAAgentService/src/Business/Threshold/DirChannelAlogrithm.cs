/*
 * Computes how many bytes to delete so the directory drops to (1 − Percent) of its limit, or
 * returns -1 when the limit is zero or is not exceeded.
 */
using BELTARIA.Agent.Common.Utilities.Threshold;

namespace BELTARIA.Agent.Service.Business.Threshold
{
    public class DirChannelAlogrithm : IThresholdAlgorithm
    {
        public long Calculate(IThresholdCapture captureValue)
        {
            ThresholdValue threshValue = captureValue.TargetThreshold;
            long threshsize = threshValue.Value;
            long actualsize = captureValue.Source;
            if (threshsize == 0 || actualsize <= threshsize)
            {
                return -1L;
            }

            // Example: a limit of 104,857,600, Percent 0.3 and a size of 125,829,120 give
            // 125,829,120 − 73,400,320 = 52,428,800.
            return (long)((decimal)actualsize - (decimal)threshsize * (1 - threshValue.Percent));
        }
    }
}
