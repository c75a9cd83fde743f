/*
 * Describes a healing report entry by its name, description and icon index.
 */
using System;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Wizards
{
    interface IHealingReportItem
    {
        String Name { get; set; }
        int IconIndex { get; set; }
        String Description { get; set; }
    }
}
