using System;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Properties;
using BELTARIA.Agent.Service.Business.Notification;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.Infrastructure
{
    /// <summary>
    /// Define a notification service that can handle notification things in system. This service follows
    /// the single instance pattern, which means there can be only one instant in agent service. Simply use
    /// the <see cref="NotificationService.Instance"/> property to get the instant.
    /// </summary>
    public class NotificationService
    {
        /// <summary>
        /// Get the instant of notification service
        /// </summary>
        private static NotificationService instance;
        /// <summary>
        /// Created on first access and reused for every later call.
        /// </summary>
        public static NotificationService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new NotificationService();
                }
                return instance;
            }
        }

        /// <summary>
        /// It notify the task execution filed errors
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="errorMessage"></param>
        public void NotifyTaskExecutionFailure(string taskName, string errorMessage)
        {
            // Any failure is logged and not rethrown, so a mail problem does not stop the caller's
            // task handling.
            try
            {
                GeneralNotificationDecorator emailNotification = new GeneralNotificationDecorator(new EmailNotification());
                emailNotification.Subject = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_ExecutionFailed), taskName);
                string bodyString = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_ExecutionFailed);
                // Fills the body template as {0} task name, {1} current local time as the failure
                // time, {2} error message, {3} agent log folder.
                string bodyIntance = string.Format(bodyString, taskName, DateTime.Now, errorMessage, Utility.LogFolder);
                emailNotification.Body = bodyIntance;
                emailNotification.Notify();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Send task execution failed notification by EMail failed", ex);
            }
        }

        /// <summary>
        /// Notify user that there is a new task result to approve
        /// </summary>
        /// <param name="taskEntity">Task Entity</param>
        /// <param name="resultEntity">Result Entity</param>
        public void NotifyNewResultToApprove(TaskEntity taskEntity, ResultEntity resultEntity)
        {
            // A null result means there is nothing to approve, so no mail is sent.
            if(resultEntity == null)
            {
                return;
            }

            try
            {
                // The email notification is wrapped twice; only the outer result decorator is
                // notified, with the task and result attached.
                ApprovalNotificationDecorator neDecrator = new ApprovalNotificationDecorator(new EmailNotification());
                ResultApprovalDecorator approvalDecorator = new ResultApprovalDecorator(neDecrator, taskEntity, resultEntity);
                approvalDecorator.Notify();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Send task execution succeess notification by EMail failed", ex);
            }
        }

        /// <summary>
        /// System notify all task that there is no company DB online
        /// </summary>
        public void NotifyNoDbAvailable()
        {
            try
            {
                // Subject and body have no placeholders, so the resource text is sent as stored.
                GeneralNotificationDecorator notification = new GeneralNotificationDecorator(new EmailNotification());
                notification.Subject = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_NoCompanyAvailable);
                notification.Body = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_NoCompanyAvailable);
                notification.Notify();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Fail to send email notification : No company db available", ex);
            }
        }

        /// <summary>
        /// System notify users if there is no company db selected in configuration
        /// </summary>
        public void NotifyNoDbSelected()
        {            
            try
            {
                GeneralNotificationDecorator notification = new GeneralNotificationDecorator(new EmailNotification());

                notification.Subject = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_NoCompanySelected);
                notification.Body = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_NoCompanySelected);

                notification.Notify();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Fail to send email notification : No company db selected", ex);
            }
        }

        /// <summary>
        /// Notify user that some one system table of a given company Db is missed and need to heal
        /// </summary>
        /// <param name="atName"></param>
        /// <param name="companyName"></param>
        public void NotifyHealingNeeded(string atName, string companyName)
        {
            try
            {
                GeneralNotificationDecorator emailNotification = new GeneralNotificationDecorator(new EmailNotification());
                emailNotification.Subject = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_HealingNeeded);
                // atName fills the company database slot {0}; companyName fills the bracketed
                // database slot {1}.
                emailNotification.Body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_HealingNeeded), atName, companyName);
                emailNotification.Notify();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Fail to send email notification : Healing needed on company DB", ex);
            }
        }

    }
}
