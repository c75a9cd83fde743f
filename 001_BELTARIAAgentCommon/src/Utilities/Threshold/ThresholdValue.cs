/*
 * Holds a threshold as an absolute Value and a Percent. A Value of 0 makes ThresholdTriggerAgent
 * skip notification.
 */
namespace BELTARIA.Agent.Common.Utilities.Threshold
{
   public class ThresholdValue
    {
        private long value;

        public long Value
        {
            get { return value; }
            set { this.value = value; }
        }

        private decimal percent;

        public decimal Percent
        {
            get { return percent; }
            set { percent = value; }
        }
    }
}
