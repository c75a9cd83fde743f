using System;
using System.Net;
using System.Text;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Service.GetTaskListWS;
using BELTARIA.Agent.Service.GetTaskWS;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.UploadResultWS;

namespace BELTARIA.Agent.Service.Business.BackendProxy
{
    /// <summary>
    /// SAP backend proxy component: the task list, the task templates and the result upload of
    /// the backend web service at SAPChannelConfig.URL. Every call logs on with the SAP channel's
    /// user name and password and names the S number as IV_USER.
    /// </summary>
    public class BackendProxy
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static ILogger logger = LogManager.Logger;

        /// <summary>
        /// OV_RETURN_FLAG of a successful backend call
        /// </summary>
        private const string RETURN_FLAG_SUCCESS = "S";

        /// <summary>
        /// Singleton share instance
        /// </summary>
        private static BackendProxy instance = null;

        private static readonly object syncRoot = new object();

        private BackendProxy()
        {
        }

        /// <summary>
        /// Use singleton instance
        /// </summary>
        public static BackendProxy GetInstance()
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new BackendProxy();
                }
                return instance;
            }
        }

        #region task retrieval

        /// <summary>
        /// Get the task list of the backend with the SAP channel settings
        /// </summary>
        /// <returns>GUID, status text (Published or Invalid) and version of each task</returns>
        public _SPN_S_B1_BELTARIA_TASKLIST[] GetTaskList()
        {
            SAPChannelConfig sapChannel = GetSapChannel();
            return GetTaskList(sapChannel.UserName, sapChannel.Password, sapChannel.S_Number);
        }

        private _SPN_S_B1_BELTARIA_TASKLIST[] GetTaskList(string userName, string password, string sNumber)
        {
            logger.Debug("Get the task list from the backend");
            try
            {
                _SPN_FM_B1_BELTARIA_GET_TASKLISTService ws = new _SPN_FM_B1_BELTARIA_GET_TASKLISTService();
                SetCredentials(ws, userName, password);

                string message;
                _SPN_S_B1_BELTARIA_TASKLIST[] taskList;
                string flag = ws._SPN_FM_B1_BELTARIA_GET_TASKLIST(B1ServerProxy.B1ServerProxy.GetLanguage(), B1ServerProxy.B1ServerProxy.GetSysNumber(), sNumber, out message, out taskList);
                if (flag != RETURN_FLAG_SUCCESS)
                {
                    throw new ApplicationException(string.Format("Backend refused the task list: {0}", message));
                }

                int count = taskList == null ? 0 : taskList.Length;
                AuditLogService.Instance.LogBackendOperation(AuditType.Information, "Get Task List", string.Format("{0} tasks listed", count));
                return taskList;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the task list from the backend", ex);
                AuditLogService.Instance.LogBackendOperation(AuditType.Error, "Get Task List", string.Format("Failed to get the task list: {0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Get the task template of the given task from the backend
        /// </summary>
        /// <param name="taskGuid">backend task GUID (10 digits)</param>
        /// <returns>task template XML (task_template_content)</returns>
        public string GetTaskByGUID(string taskGuid)
        {
            logger.Debug("Get the task from the backend, GUID = " + taskGuid);
            try
            {
                SAPChannelConfig sapChannel = GetSapChannel();
                _SPN_FM_B1_BELTARIA_GET_TASKService ws = new _SPN_FM_B1_BELTARIA_GET_TASKService();
                SetCredentials(ws, sapChannel.UserName, sapChannel.Password);

                string message;
                byte[] taskData;
                // No version is asked for: the backend sends its current version of the task.
                string flag = ws._SPN_FM_B1_BELTARIA_GET_TASK(B1ServerProxy.B1ServerProxy.GetLanguage(), B1ServerProxy.B1ServerProxy.GetSysNumber(), taskGuid, string.Empty, sapChannel.S_Number, out message, out taskData);
                if (flag != RETURN_FLAG_SUCCESS || taskData == null)
                {
                    throw new ApplicationException(string.Format("Backend refused task {0}: {1}", taskGuid, message));
                }

                AuditLogService.Instance.LogBackendOperation(AuditType.Information, "Get Task", string.Format("Task {0} downloaded", taskGuid));
                return Encoding.UTF8.GetString(taskData);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get the task from the backend, GUID = " + taskGuid, ex);
                AuditLogService.Instance.LogBackendOperation(AuditType.Error, "Get Task", string.Format("Failed to download task {0}: {1}", taskGuid, ex.Message));
                throw;
            }
        }

        #endregion

        #region result upload

        /// <summary>
        /// Upload a task result to the backend
        /// </summary>
        /// <param name="taskResult">TASKRESULT XML</param>
        /// <param name="message">the backend's return message</param>
        /// <returns>true when the backend accepted the result</returns>
        public bool UploadTaskResult(string taskResult, out string message)
        {
            logger.Debug("Upload a task result to the backend");
            message = string.Empty;
            try
            {
                SAPChannelConfig sapChannel = GetSapChannel();
                _SPN_FM_B1_BELTARIA_UPLOAD_RESULTService ws = new _SPN_FM_B1_BELTARIA_UPLOAD_RESULTService();
                SetCredentials(ws, sapChannel.UserName, sapChannel.Password);

                string flag = ws._SPN_FM_B1_BELTARIA_UPLOAD_RESULT(B1ServerProxy.B1ServerProxy.GetDatabaseType(), B1ServerProxy.B1ServerProxy.GetBELTARIAVersion(), Encoding.UTF8.GetBytes(taskResult), B1ServerProxy.B1ServerProxy.GetSysNumber(), sapChannel.S_Number, out message);
                bool uploaded = flag == RETURN_FLAG_SUCCESS;

                AuditLogService.Instance.LogBackendOperation(uploaded ? AuditType.Information : AuditType.Error, "Upload Result", string.Format("{0} to upload result: {1}", uploaded ? "Successful" : "Failed", message));
                return uploaded;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to upload the task result to the backend", ex);
                AuditLogService.Instance.LogBackendOperation(AuditType.Error, "Upload Result", string.Format("Failed to upload result: {0}", ex.Message));
                throw;
            }
        }

        #endregion

        #region ping

        /// <summary>
        /// Check if the backend can be reached with the SAP channel settings
        /// </summary>
        public bool Ping()
        {
            try
            {
                GetTaskList();
                return true;
            }
            catch (Exception ex)
            {
                logger.Warning("Ping backend failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Check if the backend can be reached with the given user account
        /// </summary>
        public bool Ping(string userName, string password, string sNumber)
        {
            try
            {
                GetTaskList(userName, password, sNumber);
                return true;
            }
            catch (Exception ex)
            {
                logger.Warning("Ping backend failed, S number = " + sNumber, ex);
                return false;
            }
        }

        #endregion

        private static SAPChannelConfig GetSapChannel()
        {
            return BELTARIABizUtilities.GetChannelConfig().SapChannel;
        }

        /// <summary>
        /// The backend account and, when the General config enables a proxy, the proxy (with the
        /// proxy user's credentials when one is set)
        /// </summary>
        private static void SetCredentials(System.Web.Services.Protocols.SoapHttpClientProtocol ws, string userName, string password)
        {
            ws.Credentials = new NetworkCredential(userName, password);
            ws.PreAuthenticate = true;
            Proxy proxy = new ConfigProvider<GeneralConfig>().GetConfig().Proxy;
            if (proxy.Enabled)
            {
                ws.Proxy = new WebProxy(proxy.Host, proxy.Port);
                if (!string.IsNullOrEmpty(proxy.UserName))
                {
                    ws.Proxy.Credentials = new NetworkCredential(proxy.UserName, proxy.Password);
                }
            }
        }
    }
}
