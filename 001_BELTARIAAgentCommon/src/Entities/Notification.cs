/*
 * Holds the notification settings: whether notifications are on, and a list of recipient strings
 * that starts out empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Notification in supplemental config
    /// </summary>
    [Serializable]
    public class Notification : Entity, ICloneable
    {
        private bool enabled = false;
        private List<string> recipients = new List<string>();

        public bool Enabled
        {
            get { return enabled; }
            set { UpdateProperty<bool>("enabled", value); }
        }

        public IList<string> Recipients
        {
            get { return recipients; }
            set { UpdateProperty<string>("recipients", value); }
        }

        /// <summary>
        /// The recipient list is copied into a new List, so adding or removing recipients on the
        /// clone leaves this instance's list unchanged; a null list stays null.
        /// </summary>
        public object Clone()
        {
            Notification clone = new Notification();

            clone.enabled = this.enabled;

            if (this.recipients == null)
            {
                clone.recipients = null;
            }
            else
            {
                var cloneRecipients = new List<string>();
                cloneRecipients.AddRange(recipients);
                clone.recipients = cloneRecipients;
            }
            
            return clone;
        }
    }
}
