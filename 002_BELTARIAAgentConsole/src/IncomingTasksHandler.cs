/*
 * Refreshes the overview section listing tasks with status New, and does nothing unless
 * RefreshEnabled is set. The full list goes to innerData and its count into the header.
 * displayData receives at most six tasks followed by an extra "more items" row. The list is empty
 * when the database is marked unavailable or when the service call fails, in which case the error
 * is logged and shown through ExceptionHelper.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console
{
    public class IncomingTasksHandler:OverviewHandler
    {
        public override void Refresh()
        {
            if (!RefreshEnabled)
            {
                LogManager.Logger.Info("Current form is not overview, no need to refresh");
                return;
            }

            //refresh tasks display
            LogManager.Logger.Info("Display tasks, status = New");
            #region

            innerData = this.GetIncomingTasks();


            ArrayList gridData = new ArrayList();

            int count = 0;
            foreach (TaskEntity entity in innerData)
            {
                gridData.Add(entity);
                count++;

                // Adding the sixth task appends a row with ID 0 and the "more items" text and
                // stops the loop. Nine tasks give 7 rows, exactly six tasks also give 7 rows, and
                // four tasks give 4 rows.
                if (count == 6)
                {
                    TaskEntity moreItemIndicator = new TaskEntity();
                    moreItemIndicator.ID = 0;
                    moreItemIndicator.Name = GeneralResources.Overview_Text_MoreItemIndicator;
                    gridData.Add(moreItemIndicator);

                    break;
                }
            }

            displayData = gridData;
            #endregion

            // The header shows the full count, for example 9, not the number of rows displayed.
            headerText = string.Format( GeneralResources.Task_Status_Incoming, innerData.Count);

            base.Refresh();
        }

        private ArrayList GetIncomingTasks()
        {
            ArrayList incomingTasks = new ArrayList();

            // The following code makes sure that if we are not connected to a database
            // we won't attempt to use the taskService at all.
            if (!DbAvailable)
            {
                return incomingTasks;
            }

            try
            {
                // Get and display incomingTasks
                incomingTasks = taskService.GetTaskEntitiesByStatus(Common.Entities.TaskStatus.New);
            }
            catch (Exception ex)
            {
                // After the error is reported, the empty list created above is returned, so
                // Refresh shows zero tasks.
                LogManager.Logger.Warning("Refresh incoming tasks failed", ex);
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
            }

            return incomingTasks;
        }
    }
}
