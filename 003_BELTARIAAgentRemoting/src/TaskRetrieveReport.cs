/*
 * Records the outcome of each retrieved task as an item and reports tallies per action that
 * include only successful items. Add appends items, and the indexer reads them by position. The
 * counts rescan the whole list on every read.
 */
namespace BELTARIA.Agent.Remoting
{
    using System;
    using System.Collections.Generic;
    using BELTARIA.Agent.Remoting;

    [Serializable]
    public class TaskRetrieveReport : TaskReport
    {
        private List<TaskRetrieveReportItem> items = new List<TaskRetrieveReportItem>();


        public void Add(string taskName, string guid, RetrieveAction action, TaskExecutionResult result)
        {
            TaskRetrieveReportItem item = new TaskRetrieveReportItem();
            item.TaskName = taskName;
            item.Guid = guid;
            item.Action = action;
            item.Result = result;

            items.Add(item);
        }

        /// <summary>
        /// Sums only successful New and Update items, so successful Uninstall items and all
        /// failures are left out. For example, two new successes, one failed update and one
        /// uninstall success give 2.
        /// </summary>
        public int Count
        {
            get
            {
                return this.NewTaskCount + this.UpdateTaskCount;
            }
        }

        /// <summary>
        /// Indexes every stored item, including failures, so valid indexes can run past Count.
        /// </summary>
        public TaskRetrieveReportItem this[int index]
        {
            get { return items[index]; }
        }

        public int NewTaskCount
        {
            get
            {
                return this.GetItemCount(RetrieveAction.New);
            }
        }

        public int UpdateTaskCount
        {
            get
            {
                return this.GetItemCount(RetrieveAction.Update);
            }
        }

        public int UninstallTaskCount
        {
            get
            {
                return this.GetItemCount(RetrieveAction.Uninstall);
            }
        }

        private int GetItemCount(RetrieveAction action)
        {
            if (items == null)
                return 0;

            int count = 0;
            foreach (TaskRetrieveReportItem item in items)
                if (item.Result == TaskExecutionResult.Success && item.Action == action)
                    count++;

            return count;
        }
    }
}
