/*
 * Contract for work started by Run, with a settable running flag.
 */
namespace BELTARIA.Agent.Common.Utilities.Threading
{
    public interface Runnable
    {
        void Run();

        bool IsRunning
        {
            get;
            set;
        }
    }
}
