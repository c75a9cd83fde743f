/*
 * Shows the last logon and result-upload record as four header/text rows built from
 * configService.LastRecordConfig. Unlike the other handlers, it does not check RefreshEnabled.
 * Times are left blank when there is nothing to date: no logon user name, or an upload status of
 * None. Any exception while building or refreshing is logged and passed to ExceptionHelper, so a
 * failure shows a message instead of propagating.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console
{
    public class LastLogonHandler:OverviewHandler
    {
        public override void Refresh()
        {
            LogManager.Logger.Info("Display last logon record");

            try
            {
                LastRecordConfig record = configService.LastRecordConfig;

                ArrayList gridData = new ArrayList();
                gridData.Add(new LogonInfoGVHelper(GeneralResources.Overview_Text_LastLogonUser, record.LastLogonUserName));

                string lastLogonTimeStr = "";
                // A null or empty user name also blanks the logon time, so a default LastLogonTime
                // is never shown.
                if (!string.IsNullOrEmpty(record.LastLogonUserName))
                {
                    lastLogonTimeStr = record.LastLogonTime.ToString();
                }
                gridData.Add(new LogonInfoGVHelper(GeneralResources.Overview_Text_LastLogonTime, lastLogonTimeStr));

                gridData.Add(new LogonInfoGVHelper(GeneralResources.Overview_Text_UploadStatus, this.FormatResultUploadStatus(record.UploadResultStatus)));

                string lastUploadTimeStr = "";
                // With status None the upload time is shown blank, whatever LastUploadResultTime
                // holds.
                if (record.UploadResultStatus != ResultUploadStatus.None)
                {
                    lastUploadTimeStr = record.LastUploadResultTime.ToString();
                }
                gridData.Add(new LogonInfoGVHelper(GeneralResources.Overview_Text_LastUploadTime, lastUploadTimeStr));

                displayData = gridData;

                base.Refresh();
            }
            catch (Exception ex)
            {
                // This also catches exceptions thrown by base.Refresh, after displayData has
                // already been replaced.
                LogManager.Logger.Warning("Refresh last logon record failed", ex);
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
            }
        }

        private string FormatResultUploadStatus(ResultUploadStatus status)
        {
            // Maps each known status to its resource text; an unlisted value gives an empty string
            // instead of throwing.
            switch (status)
            {
                case ResultUploadStatus.Failed:
                    return GeneralResources.UploadResultStatus_Failed;
                case ResultUploadStatus.Successful:
                    return GeneralResources.UploadResultStatus_Successful;
                case ResultUploadStatus.None:
                    return GeneralResources.UploadResultStatus_None;
                default:
                    return "";
            }
        }
    }
}
