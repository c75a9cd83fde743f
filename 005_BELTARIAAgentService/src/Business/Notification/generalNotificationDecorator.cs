/*
 * Wraps a single notification for general notices. Recipients come from the Notification section
 * of GeneralConfig, and Notify passes on to the wrapped notification only when that section's
 * Enabled flag is true.
 */
using System.Collections.Generic;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Business.Notification
{
    public class GeneralNotificationDecorator : SingleNotificationDecorator
    {
        public GeneralNotificationDecorator(SingleNotification snotifi)
            : base(snotifi)
        {
        }

        public override IList<string> Recipients
        {
            get
            {
                return new ConfigProvider<GeneralConfig>().GetConfig().Notification.Recipients;
            }
        }

        public override void Notify()
        {
            // A new provider is created on each call, so the flag is read at send time rather than
            // at construction.
            bool enabled = new ConfigProvider<GeneralConfig>().GetConfig().Notification.Enabled;
            if (!enabled)
            {
                LogManager.Logger.Info("The general notification is disabled.");
                return;
            }

            base.Notify();
        }
    }
}
