/*
 * Report item for a step; its constants are icon indexes 0, 1 and 2.
 */
using System;
namespace BELTARIA.Agent.Console.Wizards
{

    internal class StepReportItem : HealingReportItem
    {

        public const int StepProcessingIndex = 0;

        public const int StepSuccessIndex = 1;

        public const int StepFailedIndex = 2;
    }
}
