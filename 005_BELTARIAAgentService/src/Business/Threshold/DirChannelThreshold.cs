/*
 * Keeps the directory channel's output folder under its configured size. DirChannelThreshodCapture
 * reports the limit, which is MaximumSize megabytes in bytes plus a percent to free, and the
 * folder's current total. DirChannelThreshold.Action takes a byte count to free, picks files in
 * FileCompByCreatingTime order until that much is covered, deletes them, logs each deleted file
 * and mails the email channel recipients a summary. Both classes read only the top-level files of
 * the BELTARIABizUtilities.GetDirOutput folder. The listener keeps the channel config it read at
 * construction, while the capture re-reads the config on every TargetThreshold read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Common.Entities;
using System.IO;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Properties;
using BELTARIA.Agent.Service.Business.Config.Channel;

namespace BELTARIA.Agent.Service.Business.Threshold
{
    public class DirChannelThreshold : IThresholdListener
    {
        /// <summary>
        /// Both channel configs are read once in the constructor, so later config changes do not
        /// reach this instance's log entries or mail.
        /// </summary>
        EmailChannelConfig emailChannel = null;
        DirectoryChannelConfig directoryChannel = null;

        private string taskID;
        public DirChannelThreshold(string taskID)
        {
            ChannelConfig config = BELTARIABizUtilities.GetChannelConfig();
            emailChannel = config.EmailChannel;
            directoryChannel = config.DirectoryChannel;
            this.taskID = taskID;
        }

        #region IThresholdListener Members

        public void Action(long source)
        {
            // A non-positive amount means nothing to free, which matches the -1 that
            // DirChannelAlogrithm returns when the folder is under its limit.
            if(source <= 0L)
            {
                return;
            }

            string output = BELTARIABizUtilities.GetDirOutput();
            DirectoryInfo outputDir = new DirectoryInfo(output);
            List<FileInfo> files = new List<FileInfo>(outputDir.GetFiles());
            List<FileInfo> filesReadyForRemove = GetFilesReadyForRemove(files, source);
            RemoveFiles(filesReadyForRemove);
            // RemoveFiles drops the entries whose deletion threw, so the mail summarises only the
            // rest of the selection.
            Notify(filesReadyForRemove);
        }
        #endregion

        private List<FileInfo> GetFilesReadyForRemove(List<FileInfo> files, long sizeToFree)
        {
            // Returns null here rather than an empty list; RemoveFiles and Notify both treat null
            // as nothing to do.
            if (sizeToFree == 0 || files == null || files.Count == 0)
            {
                return null;
            }

            List<FileInfo> selectedFiles = new List<FileInfo>();
            files.Sort(new FileCompByCreatingTime());
            long selectedFileSize = 0L;
            foreach (FileInfo file in files)
            {
                // Files that no longer exist are skipped and do not count toward the total.
                if (file.Exists)
                {
                    selectedFileSize += file.Length;
                    selectedFiles.Add(file);
                    // The file that pushes the total past sizeToFree is kept. For example, to free
                    // 50 MB from files of 30, 15 and 10 MB, the running sums 30, 45 and 55 select
                    // all three. If the total never exceeds sizeToFree, every existing file is
                    // selected.
                    if (selectedFileSize > sizeToFree)
                    {
                        break;
                    }
                }
            }
            return selectedFiles;
        }

        /// <summary>
        /// Log the result out of size if it used to belong to any of the task results and task not exists or set to disabled
        /// </summary>
        /// <param name="result">Result that to remove</param>
        private void LogInAuditLog(ResultEntity result)
        {
            try
            {
                TaskEntity taskEntity = TaskMgr.Instance.GetTaskByID(result.TaskID).Entity;
                AuditLogService.Instance.LogResultDeleteOperation(AuditType.Information, taskEntity, result);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(string.Format("Audit log the removed file failed"), ex);
            }
        }

       
        /// <summary>
        /// Delete the files.
        /// </summary>
        /// <param name="files">Files need to be removed.</param>
        private void RemoveFiles(List<FileInfo> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            // The loop runs over a copy because the catch removes entries from files, and removing
            // from the list being enumerated would throw InvalidOperationException.
            foreach (FileInfo file in files.ToArray())
            {
                if (file.Exists)
                {
                    try
                    {
                        file.Delete();
                        // The entry is logged only after Delete succeeds; if the logging throws,
                        // the file is still removed from the list even though it is already gone.
                        LogInLogFile(file);
                    }
                    catch (Exception ex)
                    {
                        // if failed to delete that file, remove the selected file that failed to remove
                        files.Remove(file);
                        LogManager.Logger.Error("Delete task result failed", ex);
                    }
                }
            }
        }

        private void LogInLogFile(FileInfo deletedFile)
        {
            string emailRecipients = BELTARIABizUtilities.ListToString(emailChannel.Recipients as List<string>, ";");

            string textTemplate = "Removing result files in directory channel:\r\n" +
                                  "Configured limitation:      {0} bytes\r\n" +
                                  "File name:                  {1} bytes,{2}\r\n" +
                                  "Task ID:                    {3}\r\n" +
                                  "List of email recipients:   {4}\r\n" +
                                  "Date/Time:                  {5}\r\n";

            // The limit is logged in bytes (MaximumSize × 1,048,576), and the file line shows the
            // file's length followed by its full path.
            string txt = string.Format(textTemplate, directoryChannel.MaximumSize * (1024 * 1024),
                deletedFile.Length,
                deletedFile.FullName,
                (taskID == null ? string.Empty : taskID),
                emailRecipients,
                BELTARIABizUtilities.Date2String(DateTime.Now));

            LogManager.Logger.Info(txt);
        }

        /// <summary>
        /// Notify administrations and task creators that some results have been deleted due to result 
        /// out of management or the result out of size
        /// </summary>
        /// <param name="files">List of deleted files need to notify</param>
        private void Notify(List<FileInfo> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            //format file sizes
            long sum = 0L;
            // The dates start from the first entry and widen to the earliest and latest creation
            // times, so they do not depend on the list's order.
            DateTime firstDate = files[0].CreationTime;
            DateTime lastDate = files[0].CreationTime;

            foreach (FileInfo file in files)
            {
                sum += file.Length;
                DateTime dt = file.CreationTime;
                if (firstDate > dt)
                {
                    firstDate = dt;
                }
                if (lastDate < dt)
                {
                    lastDate = dt;
                }
            }

            string bodyTemplate = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_DirSizeExceeded);
            // MaximumSize is passed as configured, while the freed total is converted to whole
            // megabytes with integer division: 52,428,800 bytes gives 50, and anything under
            // 1,048,576 gives 0.
            string body = string.Format(bodyTemplate, this.directoryChannel.MaximumSize, BELTARIABizUtilities.GetDirOutput(), sum / (1024L * 1024L),
                firstDate, lastDate);

            SMTPService.SendMail(emailChannel.Recipients as List<string>, ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_DirSizeExceeded), body);

        }
        
    }

    public class DirChannelThreshodCapture : IThresholdCapture
    {
        
        /// <summary>
        /// A single instance is overwritten on every TargetThreshold read, so a reference kept from
        /// an earlier read sees the newest values.
        /// </summary>
        private ThresholdValue thresholdValue = new ThresholdValue();

        public ThresholdValue TargetThreshold
        {
            get
            {
                ChannelConfig config = BELTARIABizUtilities.GetChannelConfig();
                DirectoryChannelConfig directoryChannel = config.DirectoryChannel;
                long threshold = directoryChannel.MaximumSize * (1024 * 1024); 
                int percentToFree = config.DirectoryChannel.PercentToFree;
                // A percent outside 1–99 falls back to 30. With 0 only the excess would be freed,
                // and with 100 the whole folder would be freed.
                if (percentToFree >= 100 || percentToFree <= 0)
                {
                    percentToFree = 30;
                }

                thresholdValue.Value = threshold;
                // The percent is stored as a fraction, so 30 becomes 0.3, which
                // DirChannelAlogrithm subtracts from 1.
                thresholdValue.Percent = ((decimal)percentToFree) / 100;
                return thresholdValue;
            }
        }

        public long Source
        {
            get
            {
                string output = BELTARIABizUtilities.GetDirOutput();
                DirectoryInfo outputDir = new DirectoryInfo(output);

                // GetFiles without a search option lists only the top level, so files in
                // subfolders are not counted.
                FileInfo[] files = outputDir.GetFiles();
                long source = 0L;

                foreach (FileInfo file in files)
                {
                    source += file.Length;
                }

                return source;
            }
        }
    }
}
