using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.Infrastructure
{
    /// <summary>
    /// A scheduled job. The running and out-of-schedule flags are settable so the scheduler that
    /// invokes Run can track its state.
    /// </summary>
    public interface ISchedule
    {
        /// <summary>
        /// Name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Schedule information
        /// </summary>
        ScheduleEntity ScheduleInfo { get; }

        /// <summary>
        /// Invoke schedule method
        /// </summary>
        void Run();

        /// <summary>
        /// Get or set schedule is running
        /// </summary>
        bool IsRunning { get; set; }

        /// <summary>
        /// Get or set schedule is out of schedule
        /// </summary>
        bool IsOutOfSchedule { get; set; }
    }
}
