/*
 * Keeps a process-wide table that maps each ISchedule task to the BELTARIATimer running it. Adding
 * a task first stops any enabled timer already registered for it, then creates, stores and starts
 * a fresh timer, so a task has at most one entry. Removing a task stops its timer if enabled and
 * drops the entry. Both operations log the table's contents afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure
{
    public sealed class Scheduler
    {
        /// <summary>
        /// Keys are tasks, compared through their Equals and GetHashCode; values are BELTARIATimer
        /// instances.
        /// </summary>
        private static Hashtable timetasks;

        static Scheduler()
        {
            timetasks = new Hashtable();
        }

        public static void addScheduleTask(ISchedule task)
        {
            checkExistTaskAndStop(task);

            BELTARIATimer timer = new BELTARIATimer(task);

            LogManager.Logger.Debug(
                string.Format("Add schedule, Task:{0}, task instance = {1}, timer instance = {2}",
                    task.Name, task.GetHashCode(), timer.GetHashCode()));
            // Overwrites any previous timer for an equal task; that timer was stopped just above
            // if it was enabled, so it does not keep running after losing its entry.
            timetasks[task] = timer;
            
            LogManager.Logger.Debug(GetSchedulerMessage());

            timer.Start();
        }

        public static void removeScheduleTask(ISchedule task)
        {
            LogManager.Logger.Debug(
                string.Format("Remove schedule, Task:{0}, task instance = {1}",
                    task.Name, task.GetHashCode()));

            checkExistTaskAndStop(task);
            // Removing an absent key does nothing in a Hashtable, so an unknown task only produces
            // the log lines.
            timetasks.Remove(task);

            LogManager.Logger.Debug(GetSchedulerMessage());
        }

        /// <summary>
        /// Stops the registered timer only when an entry exists, is non-null and reports enabled.
        /// Every other case logs the reason and returns, leaving the entry in place.
        /// </summary>
        private static void checkExistTaskAndStop(ISchedule task)
        {
            if (!timetasks.ContainsKey(task))
            {
                LogManager.Logger.Debug(string.Format(
                    "Timer doesn't exist, Task Name = {0}, Task Instance = {1}",
                    task.Name, task.GetHashCode()));
                return;
            }

            BELTARIATimer timer = (BELTARIATimer)timetasks[task];
            if (timer == null)
            {
                LogManager.Logger.Debug(string.Format(
                    "Timer is null, Task Name = {0}, Task Instance = {1}",
                    task.Name, task.GetHashCode()));
                return;
            }

            if (!timer.isEnabled())
            {
                LogManager.Logger.Debug(string.Format(
                    "Timer is disabled, Task Name = {0}, Task Instance = {1}, Timer Instance = {2}",
                    task.Name, task.GetHashCode(), timer.GetHashCode()));
                return;
            }

            timer.Stop();
        }

        private static StringBuilder GetSchedulerMessage()
        {
            StringBuilder sb = new StringBuilder(
                string.Format("Now there are {0} timers\n", timetasks.Count));
            foreach (object key in timetasks.Keys)
            {
                sb.AppendLine(string.Format("Task No = {0}, Timer No = {1}",
                      key.GetHashCode(), timetasks[key].GetHashCode()));
            }

            return sb;
        }
        
    }
}
