/*
 * Action contexts for task actions. The base captures the selected task's GUID and enables task
 * refresh when built, then loads the task lazily. FilterTaskActionContext.Create turns a parameter
 * string into a context filtering by status or, failing that, by category. Both concrete filter
 * contexts run the base constructor first.
 */
using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using System.Windows.Forms;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Console
{
    internal class TaskActionContext : ActionContext
    {
        internal TaskActionContext()
        {
            this.TaskHandler.RefreshEnabled = true;
            taskGuid = SourceForm.GetSelectedTaskGuid();
        }

        string taskGuid;
        TaskEntity task;

        internal string TaskGuid
        {
            get { return taskGuid; }
            set { taskGuid = value; }
        }

        /// <summary>
        /// Loaded on first access and kept. A null result is not kept, so a later access tries
        /// again. Changing TaskGuid afterwards does not reload it.
        /// </summary>
        internal TaskEntity Task
        {
            get
            {
                if (task == null)
                {
                    task = TaskHandler.GetTask(taskGuid);
                }

                return task;
            }
        }
    }

    /// <summary>
    /// FilterTaskActionContext
    /// </summary>
    internal class FilterTaskActionContext : TaskActionContext
    {
        /// <summary>
        /// A string naming a TaskStatus member wins over TaskCategory, and a numeric string in
        /// range parses as a status even with no matching member. Only when both parses fail is an
        /// ArgumentException carrying the parameters thrown.
        /// </summary>
        internal static FilterTaskActionContext Create(string parameters, bool isFromMenu)
        {
            try
            {
                TaskStatus status = (TaskStatus)Enum.Parse(typeof(TaskStatus), parameters);
                return new FilterTaskByStatusActionContext(status, isFromMenu);
            }
            catch (ArgumentException) { }

            try
            {
                TaskCategory category = (TaskCategory)Enum.Parse(typeof(TaskCategory), parameters);
                return new FilterTaskByCategoryActionContext(category, isFromMenu);
            }
            catch (ArgumentException e)
            {
                throw new ArgumentException("Invalid FilterTaskActionContext, parameters:" + parameters, e);
            }
        }

        
    }

    internal class FilterTaskByCategoryActionContext : FilterTaskActionContext
    {
        private TaskCategory category;
        internal TaskCategory Category
        {
            get { return category; }
        }

        internal FilterTaskByCategoryActionContext(TaskCategory category, bool isFromMenu)
            : base()
        {
            this.category = category;
            this.isFromMenu = isFromMenu;
        }

    }

    internal class FilterTaskByStatusActionContext : FilterTaskActionContext
    {
        private TaskStatus status;
        internal TaskStatus Status
        {
            get { return status; }
        }

        internal FilterTaskByStatusActionContext(TaskStatus status, bool isFromMenu)
        {
            this.status = status;
            this.isFromMenu = isFromMenu;
        }
    }
}
