/*
 * Serializable data holder for one task result, with seven read-write properties that simply store
 * into private fields. There is no validation: unset values stay at their defaults of 0, null or
 * DateTime.MinValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console
{
    [Serializable]
    public class TaskResultHelper
    {
        public int ID
        {
            get { return this.resultId; }
            set { this.resultId = value; }
        }
        public string GUID
        {
            get { return this.guid; }
            set { this.guid = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
        public DateTime ExecutedOn
        {
            get { return this.executedOn; }
            set { this.executedOn = value; }
        }
        public string FilePath
        {
            get { return this.filePath; }
            set { this.filePath = value; }
        }
        /// <summary>
        /// [Serializable] runtime serialization writes these private fields by name, so renaming or
        /// removing one changes what is stored and read back.
        /// </summary>
        private int resultId;

        private string guid;

        private string name;

        private string description;

        private string status;

        private DateTime executedOn;

        private string filePath;
    }
}
