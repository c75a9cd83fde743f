/*
 * Result action context that also carries a TaskResultFilterType parsed from the action's
 * parameter text.
 */
using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls;

namespace BELTARIA.Agent.Console
{
    internal class FilterResultActionContext : ResultActionContext
    {
        public static FilterResultActionContext Create(string parameters, bool isFromMenu)
        {
            TaskResultFilterType type = (TaskResultFilterType)Enum.Parse(typeof(TaskResultFilterType),parameters);
            return new FilterResultActionContext(type, isFromMenu);
        }

        private TaskResultFilterType filterType;

        public TaskResultFilterType FilterType
        {
            get { return filterType; }
        }

        /// <summary>
        /// The base ResultActionContext constructor runs first, enabling result refresh and loading
        /// the selected result, before the filter and menu flag are stored.
        /// </summary>
        public FilterResultActionContext(TaskResultFilterType filterType, bool isFromMenu)
        {
            this.filterType = filterType;
            this.isFromMenu = isFromMenu;
        }

    }
}
