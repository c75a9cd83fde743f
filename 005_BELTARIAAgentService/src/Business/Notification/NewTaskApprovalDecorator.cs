/*
 * Prepares an approval notification for a newly published task. The constructor wraps the given
 * ApprovalNotificationDecorator as the decoratee and sets its approval type, subject and body on
 * it. The approval type comes from ApprovalConfig's NewTaskApproval setting. The body is a
 * resource format string filled with the task's name, category, version, priority, publish date
 * and description, in that order.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Service.Business.Notification
{
    public class NewTaskApprovalDecorator : SingleNotificationDecorator
    {
        public NewTaskApprovalDecorator(ApprovalNotificationDecorator apprNotification,TaskEntity te)
        {
            decoratee = apprNotification;
            apprNotification.ApprovalType = ApprovalType;
            apprNotification.Subject = Subject;
            apprNotification.Body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_NewTaskApproval)
                            , te.Name, te.Category, te.Version, te.Priority, te.PublishDate, te.Description);
        }

        public ApprovalType ApprovalType
        {
            get
            {
                return new ConfigProvider<ApprovalConfig>().GetConfig().NewTaskApproval;
            }
        }

        public override string Subject
        {
            get 
            { 
                return ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_NewTaskApproval);
            }
        }
    }
}
