/*
 * Abstract base for rows in a healing report. It holds a name, an icon index and a description,
 * starting as empty strings and -1.
 */
using BELTARIA.Agent.Common.Entities;
using System;
namespace BELTARIA.Agent.Console.Wizards
{

    internal abstract class HealingReportItem : IHealingReportItem
    {

        public string Name
        {

            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public int IconIndex
        {

            get
            {
                return this.iconIndex;
            }

            set
            {
                this.iconIndex = value;
            }
        }

        public string Description
        {

            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        private string name = "";

        /// <summary>
        /// Starts at -1, outside the 0 to 2 icon indexes StepReportItem defines.
        /// </summary>
        private int iconIndex = -1;

        private string description = "";
    }
}
