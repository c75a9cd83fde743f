/*
 * Prepares an approval notification for an updated task in the same way as
 * NewTaskApprovalDecorator: the constructor wraps the given ApprovalNotificationDecorator and sets
 * its approval type, subject and body. The approval type comes from ApprovalConfig's
 * UpdateTaskApproval setting. The subject and body use the Notif_Subject_NewTaskApproval and
 * Notif_Body_NewTaskApproval resources, with the body filled from the task's name, category,
 * version, priority, publish date and description.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Common.Persisting;
  
namespace BELTARIA.Agent.Service.Business.Notification
{
    public class TaskUpdatingApprDecorator : SingleNotificationDecorator
    {
        public TaskUpdatingApprDecorator(ApprovalNotificationDecorator apprNotification, TaskEntity te) 
        {
            decoratee = apprNotification;
            apprNotification.ApprovalType = ApprovalType;
            apprNotification.Subject = Subject;
            apprNotification.Body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_NewTaskApproval)
                            , te.Name, te.Category, te.Version, te.Priority, te.PublishDate, te.Description);
        }

        public override string Subject
        {
            get 
            { 
                return ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_NewTaskApproval);
            }
        }

        public ApprovalType ApprovalType
        {
            get
            {
                return new ConfigProvider<ApprovalConfig>().GetConfig().UpdateTaskApproval;
            }
        }
    }
}
