/*
 * Declares a single Trigger call with no arguments or result.
 */
namespace BELTARIA.Agent.Common.Utilities.Threshold
{
    public interface IThresholderProxy
    {
        void Trigger();
    }
}
