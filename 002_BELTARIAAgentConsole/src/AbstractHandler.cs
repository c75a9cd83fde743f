/*
 * Base for the console's data handlers. A subclass loads its data, stores it in displayData and
 * headerText, and raises OnRefreshed so subscribed forms can rebuild from DisplayData and
 * HeaderText. ConvertList2Table turns objects into an all-string DataTable by reflecting over
 * their public properties. The report methods open a result's HTML report from the results folder,
 * and when no local copy exists they first download it through the task service and save it.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using System.Runtime.Remoting;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Subscribers receive the handler itself, so one method can serve several handlers.
    /// </summary>
    public delegate void HandlerDataRefreshDelegate(AbstractHandler handler);

    public abstract class AbstractHandler
    {
        #region events
        /// <summary>
        /// The event triggered when the refresh method of the HandMessage instance
        /// is called.
        /// Idealy, the handle message should extract all handle messages
        /// from DB and update its internal data.
        /// It should be public, because different forms
        /// should subscribe the refresh event of the Control 
        /// to regenerate the UI interface.
        /// </summary>
        public event HandlerDataRefreshDelegate OnRefreshed;

        //Temporary solution for back button disable/enable
        public event EventHandler ButtonRefresh;
        public event EventHandler CountRefresh; //refresh quick lenks view by category count.

        /// <summary>
        /// The null checks avoid a NullReferenceException when nothing is subscribed; ButtonRefresh
        /// and CountRefresh pass null EventArgs.
        /// </summary>
        protected void FireButtonRefreshEvent()
        {
            if (ButtonRefresh != null)
            {
                ButtonRefresh(this, null);
            }
        }

        protected void FireCountRefreshEvent()
        {
            if (CountRefresh != null)
            {
                CountRefresh(this, null);
            }
        }

        protected void FireRefreshEvent()
        {
            if (OnRefreshed != null)
            {
                OnRefreshed(this);
            }
        }

        #endregion

        #region data and properties
        protected TaskMgrService taskService = new TaskMgrService();
        protected ConfigService configService = new ConfigService();
        protected string headerText = "Default overview header";
        public string HeaderText
        {
            get { return headerText; }
        }

        /// <summary>
        /// TaskHandler stores a BindingSource over a DataTable here, so readers must know the
        /// concrete type.
        /// </summary>
        protected object displayData;
        public object DisplayData
        {
            get { return displayData; }
        }

        protected System.Collections.ArrayList innerData;
        public System.Collections.ArrayList InnerData
        {
            get { return innerData; }
        }

        /// <summary>
        /// Defaults to false; TaskHandler's Refresh overloads record the requested filter but load
        /// nothing until it is true.
        /// </summary>
        private bool refreshEnabled;
        public bool RefreshEnabled
        {
            get { return refreshEnabled; }
            set { refreshEnabled = value; }
        }

        /// <summary>
        /// Read from the MainConsole singleton on each access, so it can change between two checks.
        /// </summary>
        protected bool DbAvailable
        {
            get { return MainConsole.Instance.DbAvailable; }
        }

        #endregion

        #region convert and display
        /// <summary>
        /// Clears the rows, adds one string column per public property of T, then adds one row per
        /// item with each value's ToString() and null stored as empty text. Columns come from
        /// typeof(T), so they exist even for an empty list. Example: Name = "a" and Note = null
        /// give the row ["a", ""].
        /// </summary>
        protected void ConvertList2Table<T>(IList<T> list, DataTable table)
        {
            Type tableType = typeof(T);
            table.Clear();

            int propertyCount = tableType.GetProperties().GetLength(0);
            foreach (PropertyInfo info in tableType.GetProperties())
            {
                table.Columns.Add(info.Name, System.Type.GetType("System.String"));
            }
            
            foreach (T instance in list)
            {
                string[] row = new string[propertyCount];
                int i = 0;
                foreach (PropertyInfo info in tableType.GetProperties())
                {
                    object obj = info.GetValue(instance, null);
                    row[i++] = obj == null ? "" : obj.ToString();
                }
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Columns come from the first element's runtime type, so every element must be of that
        /// type or GetValue throws. A null or empty list returns at once and leaves the table
        /// unchanged.
        /// </summary>
        protected void ConvertList2Table(ArrayList list, DataTable table)
        {
            if (list == null || list.Count < 1)
            {
                return;
            }

            Type tableType = list[0].GetType();
            table.Clear();

            int propertyCount = tableType.GetProperties().GetLength(0);

            foreach (PropertyInfo info in tableType.GetProperties())
            {
                table.Columns.Add(info.Name, System.Type.GetType("System.String"));
            }

            foreach (object instance in list)
            {
                string[] row = new string[propertyCount];
                int i = 0;
                foreach (PropertyInfo info in tableType.GetProperties())
                {
                    object obj = info.GetValue(instance, null);
                    row[i++] = obj == null ? "" : obj.ToString();
                }

                table.Rows.Add(row);
            }
        }
        #endregion

        #region Task result html report

        /// <summary>
        /// The report is looked up under the result's file name with ".xml" replaced by ".html", so
        /// "r.xml" becomes "r.html". An existing local copy is reused, and a failed download ends
        /// quietly because it was already logged and reported.
        /// </summary>
        public void ViewHTMLReport(ResultEntity entity)
        {
            LogManager.Logger.Info("Open file :" + entity.ToFileName());
            string resultFolder = Utility.ResultsFolder;
            string htmlFilePath = resultFolder + entity.ToFileName();
            htmlFilePath = htmlFilePath.Replace(".xml", ".html");

            #region retrieve html report from agent service
            if (!File.Exists(htmlFilePath))
            {
                if (!DownloadHTMLReport(entity, htmlFilePath))
                {
                    return;
                }
            }
            #endregion

            ViewFile(htmlFilePath);
        }

        /// <summary>
        /// Process.Start on a file path lets the Windows shell open it with the program associated
        /// with its extension.
        /// </summary>
        private void ViewFile(string fileName)
        {
            try
            {
                System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Open the file failed, file name: " + fileName, ex);
                new ExceptionHelper(ex).Process();
            }

        }

        /// <summary>
        /// The combined report file is named by the current time to the second, so two requests in
        /// the same second write the same file.
        /// </summary>
        public void ViewHTMLReport(List<ResultEntity> results)
        {
            string htmlContent = null;
            try
            {
                htmlContent = taskService.GetResultHtmlReport(results.ToArray());
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Download multiple results HTML report failed", ex);
                new ExceptionHelper(ex).Process();
                return;
            }

            string fileName = Utility.ResultsFolder + "results-" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".htm";
            if (!SaveHTMLReport(fileName, htmlContent))
            {
                return;
            }

            ViewFile(fileName);            
        }

        /// <summary>
        /// Returns false without writing anything when the service call throws.
        /// </summary>
        private bool DownloadHTMLReport(ResultEntity result, string htmlFilePath)
        {
            LogManager.Logger.Info("Download HTML result report file from agent service");
            string htmlContent = null;
            try
            {
                htmlContent = taskService.GetResultHtmlReport(result);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Get HTML result report failed, Result Name = " + result.Name, ex);
                new ExceptionHelper(ex).Process();
                return false;
            }

            return SaveHTMLReport(htmlFilePath, htmlContent);
        }

        /// <summary>
        /// Overwrites any existing file as UTF-8; a write error is logged, shown and turned into
        /// false so callers skip opening the file.
        /// </summary>
        private bool SaveHTMLReport(string htmlFilePath, string htmlContent)
        {
            LogManager.Logger.Info("Save the task result into local file");
            try
            {
                using (StreamWriter writer = new StreamWriter(htmlFilePath, false, Encoding.UTF8))
                {
                    writer.Write(htmlContent);
                }
            }
            catch(Exception ex)
            {
                LogManager.Logger.Warning("Save result file failed", ex);
                MessageHelper.ShowError("Fail to generate the local result");
                return false;
            }

            return true;
        }
        #endregion
        
        #region virtual methods
        /// <summary>
        /// Default does nothing; subclasses override it to reload their data and raise OnRefreshed.
        /// </summary>
        public virtual void Refresh()
        {
        }

        public virtual void Sort(string columnPropertyName, bool ascending)
        {
        }
        #endregion
    }
}
