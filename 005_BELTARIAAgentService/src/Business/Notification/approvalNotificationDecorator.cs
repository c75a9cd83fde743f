/*
 * Wraps a single notification so it is sent only under manual approval, to the recipients in the
 * approval configuration. Notify passes on to the wrapped notification only when ApprovalType is
 * Mannual; any other value, including the field's default, logs and returns.
 */
using System.Collections.Generic;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Business.Notification
{
    /// <summary>
    /// Decorate notification for approval
    /// </summary>
    public class ApprovalNotificationDecorator : SingleNotificationDecorator
    {
        public ApprovalNotificationDecorator(SingleNotification snotifi)
            : base(snotifi)
        {
        }

        private ApprovalType approvalType;

        public ApprovalType ApprovalType
        {
            get { return approvalType; }
            set { approvalType = value; }
        }

        public override IList<string> Recipients
        {
            get
            {
                // A new provider is created on every read. The base constructor also calls this
                // override, so the wrapped notification receives these recipients during
                // construction.
                return new ConfigProvider<ApprovalConfig>().GetConfig().Recipients;
            }
        }

        public override void Notify()
        {
            if (approvalType != ApprovalType.Mannual)
            {
                LogManager.Logger.Info("The approval notification is disabled. No approval notification will be sent.");
                return;
            }

            base.Notify();
        }
    }
}
