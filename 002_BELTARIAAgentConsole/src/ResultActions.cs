/*
 * Provides result-related actions, each a ResultAction subclass that reads its ActionContext and
 * forwards the work to the context's ResultHandler. The single-result actions cast the context to
 * ResultActionContext and stop early on a negative ID or a null entity, while the filter action
 * expects a FilterResultActionContext. Uploading all results instead runs a task named by the
 * shared BELTARIAContext in a TaskExecutionThread behind a modal progress form, then shows the
 * upload report and refreshes the handler.
 */
using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    class ResultAction : Action
    {
        public ResultAction(ActionContext context) : base(context) { }

        /// <summary>
        /// Does nothing, so a plain ResultAction is a no-op; the subclasses below override it.
        /// </summary>
        public override void Execute()
        {
        }
    }

    class ConfirmResultAction : ResultAction
    {
        public ConfirmResultAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            // The cast throws if the context is not a ResultActionContext; a negative ID such as
            // -1 makes the action return without calling the handler.
            Int32 resultId = ((ResultActionContext)this.Context).ResultID;
            if (resultId < 0) return;
            Context.ResultHandler.ConfirmResult(resultId);

        }
    }

    class RejectResultAction : ResultAction
    {
        public RejectResultAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Int32 resultId = ((ResultActionContext)this.Context).ResultID;
            if (resultId < 0) return;

            Context.ResultHandler.RejectResult(resultId);
        }

    }

    class ConfirmAllResultsAction : ResultAction
    {
        public ConfirmAllResultsAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            // Unlike the single-result actions, this one needs no ID and does not cast the
            // context.
            Context.ResultHandler.ConfirmAllResults();
        }
    }

    class UploadResultAction : ResultAction
    {
        public UploadResultAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            Int32 resultId = ((ResultActionContext)this.Context).ResultID;
            if (resultId < 0) return;

            Context.ResultHandler.UploadResult(resultId);
        }
    }

    class UploadAllResultsAction : ResultAction
    {
        public UploadAllResultsAction(ActionContext context) : base(context) { }

        public override void Execute()
        {
            // The task GUID comes from the shared singleton context, not from this action's
            // context.
            String taskGuid = BELTARIAContext.Instance.UploadResultTaskGuid;
            try
            {
                TaskExecutionThread exeThd = new TaskExecutionThread(taskGuid);
                FormProgress frmProgress = new FormProgress();
                // The progress form receives IsFinished through CheckFinished, and ShowDialog
                // blocks until the form closes, so Succeeded and Report are read only after that.
                frmProgress.CheckFinished += exeThd.IsFinished;
                frmProgress.ShowDialog();

                if (exeThd.Succeeded)
                {
                    ITaskReport report = exeThd.Report;
                    // The report is cast with as, so a report of another type reaches
                    // DisplayResultUploadReport as null; the list is refreshed after the report is
                    // shown.
                    Context.ResultHandler.DisplayResultUploadReport(report as UploadResultReport);
                    Context.ResultHandler.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating the thread, showing the form or handling the report
                // goes to ExceptionHelper instead of propagating to the caller.
                ExceptionHelper exHelper = new ExceptionHelper(ex);
                exHelper.Process();
            }
        }
    }

    class OpenResultAction : ResultAction
    {
        public OpenResultAction(ActionContext context) : base(context)
        {
        }

        public override void Execute()
        {
            ResultEntity result = ((ResultActionContext)this.Context).ResultEntity;
            // A null entity ends the action without opening a report.
            if (result == null) return;

            Context.ResultHandler.ViewHTMLReport(result);
        }
    }

    class FilterResultAction : ResultAction
    {
        public FilterResultAction(ActionContext context) : base(context)
        {
        }

        public override void Execute()
        {
            // The navigator switches to the task result view before the list is refreshed with the
            // chosen filter.
            Context.SourceForm.RefreshNavigator(NavButtonClickType.TaskResult);
            Context.ResultHandler.Refresh(((FilterResultActionContext)this.Context).FilterType);
            // The status display changes only when the action was started from the menu.
            if (Context.IsFromMenu)
                Context.SourceForm.SetResultStatus(((FilterResultActionContext)this.Context).FilterType);
        }
    }
}
