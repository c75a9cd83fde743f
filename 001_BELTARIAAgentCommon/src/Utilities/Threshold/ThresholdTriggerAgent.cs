/*
 * Notifies listeners in the observer style. It computes a difference from the capture with the
 * supplied algorithm and passes it to every attached listener.
 */
using System;
using System.Collections;

namespace BELTARIA.Agent.Common.Utilities.Threshold
{
    //This is a subjct
    public class ThresholdTriggerAgent
    {
        #region member variables

        IThresholdCapture captureValue;
        IThresholdAlgorithm caclulate;
        /// <summary>
        /// Listeners are called in the order attached. Attaching one twice calls it twice, and
        /// Detach removes only its first entry.
        /// </summary>
        ArrayList thresholderList = new ArrayList();

        #endregion

        public ThresholdTriggerAgent(IThresholdCapture captureValue,
            IThresholdAlgorithm caclulate)
        {
            this.captureValue = captureValue;
            this.caclulate = caclulate;
        }

        public void Attach(IThresholdListener thresholder)
        {
            thresholderList.Add(thresholder);
        }

        public void Detach(IThresholdListener thresholder)
        {
            thresholderList.Remove(thresholder);
        }

        // Notify the current action status
        public void Notify()
        {
            // A threshold Value of 0 turns notification off; no listener is called.
            if (captureValue.TargetThreshold.Value == 0)
            {
                return;
            }

            long difference = caclulate.Calculate(captureValue);
            foreach (IThresholdListener thresholder in thresholderList)
            {
                // watch source size changed
                thresholder.Action(difference);
            }
        }
    }
}
