/*
 * Report item that also carries a task's ResultEntity, which stays null until Result is set.
 */
using BELTARIA.Agent.Common.Entities;
using System;
namespace BELTARIA.Agent.Console.Wizards
{

    internal class TaskReportItem : HealingReportItem
    {

        public ResultEntity Result
        {

            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
            }
        }

        private ResultEntity result;
    }
}
