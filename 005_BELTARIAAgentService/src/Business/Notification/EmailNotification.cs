using BELTARIA.Agent.Service.Infrastructure;

namespace BELTARIA.Agent.Service.Business.Notification
{
    /// <summary>
    /// Sends the notification as an e-mail to its recipients through SMTPService.
    /// </summary>
    public class EmailNotification : SingleNotification
    {
        public EmailNotification()
        {
            notfificationType = NotificationType.Email;
        }

        public override void Notify()
        {
            SMTPService.SendMail(Recipients, Subject, Body);
        }
    }
}
