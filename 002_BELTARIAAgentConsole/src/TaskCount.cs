/*
 * Plain holder for task counts, five by status and three by category, all starting at zero.
 * TaskHandler fills one from the task service, with Incoming holding the count for TaskStatus.New.
 */
using System;

namespace BELTARIA.Agent.Console
{
    public class TaskCount
    {
        private long incoming;
        public long Incoming
        {
            get { return incoming; }
            set { incoming = value; }
        }

        private long active;
        public long Active
        {
            get { return active; }
            set { active = value; }
        }

        private long inactive;
        public long Inactive
        {
            get { return inactive; }
            set { inactive = value; }
        }

        private long rejected;
        public long Rejected
        {
            get { return rejected; }
            set { rejected = value; }
        }

        private long uninstalled;
        public long Uninstalled
        {
            get { return uninstalled; }
            set { uninstalled = value; }
        }

        private long dataCollection;
        public long DataCollection
        {
            get { return dataCollection; }
            set { dataCollection = value; }
        }

        private long dbMaintainance;
        public long DbMaintainance
        {
            get { return dbMaintainance; }
            set { dbMaintainance = value; }
        }

        private long healing;
        public long Healing
        {
            get { return healing; }
            set { healing = value; }
        }

        /// <summary>
        /// Inside this class the name System refers to this property, so any new reference here to
        /// a type in the System namespace needs global::System.
        /// </summary>
        private long system;
        public long System
        {
            get { return system; }
            set { system = value; }
        }
    }
}
