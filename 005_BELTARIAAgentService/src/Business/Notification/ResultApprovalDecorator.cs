using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Service.Business.Notification
{
    /// <summary>
    /// Fills the wrapped approval notification with the outgoing-data approval policy, subject and
    /// body. The body arguments are the task name and the output folder that holds the result.
    /// </summary>
    public class ResultApprovalDecorator : SingleNotificationDecorator
    {
        public ResultApprovalDecorator(ApprovalNotificationDecorator apprNotification, TaskEntity te, ResultEntity re)
        {
            decoratee = apprNotification;
            apprNotification.ApprovalType = ApprovalType;
            apprNotification.Subject = Subject;
            apprNotification.Body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_OutgoingApproval)
                            , te.Name, BELTARIABizUtilities.GetDirOutput());
        }

        public ApprovalType ApprovalType
        {
            get
            {
                return new ConfigProvider<ApprovalConfig>().GetConfig().OutgoingDataApproval;
            }
        }

        public override string Subject
        {
            get
            {
                return ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_OutgoingApproval);
            }
        }
    }
}
