/*
 * A composite notification: Notify forwards the call to each child added with AddNotification, in
 * the order they were added, and Clear empties the list so the same instance can be refilled.
 */
using System.Collections.Generic;

namespace BELTARIA.Agent.Service.Business.Notification
{
    public class MultiNotifications : Notification
    {
        IList<Notification> notifications;

        public MultiNotifications() 
        {
            notifications = new List<Notification>();
        }

        public override void Notify()
        {
            if (notifications == null || notifications.Count == 0)
            {
                return;
            }

            foreach (Notification notification in notifications)
            {
                // A child that throws ends the loop, so children after it are not notified.
                notification.Notify();
            }
        }

        public void AddNotification(Notification notification)
        {
            notifications.Add(notification);
        }

        public void Clear()
        {
            notifications.Clear();
        }
    }
}
