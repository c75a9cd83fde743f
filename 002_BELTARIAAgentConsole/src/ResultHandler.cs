/*
 * Drives the task result list. A filter is mapped to a set of ResultStatus values. The task
 * service is then queried for one page of matching results and their total. The results become a
 * DataTable-backed BindingSource, per-status counts are updated, and refresh events are raised.
 * Paging state lives in MainConsole.Instance.ResultPageSettings with 15 results per page. Confirm,
 * reject and upload actions call the service and show a message, then recompute paging and
 * refresh. Sorting clears paging before its refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    public class ResultHandler : AbstractHandler
    {
        /// <summary>
        /// The list starts on the to-be-confirmed filter; currentSortOrderAscending starts false.
        /// </summary>
        private TaskResultFilterType currentFilterType = TaskResultFilterType.ToBeConfirmed;
        private string currentSortPropertyName;
        private bool currentSortOrderAscending;

        public TaskResultFilterType CurrentFilterType
        {
            get
            {
                return currentFilterType;
            }
        }

        /// <summary>
        /// Falls back to "ID" until a column sort has been stored.
        /// </summary>
        public string CurrentSortPropertyName
        {
            get
            {
                if (currentSortPropertyName == null)
                {
                    return "ID";
                }
                return currentSortPropertyName;
            }
            set
            {
                currentSortPropertyName = value;
            }
        }

        private ResultCount count = new ResultCount();
        public ResultCount Count
        {
            get
            {
                return count;
            }
        }

        /// <summary>
        /// Stored on MainConsole.Instance, so whatever is assigned here is what every other reader
        /// of ResultPageSettings sees.
        /// </summary>
        public PageSettings PageSettings
        {
            get
            {
                return MainConsole.Instance.ResultPageSettings;
            }
            set
            {
                MainConsole.Instance.ResultPageSettings = value;
            }
        }

        /// <summary>
        /// Searches only innerData, the results last fetched (one page when paging is set). Returns
        /// null if nothing is loaded or the ID is not among them.
        /// </summary>
        public ResultEntity GetResult(int resultID)
        {
            if (innerData == null)
            {
                return null;
            }
            foreach (ResultEntity result in innerData)
            {
                if (result.ID == resultID)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Forces paging to be rebuilt, which always puts the list back on page 1.
        /// </summary>
        public override void Refresh()
        {
            Refresh(true, currentFilterType);
        }

        /// <summary>
        /// Keeps the current page only when the filter is unchanged and PageSettings already
        /// exists.
        /// </summary>
        public void Refresh(TaskResultFilterType filterType)
        {
            Refresh(false, filterType);
        }

        private void Refresh(bool forceRefreshPaging, TaskResultFilterType filterType)
        {
            //Get result status
            ResultStatus[] statusList = GetResultStatusList(filterType);

            // For example, switching from ToBeConfirmed to Rejected recomputes the page count from
            // the rejected total and starts at page 1.
            if (forceRefreshPaging || currentFilterType != filterType || PageSettings == null)
            {
                //Refresh paging
                ResetPageSettings(GetResultStatusList(filterType));
                currentFilterType = filterType;
            }

            // Filter and paging are updated even when the results form is not active, so they are
            // right when it shows again.
            if (!RefreshEnabled)
            {
                LogManager.Logger.Info("Current form is not results, no need to refresh");
                return;
            }
            
            LogManager.Logger.Info("Get results by status");
            // Replaces innerData, which ConvertList2Table then turns into the table behind
            // displayData.
            FetchResults(statusList);
            
            BindingSource bindingSource = new BindingSource();
            DataTable table = new DataTable();
            ConvertList2Table(innerData, table);
            bindingSource.DataSource = table;
            displayData = bindingSource;

            // The filter's resource string is used as a format with the total count for {0}. An
            // unknown filter gives an empty header.
            headerText = string.Format(FormatFilterType(filterType), GetResultCount(statusList));
            
            FireRefreshEvent();
            
            // Counts are reloaded after the list event fires, and before the button and count
            // events that read them.
            RefreshResultCount();
            FireButtonRefreshEvent();
            FireCountRefreshEvent();
        }

        private string FormatFilterType(TaskResultFilterType filterType)
        {
            switch (filterType)
            {
                case TaskResultFilterType.All:
                    return GeneralResources.Result_Status_All;
                case TaskResultFilterType.Outbox:
                    return GeneralResources.Result_Status_Outbox;
                case TaskResultFilterType.Rejected:
                    return GeneralResources.Result_Status_Rejected;
                case TaskResultFilterType.ToBeConfirmed:
                    return GeneralResources.Result_Status_ToBeConfirmed;
                case TaskResultFilterType.Uploaded:
                    return GeneralResources.Result_Status_Uploaded;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds paging from the total for the given statuses, always starting on page 1.
        /// </summary>
        private void ResetPageSettings(ResultStatus[] statusList)
        {
            RefreshPageSettings((int)GetResultCount(statusList), 1);
        }

        public void RefreshPageSettings()
        {
            // Keeps the current page, so PageSettings must not be null here.
            RefreshPageSettings((int)GetResultCount(GetResultStatusList(currentFilterType)), PageSettings.CurrentPage);
        }

        /// <summary>
        /// Ceiling division by 15, with the page clamped to the count. 31 results give 2 rem 1, so
        /// 3 pages, and page 5 becomes 3. Zero results give 0 pages, and any positive page becomes
        /// 0.
        /// </summary>
        private void RefreshPageSettings(int totalResultCount, int currentPage)
        {
            PageSettings s = new PageSettings();

            int pageCount = totalResultCount / 15;
            if (totalResultCount % 15 != 0)
            {
                pageCount++;
            }
            s.PageCount = pageCount;
            s.PageSize = 15;
            s.CurrentPage = currentPage > pageCount ? pageCount : currentPage;
            PageSettings = s;
        }

        /// <summary>
        /// An unmatched filter gives null, which makes FetchResults return without touching
        /// innerData.
        /// </summary>
        private ResultStatus[] GetResultStatusList(TaskResultFilterType filterType)
        {
            switch (filterType)
            {
                case TaskResultFilterType.All:
                    return new ResultStatus[] { ResultStatus.New, ResultStatus.Approved, ResultStatus.Rejected, ResultStatus.Uploaded, ResultStatus.UploadFailed };
                case TaskResultFilterType.ToBeConfirmed:
                    return new ResultStatus[] { ResultStatus.New };
                case TaskResultFilterType.Outbox:
                    return new ResultStatus[] { ResultStatus.Approved, ResultStatus.UploadFailed };
                case TaskResultFilterType.Rejected:
                    return new ResultStatus[] { ResultStatus.Rejected };
                case TaskResultFilterType.Uploaded:
                    return new ResultStatus[] { ResultStatus.Uploaded };
                default:
                    return null;
            }
        }

        /// <summary>
        /// A null or empty list returns before innerData is reset, so the old data stays. Past that
        /// point innerData is emptied first, so an unavailable database or a failed call leaves an
        /// empty list.
        /// </summary>
        private void FetchResults(params ResultStatus[] statusList)
        {
            if (statusList == null || statusList.Length == 0)
            {
                return;
            }
            innerData = new ArrayList();

            if (!DbAvailable)
            {
                return;
            }

            List<ResultEntity> tmp = null;
            try
            {
                // With paging it asks for one page, sorted by CurrentSortPropertyName; without it,
                // it asks for every matching result.
                if (PageSettings != null)
                {
                    tmp = taskService.GetResultsByStatus(PageSettings.PageSize, PageSettings.CurrentPage, CurrentSortPropertyName,
                        currentSortOrderAscending, statusList);
                }
                else
                {
                    tmp = taskService.GetResultsByStatus(statusList);
                }
                innerData.AddRange(tmp);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Get results failed", ex);
                new ExceptionHelper(ex).Process();
            }
        }

        /// <summary>
        /// Returns 0 both when the database is unavailable and when the call fails.
        /// </summary>
        private long GetResultCount(params ResultStatus[] statusList)
        {
            if (!DbAvailable)
            {
                return 0;
            }

            try
            {
                return taskService.GetResultCountByStatus(statusList);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Get results count failed", ex);
                new ExceptionHelper(ex).Process();
            }
            return 0;
        }

        /// <summary>
        /// An unavailable database swaps in a new all-zero object, so references taken earlier from
        /// Count keep the old numbers. If a call fails partway, the counts set before it are new
        /// and the rest keep their old values.
        /// </summary>
        private void RefreshResultCount()
        {
            if (!DbAvailable)
            {
                count = new ResultCount();
                return;
            }
            
            try
            {
                count.ToBeconfirmed = taskService.GetResultCountByStatus(ResultStatus.New);
                count.Confirmed = taskService.GetResultCountByStatus(ResultStatus.Approved);
                count.Rejected = taskService.GetResultCountByStatus(ResultStatus.Rejected);
                count.Uploaded = taskService.GetResultCountByStatus(ResultStatus.Uploaded);
                count.UploadFailed = taskService.GetResultCountByStatus(ResultStatus.UploadFailed);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Get results count failed", ex);
                new ExceptionHelper(ex).Process();
            }
        }

        /// <summary>
        /// Success means the returned object is an UploadResultReport with at least one success. A
        /// null result, another type or an exception shows the failure message.
        /// </summary>
        public void UploadResult(int resultID)
        {
            bool isSuccessful = false;
            try
            {
                LogManager.Logger.Info("Upload a task result ID= " + resultID);
                UploadResultReport report = taskService.ExecuteUploadTaskWithResultID(resultID) as UploadResultReport;
                if (report != null)
                {
                    isSuccessful = report.SuccessCount > 0;
                }
                LogManager.Logger.Info("Task result Upload successfully, ID=" + resultID);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Confirm task result failed, ID=" + resultID, ex);
                new ExceptionHelper(ex).Process();
            }
            MessageHelper.ShowInformation(isSuccessful ? GeneralResources.Result_Message_Uploaded : GeneralResources.Result_Error_FailedToUpload);
            RefreshPageSettings();
            Refresh();
        }

        /// <summary>
        /// A false return and an exception both end in the failure message, the latter after
        /// ExceptionHelper has handled it.
        /// </summary>
        public void ConfirmResult(int resultID)
        {
            bool isSuccessful = false;
            try
            {
                LogManager.Logger.Info("Confirming a task result ID= " + resultID);
                isSuccessful = taskService.ConfirmResultByID(resultID);
                LogManager.Logger.Info("Task result confirmed successfully, ID=" +  resultID);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Confirm task result failed, ID=" + resultID, ex);
                new ExceptionHelper(ex).Process();
            }
            MessageHelper.ShowInformation(isSuccessful ? GeneralResources.Result_Message_Confirmed : GeneralResources.Result_Error_FailedToConfirm);
            RefreshPageSettings();
            Refresh();
        }

        /// <summary>
        /// Each ID is tried on its own, so one failure does not stop the rest. The all-confirmed
        /// message is shown regardless.
        /// </summary>
        public void ConfirmAllResults(List<int> resultIDList)
        {
            foreach (int resultID in resultIDList)
            {
                try
                {
                    LogManager.Logger.Info("Confirming a task result ID= " + resultID);
                    taskService.ConfirmResultByID(resultID);
                    LogManager.Logger.Info("Task result confirmed successfully, ID=" + resultID);
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Warning("Confirm task result failed, ID=" + resultID, ex);
                    new ExceptionHelper(ex).Process();
                }
            }
            MessageHelper.ShowInformation(GeneralResources.Result_Message_AllConfirmed);
            RefreshPageSettings();
            Refresh();
        }
        /// <summary>
        /// Works only under the Rejected or ToBeConfirmed filter, mapped to that single status. Any
        /// other filter logs and returns with no message or refresh.
        /// </summary>
        public void ConfirmAllResults()
        {
            ResultStatus status;

            if (currentFilterType == TaskResultFilterType.Rejected)
            {
                status = ResultStatus.Rejected;
            }
            else if (currentFilterType == TaskResultFilterType.ToBeConfirmed)
            {
                status = ResultStatus.New;
            }
            else
            {
                LogManager.Logger.Warning("Can only Confirm all task results in status 'To-Be Confirmed' and 'Rejected'");
                return;
            }

            try
            {
                LogManager.Logger.Info("Confirming all task results in status 'To-Be Confirmed' and 'Rejected'");
                taskService.ConfirmAllResults(status);
                LogManager.Logger.Info("All task result confirmed successfully.");
            }
            catch (Exception ex)
            {
                LogManager.Logger.Info("Confirm all task results in status 'To-Be Confirmed' and 'Rejected' failed");
                new ExceptionHelper(ex).Process();
            }
            MessageHelper.ShowInformation(GeneralResources.Result_Message_AllConfirmed);
            RefreshPageSettings();
            Refresh();
        }

        /// <summary>
        /// Same flow as ConfirmResult: a false return or an exception shows the failure message,
        /// then paging and the list are refreshed.
        /// </summary>
        public void RejectResult(int resultID)
        {
            bool isSuccessful = false;
            try
            {
                LogManager.Logger.Info("Rejecting a task result ID= " + resultID);
                isSuccessful = taskService.RejectResultByID(resultID);
                LogManager.Logger.Info("Task result rejected successfully, ID=" + resultID);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Rejected task result failed, ID=" + resultID, ex);
                new ExceptionHelper(ex).Process();
            }
            MessageHelper.ShowInformation(isSuccessful ? GeneralResources.Result_Message_Rejected : GeneralResources.Result_Error_FailedToReject);
            RefreshPageSettings();
            Refresh();
        }

        /// <summary>
        /// The all-uploaded message needs no failures, no ignored items and at least one success. A
        /// 0/0/0 report falls through to the formatted counts.
        /// </summary>
        public void DisplayResultUploadReport(UploadResultReport report)
        {
            if (report == null)
            {
                return;
            }

            if (report.FailureCount == 0 && report.IgnoreCount == 0 && report.SuccessCount> 0)
            {
                MessageHelper.ShowInformation(GeneralResources.Result_Message_AllUploaded);
            }
            else
            {
                MessageHelper.ShowInformation(string.Format(ResourceHelper.Instance.FormatResourceString(GeneralResources.Task_Info_ResultUploadReport), report.SuccessCount, report.FailureCount, report.IgnoreCount));
            }
        }

        /// <summary>
        /// Stores the sort column and direction for FetchResults, and clears PageSettings so the
        /// refresh rebuilds paging from page 1.
        /// </summary>
        public override void Sort(string columnPropertyName, bool ascending)
        {
            base.Sort(columnPropertyName, ascending);
            
            currentSortPropertyName = columnPropertyName;
            currentSortOrderAscending = ascending;
            PageSettings = null;
            Refresh();
        }
    }
}
