using System;
using System.Diagnostics;
using System.IO;

using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// The console's session with the agent service and the GUIDs of the service's system tasks.
    /// </summary>
    public class BELTARIAContext
    {
        private static BELTARIAContext instance = new BELTARIAContext();

        private string userName;

        private BELTARIAContext()
        {
        }

        public static BELTARIAContext Instance
        {
            get { return instance; }
        }

        #region System tasks

        /// <summary>
        /// The system status (EWA) report task of the service.
        /// </summary>
        public string SystemStatusTaskGuid
        {
            get { return "0001290086"; }
        }

        /// <summary>
        /// The task that retrieves new tasks from the backend.
        /// </summary>
        public string RetrieveTaskGuid
        {
            get { return "0001290087"; }
        }

        /// <summary>
        /// The task that uploads the confirmed results.
        /// </summary>
        public string UploadResultTaskGuid
        {
            get { return "0001290093"; }
        }

        /// <summary>
        /// The service has no backup system task (its reserved GUIDs name none), so no task matches.
        /// </summary>
        public string BackupTaskGuid
        {
            get { return null; }
        }

        /// <summary>
        /// The service has no restore system task, so no task matches.
        /// </summary>
        public string RestoreTaskGuid
        {
            get { return null; }
        }

        /// <summary>
        /// The service has no result maintenance system task, so no task matches.
        /// </summary>
        public string ResultMaintenaceTaskGuid
        {
            get { return null; }
        }

        #endregion

        #region Session

        public bool SessionExists
        {
            get { return userName != null; }
        }

        public string UserName
        {
            get { return userName; }
        }

        /// <summary>
        /// Logs on to the service; false when the service refuses the user or the password.
        /// </summary>
        public bool Logon(string user, string password)
        {
            TaskMgrService service = new TaskMgrService();
            if (!service.LogOn(user, password))
            {
                LogManager.Logger.Info("Logon refused, user: " + user);
                return false;
            }
            userName = user;
            LogManager.Logger.Info("Logged on, user: " + user);
            return true;
        }

        /// <summary>
        /// Logs off from the service. Without a session there is nothing to do; a failure is shown
        /// and the session is kept.
        /// </summary>
        public bool Logout()
        {
            if (!SessionExists)
            {
                return true;
            }
            try
            {
                new TaskMgrService().LogOff(userName);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Logout failed", ex);
                new ExceptionHelper(ex).Process();
                return false;
            }
            LogManager.Logger.Info("Logged off, user: " + userName);
            userName = null;
            return true;
        }

        #endregion

        /// <summary>
        /// Opens the help file with the program the system has for it.
        /// </summary>
        public void DisplayHelpDocument(string filePath)
        {
            if (!File.Exists(filePath))
            {
                LogManager.Logger.Warning("Help document not found: " + filePath);
                MessageHelper.ShowError(string.Format(GeneralResources.System_Error_HelpNotFound, filePath));
                return;
            }
            try
            {
                Process.Start(filePath);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Open help document failed: " + filePath, ex);
                // The file is there: the system's own error tells why it did not open.
                MessageHelper.ShowError(ex.Message);
            }
        }
    }
}
