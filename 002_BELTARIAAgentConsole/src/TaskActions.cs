/*
 * Task commands for the console, each an Action whose Execute reads the ActionContext (cast to
 * TaskActionContext or a filter context) and hands work to the context's TaskHandler,
 * ResultHandler or SourceForm. The retrieve and execute actions run a TaskExecutionThread behind a
 * modal FormProgress that polls the thread's IsFinished through its CheckFinished event. Only when
 * the run succeeds do they show the report and refresh the views. Before executing, the code
 * checks that at least one company is enabled, except for healing tasks, and asks for confirmation
 * before the restore task runs. The management actions pass the task GUID to one TaskHandler
 * operation, and the filter actions switch the navigator to tasks before reloading the list.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Base for the task commands; its own Execute does nothing.
    /// </summary>
    internal class TaskAction : Action
    {
        public TaskAction(ActionContext context) : base(context) { }

        public override void Execute() { }
    }

    internal class RetrieveTaskAction : TaskAction
    {
        public RetrieveTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            // The GUID comes from the singleton BELTARIAContext, so this action does not cast
            // Context to TaskActionContext.
            string taskGuid = BELTARIAContext.Instance.RetrieveTaskGuid;
            try
            {
                TaskExecutionThread execution = new TaskExecutionThread(taskGuid);
                FormProgress progress = new FormProgress();
                // The handler is attached before ShowDialog because ShowDialog blocks until the
                // progress dialog closes.
                progress.CheckFinished += execution.IsFinished;

                progress.ShowDialog();

                if (execution.Succeeded)
                {
                    Context.TaskHandler.DisplayReport(execution.Report);
                    // Unlike ExecuteTaskAction, this enables refreshing on the task handler before
                    // refreshing, and it leaves the result view alone.
                    Context.TaskHandler.RefreshEnabled = true;
                    Context.TaskHandler.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from starting the thread, showing the dialog or the handler calls are
                // passed to ExceptionHelper instead of leaving Execute.
                new ExceptionHelper(ex).Process();
            }
        }
    }

    internal class ImportTaskAction : TaskAction
    {
        public ImportTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = GeneralResources.Dialog_TaskImport_Title;
            dialog.Filter = GeneralResources.Dialog_TaskImport_Filter_Text;
            // Cancel or closing the dialog ends the action without importing anything.
            if (dialog.ShowDialog() != DialogResult.OK) return;

            Context.TaskHandler.Import(dialog.FileName);
        }
    }

    internal class ExecuteTaskAction : TaskAction
    {
        public ExecuteTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            // These casts sit outside the try, so a context that is not a TaskActionContext throws
            // out of Execute.
            string taskGuid = ((TaskActionContext)Context).TaskGuid;
            TaskEntity task = ((TaskActionContext)Context).Task;
            if (task == null) return;
            // The guards run in order: a null task exits silently, a Healing task skips the
            // company check, and any other category needs an enabled company. For example, a
            // Healing task still runs when no companies exist.
            if (task.Category != TaskCategory.Healing && !CheckCompanyConfig()) return;
            // For the restore task the user must confirm; ConfirmInCompanies returns false on any
            // answer other than Yes, or on error.
            if (taskGuid == BELTARIAContext.Instance.RestoreTaskGuid && !ConfirmInCompanies()) return;

            try
            {
                TaskExecutionThread execution = new TaskExecutionThread(taskGuid);
                FormProgress progress = new FormProgress();
                progress.CheckFinished += execution.IsFinished;

                progress.ShowDialog();

                if (execution.Succeeded)
                {
                    Context.TaskHandler.DisplayReport(execution.Report);
                    Context.TaskHandler.Refresh();
                    Context.ResultHandler.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                new ExceptionHelper(ex).Process();
            }
        }

        /// <summary>
        /// Returns true only if GetCompanies yields a List&lt;CompanyEntity&gt; with at least one
        /// Enabled entry. The as cast turns any other collection type into null, which is treated
        /// like an empty list. No companies and all-disabled companies show the same error, and
        /// exceptions are reported and give false.
        /// </summary>
        private bool CheckCompanyConfig()
        {
            try
            {
                TaskMgrService service = new TaskMgrService();
                System.Collections.Generic.List<CompanyEntity> companies = service.GetCompanies() as System.Collections.Generic.List<CompanyEntity>;
                if (companies == null || companies.Count == 0)
                {
                    MessageHelper.ShowError(GeneralResources.TaskDetail_Error_NoCompany);
                    return false;
                }
                bool flag = false;
                foreach (CompanyEntity company in companies)
                {
                    if (company.Enabled)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    MessageHelper.ShowError(GeneralResources.TaskDetail_Error_NoCompany);
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                new ExceptionHelper(ex).Process();
                return false;
            }
        }

        /// <summary>
        /// Joins the DbName of each enabled company into the restore message and returns true only
        /// if the user answers Yes. Enabled companies "A" and "B" build "A, B, ", which is trimmed
        /// to "A, B".
        /// </summary>
        private bool ConfirmInCompanies()
        {
            bool flag2;
            try
            {
                TaskMgrService service = new TaskMgrService();
                System.Collections.Generic.List<CompanyEntity> companies = service.GetCompanies() as System.Collections.Generic.List<CompanyEntity>;
                string str = "";
                foreach (CompanyEntity company in companies)
                {
                    if (company.Enabled)
                    {
                        str = str + company.DbName + ", ";
                    }
                }
                // TrimEnd takes a set of characters, not a suffix, so it strips every trailing ','
                // and ' ', including any at the end of the last DbName.
                str = str.TrimEnd(", ".ToCharArray());
                flag2 = MessageHelper.ShowConfirmation(ResourceHelper.Instance.FormatResourceString(string.Format(GeneralResources.Task_Info_DbRestore, str))) == DialogResult.Yes;
            }
            catch (System.Exception ex)
            {
                new ExceptionHelper(ex).Process();
                flag2 = false;
            }

            return flag2;
        }
    }

    /// <summary>
    /// Base for actions that pass only the task GUID to one TaskHandler operation.
    /// </summary>
    internal class ManageTaskAction : TaskAction
    {
        /// <summary>
        /// Read from the context on each access; the context must be a TaskActionContext.
        /// </summary>
        protected string TaskGuid { get { return ((TaskActionContext)Context).TaskGuid; } }

        public ManageTaskAction(ActionContext context) : base(context) { }

        public override void Execute() { }
    }

    internal class ApproveTaskAction : ManageTaskAction
    {
        public ApproveTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Context.TaskHandler.ApproveTask(TaskGuid);
        }
    }

    internal class RejectTaskAction : ManageTaskAction
    {
        public RejectTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Context.TaskHandler.RejectTask(TaskGuid);
        }
    }

    internal class ActivateTaskAction : ManageTaskAction
    {
        public ActivateTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Context.TaskHandler.ActivateTask(TaskGuid);
        }
    }

    internal class DeactivateTaskAction : ManageTaskAction
    {
        public DeactivateTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Context.TaskHandler.DeactivateTask(TaskGuid);
        }
    }

    internal class OpenTaskDetailAction : TaskAction
    {
        protected ResultHandler resultHandler;
        protected TaskEntity task;

        public OpenTaskDetailAction(ActionContext context) : base(context)
        {
            // The task and result handler are captured when the action is built, while Execute
            // reads TaskGuid from the context when it runs.
            this.task = ((TaskActionContext)Context).Task;
            this.resultHandler = ((TaskActionContext)Context).ResultHandler;
        }

        public override void Execute()
        {
            // The dialog is modal, so Execute returns only after FormTask closes.
            FormTask form = new FormTask(Context.TaskHandler, this.resultHandler, ((TaskActionContext)Context).TaskGuid);

            form.ShowDialog();
        }
    }

    internal class UninstallTaskAction : ManageTaskAction
    {
        public UninstallTaskAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Context.TaskHandler.UninstallTask(TaskGuid);
        }
    }

    internal class FilterTaskByCategoryAction : TaskAction
    {
        public FilterTaskByCategoryAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            // The navigator is switched to the task view before the list is filtered, for both
            // filter actions.
            Context.SourceForm.RefreshNavigator(NavButtonClickType.Task);
            Context.TaskHandler.Refresh(((FilterTaskByCategoryActionContext)Context).Category);
        }
    }

    internal class FilterTaskByStatusAction : TaskAction
    {
        public FilterTaskByStatusAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Context.SourceForm.RefreshNavigator(NavButtonClickType.Task);
            Context.TaskHandler.Refresh(((FilterTaskByStatusActionContext)Context).Status);
            // Only a filter chosen from a menu also sets the form's task status to the chosen
            // value.
            if (Context.IsFromMenu)
            {
                Context.SourceForm.SetTaskStatus(((FilterTaskByStatusActionContext)Context).Status);
            }
        }
    }
}
