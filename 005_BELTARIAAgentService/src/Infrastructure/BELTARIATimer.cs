/*
 * Fires an ISchedule task at the run times of its schedule on a one-shot System.Threading.Timer
 * that is re-armed after each run. Start computes the first time after now; each callback runs the
 * task unless it is still running, then schedules from the planned time rather than the clock.
 * GetNextRunTime works only on the ScheduleEntity it is given, and RunsOn filters the days for the
 * weekly and monthly kinds. The enabled flag and the timer are shared by Start, Stop and the
 * callbacks, and every change to them happens under syncRoot.
 */
using System;
using System.Threading;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure
{
    /// <summary>
    /// Runs a schedule task at the times its ScheduleEntity gives: once at StartTime (None),
    /// every RecurrenceUnit hours (Hourly), daily, on the week days (1 = Sunday) or the day of
    /// the month in Days at StartTime's time of day, within RangeStart..RangeEnd. Disabled never runs.
    /// </summary>
    public class BELTARIATimer
    {
        private static ILogger logger = LogManager.Logger;

        private ISchedule task;
        private Timer timer;
        private bool enabled = false;
        private object syncRoot = new object();

        public BELTARIATimer(ISchedule task)
        {
            this.task = task;
        }

        public bool isEnabled()
        {
            return enabled;
        }

        public void Start()
        {
            lock (syncRoot)
            {
                enabled = true;
                ScheduleNext(DateTime.Now);
            }
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                enabled = false;
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private void ScheduleNext(DateTime after)
        {
            DateTime? next = GetNextRunTime(task.ScheduleInfo, after);
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            if (next == null)
            {
                logger.Info(string.Format("Task [{0}] has no further run in its schedule", task.Name));
                enabled = false;
                return;
            }
            // A run time already past, as after a run that outlasted later slots, gives a due of 0
            // and the timer fires at once.
            long due = Math.Max(0, (long)(next.Value - DateTime.Now).TotalMilliseconds);
            // A Timer counts at most 2^32-2 ms: a later run is reached in several waits.
            long wait = Math.Min(due, (long)uint.MaxValue - 1);
            DateTime planned = next.Value;
            // planned and the reached flag are captured for this arming, so a callback at the end
            // of a partial wait knows to re-arm instead of running.
            timer = new Timer(delegate(object state) { OnTimer(planned, wait == due); }, null, wait, Timeout.Infinite);
            logger.Debug(string.Format("Task [{0}] next run at {1}", task.Name, planned));
        }

        private void OnTimer(DateTime planned, bool reached)
        {
            lock (syncRoot)
            {
                // A callback queued before Stop finds enabled false and does nothing.
                if (!enabled)
                {
                    return;
                }
                if (!reached)
                {
                    // Searching from 1 ms before planned finds planned again, as long as the
                    // schedule is unchanged, with a fresh wait measured from now.
                    ScheduleNext(planned.AddMilliseconds(-1));
                    return;
                }
            }
            // The task runs outside the lock, so Stop is not blocked for the length of a run.
            if (!task.IsRunning)
            {
                task.Run();
            }
            else
            {
                logger.Warning(string.Format("Task [{0}] is still running, the run at {1} is skipped", task.Name, planned));
            }
            lock (syncRoot)
            {
                if (enabled)
                {
                    // Scheduling from planned rather than now keeps the runs on the schedule's own
                    // times.
                    ScheduleNext(planned);
                }
            }
        }

        /// <summary>
        /// The first run time of the schedule later than the given time, or null
        /// </summary>
        public static DateTime? GetNextRunTime(ScheduleEntity schedule, DateTime after)
        {
            if (schedule == null || schedule.RecurrenceType == RecurrenceType.Disabled)
            {
                return null;
            }
            // RangeStart can push the effective start later, while StartTime still gives the time
            // of day for the day-based kinds.
            DateTime start = schedule.StartTime;
            if (start < schedule.RangeStart)
            {
                start = schedule.RangeStart;
            }
            DateTime? next = null;
            switch (schedule.RecurrenceType)
            {
                case RecurrenceType.None:
                    next = start > after ? start : (DateTime?)null;
                    break;
                case RecurrenceType.Hourly:
                    int hours = Math.Max(1, schedule.RecurrenceUnit);
                    next = start;
                    if (start <= after)
                    {
                        // E.g. start 08:00, every 3 hours, after 14:30: 6.5 / 3 truncates to 2,
                        // plus 1 gives 3 periods, so next is 17:00.
                        long periods = (long)((after - start).TotalHours / hours) + 1;
                        next = start.AddHours(periods * hours);
                    }
                    break;
                default:
                    // Daily, weekly and monthly runs are at StartTime's time of day
                    DateTime day = (start > after ? start : after).Date;
                    // Up to 400 days are tried one by one; a weekly or monthly schedule with no
                    // matching day in that span gives null.
                    for (int i = 0; i < 400 && next == null; i++, day = day.AddDays(1))
                    {
                        DateTime candidate = day + schedule.StartTime.TimeOfDay;
                        // E.g. daily at 09:00 with after at 10:00: today's 09:00 is not later than
                        // after, so tomorrow's 09:00 is returned.
                        if (candidate <= after || candidate < start || !RunsOn(schedule, candidate))
                        {
                            continue;
                        }
                        next = candidate;
                    }
                    break;
            }
            if (next != null && next.Value > schedule.RangeEnd)
            {
                return null;
            }
            return next;
        }

        private static bool RunsOn(ScheduleEntity schedule, DateTime day)
        {
            switch (schedule.RecurrenceType)
            {
                case RecurrenceType.Weekly:
                    // Wednesday has DayOfWeek 3, so Days must hold 4.
                    return schedule.Days.Contains((int)day.DayOfWeek + 1);
                case RecurrenceType.Monthly:
                    // Only the first entry of Days counts; without entries the day of StartTime is
                    // used.
                    int dayOfMonth = schedule.Days.Count > 0 ? schedule.Days[0] : schedule.StartTime.Day;
                    // A day the month lacks (e.g. 31) falls on its last day
                    return day.Day == Math.Min(dayOfMonth, DateTime.DaysInMonth(day.Year, day.Month));
                default:
                    return true;
            }
        }
    }
}
