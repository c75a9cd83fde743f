/*
 * Checks the total size of a mail's attachment files against a configured limit and, when handed a
 * positive value, empties the attachment list so the mail goes out without them.
 * MailThresholdProxy.Trigger wires a MailThresholdCapture, which reports the limit and the summed
 * file sizes, and a MailThreshold listener to a ThresholdTriggerAgent, then calls Notify. The
 * proxy, the capture and the listener all hold the same List instance. Clearing it in
 * MailThreshold.Action is therefore seen by every holder, including the caller when it passed a
 * List<string>.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Utilities.Threshold;
using System.Collections;
using System.IO;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Business.Threshold
{
    public class MailThresholdProxy : IThresholderProxy
    {
        private List<string> attachmentList;
        private List<string> recipientList;
        private string taskGuid;
        public MailThresholdProxy(IList<string> recipientList, ref IList<string> attachmentList, string taskGuid)
        {
            // Callers must pass List<string> instances, because the 'as' casts yield null for any
            // other IList implementation.
            this.attachmentList = attachmentList as List<string>;
            this.recipientList = recipientList as List<string>;
            this.taskGuid = taskGuid;
        }

        #region IThresholderProxy Members
        public void Trigger()
        {
            ThresholdTriggerAgent triggerAgent = new ThresholdTriggerAgent(new MailThresholdCapture(attachmentList), 
                new MailAlogrithm());
            triggerAgent.Attach(new MailThreshold(recipientList, ref attachmentList, taskGuid));
            triggerAgent.Notify();
        }
        #endregion
    }

    public  class MailThreshold :IThresholdListener
    {
        private List<string> attachmentList;
        private List<string> recipientList;
        private string taskGuid;

        public MailThreshold(List<string> recipientList,ref List<string> attachmentList,string taskGuid )
        {
            this.recipientList = recipientList;
            this.attachmentList = attachmentList;
            this.taskGuid = taskGuid;
        }

        #region IThresholdListener Members

   
        public void Action(long source)
        {
            // Zero or negative values mean there is nothing to act on, and the list is left
            // untouched.
            if (source <= 0)
            {
                return;
            }
            long cur_attachment_size = 0;

            // Sizes are summed before the Clear below, since after it no paths remain to measure
            // for the log; a missing file makes FileInfo.Length throw.
            foreach (string file_path in attachmentList)
            {
                FileInfo fileinfo = new FileInfo(file_path);
                cur_attachment_size += fileinfo.Length;
            }


            attachmentList.Clear();


            ILogger logger = LogManager.Logger;
            string logMsg = "Sending email without attachment\r\n" +
                "Configured limitation:      {0} bytes\r\n" +
                "Actual size of attachments: {1} bytes\r\n" +
                "Result name:                {2} result\r\n" +
                "Task ID:                    {3}\r\n" +
                "List of email recipients:   {4}\r\n" +
                "Date/Time:                  {5}";

            // The configured value is multiplied by 1,048,576 below, the same scaling
            // TargetThreshold uses; for example, a value of 5 is logged as 5242880 bytes.
            int configLimitation = BELTARIABizUtilities.GetChannelConfig().EmailChannel.MaxAttachmentSize;
            Task taskEntity = Service.TaskManagement.TaskMgr.Instance.GetTaskByGUID(taskGuid);
            // When no task comes back for the GUID, the task name and ID are logged as empty
            // strings rather than failing.
            string resultName = taskEntity == null ? string.Empty : taskEntity.Name;
            string taskId = taskEntity == null ? string.Empty : taskEntity.ID.ToString();
            string recipients = BELTARIABizUtilities.ListToString<string>(recipientList, ";");
            string dateTime = BELTARIABizUtilities.Date2String(DateTime.Now);
            logger.Info(string.Format(logMsg,
                configLimitation * 1048576,
                cur_attachment_size,
                resultName,
                taskId,
                recipients,
                dateTime));
        }

        #endregion
    }
    public class MailThresholdCapture : IThresholdCapture
    {
        private ThresholdValue thresholdValue = new ThresholdValue();
        private List<string> attachmentList = new List<string>();

        public MailThresholdCapture(List<string> attachmentList)
        {
            this.attachmentList = attachmentList;
        }

       
		#region IThresholdCapture Members

		public ThresholdValue TargetThreshold
		{
			get
			{
                // Recomputed from configuration on each read and stored in the single
                // ThresholdValue instance that this capture returns every time.
                thresholdValue.Value = BELTARIABizUtilities.GetChannelConfig().EmailChannel.MaxAttachmentSize * 1048576;
				return thresholdValue;
			}
		}

		public long Source
		{
			get
			{
                long cur_attachment_size = 0;
                // A null or empty list reports 0 without touching the file system.
                if (attachmentList == null || attachmentList.Count == 0)
                {
                    return 0;
                }


                foreach (string file_path in attachmentList)
                {
                    FileInfo fileinfo = new FileInfo(file_path);
                    cur_attachment_size += fileinfo.Length;
                }

                return cur_attachment_size;
			}
		}

		#endregion
	}
}
