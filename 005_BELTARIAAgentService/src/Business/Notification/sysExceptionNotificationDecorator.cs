/*
 * Builds the system-error notice on top of a GeneralNotificationDecorator. Each constructor wraps
 * it and fills its subject from a resource string and its body from a resource format string, with
 * the error text as argument. Sending goes through the inherited Notify, so the general
 * decorator's enabled check still applies.
 */
using System;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.Business.Notification
{
    public class SysExceptionNotificationDecorator : SingleNotificationDecorator
    {
        public SysExceptionNotificationDecorator(GeneralNotificationDecorator gnd, Exception ex)
        {
            this.decoratee = gnd;

            gnd.Subject = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_SystemError);
            // Only the innermost exception's message is used, taken from GetBaseException.
            gnd.Body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_SystemError), ex.GetBaseException().Message);
        }

        public SysExceptionNotificationDecorator(GeneralNotificationDecorator gnd, string exception)
        {
            this.decoratee = gnd;

            gnd.Subject = ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_SystemError);
            gnd.Body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_SystemError), exception);
        }
    }
}
