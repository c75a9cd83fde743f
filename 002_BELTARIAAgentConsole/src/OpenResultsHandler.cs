/*
 * Refreshes the overview section for task results with status New, and does nothing unless
 * RefreshEnabled is set. The results and their total count come from two separate service calls,
 * and each call falls back to an empty or zero value on failure or without a database. The results
 * are copied into innerData, converted into a DataTable, and wrapped in a BindingSource for
 * displayData, while the header shows the count.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console
{
    public class OpenResultsHandler:OverviewHandler
    {
        public override void Refresh()
        {
            if (!RefreshEnabled)
            {
                LogManager.Logger.Info("Current form is not overview, no need to refresh");
                return;
            }

            //refresh tasks display
            LogManager.Logger.Info("Display task results, status = New");

            List<ResultEntity> resultEntities = this.GetResults();

            // Counted separately from the fetched list, so the two values can differ, and a
            // failing service reports one error for each call.
            long count = this.GetResultsCount();
            
            // Convert 'List<ResultEntity>' to 'ArrayList', because ConvertList2Table needs an ARRAYLIST
            innerData = new ArrayList();
            innerData.AddRange(resultEntities); 

            // An extra "more items" row, with only Name set, is added when the count exceeds six.
            // A count of 10 adds it, but a count of exactly 6 does not.
            if (6 < count)
            {
                ResultEntity moreItemIndicator = new ResultEntity();
                moreItemIndicator.Name = GeneralResources.Overview_Text_MoreItemIndicator;
                innerData.Add(moreItemIndicator);
            }

            BindingSource bindingSource = new BindingSource();

            DataTable ds = new DataTable();
            // ConvertList2Table fills ds from innerData, so the extra row becomes part of the
            // table too.
            this.ConvertList2Table(innerData, ds);

            bindingSource.DataSource = ds;
            displayData = bindingSource;

            headerText = string.Format(GeneralResources.Result_Status_ToBeConfirmed, count);

            base.Refresh();
        }

        private List<ResultEntity> GetResults()
        {
            List<ResultEntity> results = new List<ResultEntity>();

            // The following code makes sure that if we are not connected to a database
            // we won't attempt to use the taskService at all.
            if (!DbAvailable)
            {
                return results;
            }

            try
            {
                results = taskService.GetResultsByStatus(6, 1, "CreateTime", false, new ResultStatus[] { ResultStatus.New });
                
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Refresh to be confirmed task results failed", ex);
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
            }

            return results;
        }


        private long GetResultsCount()
        {
            long count = 0;

            // The following code makes sure that if we are not connected to a database
            // we won't attempt to use the taskService at all.
            if (!DbAvailable)
            {
                return count;
            }

            try
            {
                // Only ResultStatus.New is counted, matching the status filter used by GetResults.
                // On failure the count stays 0 and the header shows zero.
                count = taskService.GetResultCountByStatus(new ResultStatus[] { ResultStatus.New });
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Refresh to be confirmed task results failed", ex);
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
            }

            return count;
        }
    }
}
