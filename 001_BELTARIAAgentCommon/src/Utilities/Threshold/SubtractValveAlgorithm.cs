/*
 * Computes how far the captured source exceeds the threshold: Source 120 against Value 100 gives
 * 20, and Source 80 gives -20.
 */
namespace BELTARIA.Agent.Common.Utilities.Threshold
{
    //First algorithem
    public class SubtractValveAlgorithm : IThresholdAlgorithm
    {
        #region IThresholdAlgorithm Members

       public long Calculate(IThresholdCapture captureValue)
        {
            return captureValue.Source - captureValue.TargetThreshold.Value;       
        }

        #endregion
    }
}
