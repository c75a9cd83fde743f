/*
 * Defines a notification with subject, body and priority, a subclass that adds a recipient list,
 * and a decorator that wraps another SingleNotification. The decorator passes Notify on to the
 * wrapped object. Setting Subject, Body, Priority or Recipients on it writes the value both to the
 * wrapped object and to its own fields, so each layer of a chain of decorators holds the same
 * values. Subclasses override Recipients or Notify to add checks before calling down the chain.
 * The base Notify is empty, so sending happens only in a subclass that overrides it.
 */
using System.Collections.Generic;

namespace BELTARIA.Agent.Service.Business.Notification
{
    public class Notification
    {
        #region Attributes

        private string subject;

        private string body;

        #endregion

        #region Operations

        public virtual void Notify()
        {
        }

        #endregion

        #region Properities

        public virtual string Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

        public virtual string Body
        {
            get { return this.body; }
            set { this.body = value; }
        }

        public virtual NotificationPriority Priority
        {
            get { return priority; }
            set { this.priority = value; }
        }

        /// <summary>
        /// Medium is the default; the decorator constructor also resets both itself and the wrapped
        /// object to Medium.
        /// </summary>
        private NotificationPriority priority = NotificationPriority.Medium;

        #endregion
    }

    public class SingleNotification : Notification
    {
        #region Attributes

        private IList<string> recipients;

        protected NotificationType notfificationType;

        #endregion

        #region Properities

        /// <summary>
        /// Recipients
        /// </summary>
        public virtual IList<string> Recipients
        {
            get { return recipients; }
            set { this.recipients = value; }
        }

        #endregion
    }

    public class SingleNotificationDecorator : SingleNotification
    {
        protected SingleNotification decoratee;

        /// <summary>
        /// Leaves decoratee null. A subclass using this constructor must assign decoratee before
        /// setting Subject, Body, Priority or Recipients, because those setters dereference it.
        /// </summary>
        protected SingleNotificationDecorator()
        {
        }

        public SingleNotificationDecorator(SingleNotification snotifi)
        {
            this.decoratee = snotifi;
            this.decoratee.Subject = this.Subject;
            this.decoratee.Body = this.Body;
            // Recipients here runs the most-derived getter, so a subclass that reads recipients
            // from configuration has them copied to the wrapped notification during construction.
            this.decoratee.Recipients = this.Recipients;

            // Goes through the overriding setter, so this object and the wrapped one both end at
            // Medium.
            Priority = NotificationPriority.Medium;
        }

        #region Override

        public override void Notify()
        {
            // With a null decoratee, as after the protected constructor when no subclass assigns
            // it, Notify does nothing.
            if (this.decoratee != null)
                this.decoratee.Notify();
        }

        public override string Subject
        {
            get { return base.Subject; }
            // Writes the wrapped object first, then this one; the getter returns this object's own
            // copy.
            set { this.decoratee.Subject = value; base.Subject = value; }
        }

        public override string Body
        {
            get { return base.Body; }
            set { this.decoratee.Body = value; base.Body = value; }
        }

        public override NotificationPriority Priority
        {
            get { return base.Priority; }
            set { this.decoratee.Priority = value; base.Priority = value; }
        }

        public override IList<string> Recipients
        {
            get { return base.Recipients; }
            set
            {
                // When the wrapped list is a List<string>, it is refilled in place, so anyone
                // holding that list sees the new recipients. Any other IList is left untouched,
                // and a null value throws from AddRange in the List case.
                System.Collections.Generic.List<string> dlist = this.decoratee.Recipients as System.Collections.Generic.List<string>;
                if (dlist != null)
                {
                    dlist.Clear();
                    dlist.AddRange(value);
                }
                base.Recipients = value;
            }
        }

        #endregion
    }
}
