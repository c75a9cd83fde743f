/*
 * Action context that carries which configuration tab to open and whether the action came from a
 * menu.
 */
using System;

namespace BELTARIA.Agent.Console
{
    internal class ConfigActionContext : ActionContext
    {
        /// <summary>
        /// Enum.Parse needs an exact ConfigTabType member name or number and throws
        /// ArgumentException otherwise.
        /// </summary>
        internal static ActionContext Create(string parameters, bool fromMenu)
        {
            ConfigTabType type = (ConfigTabType)Enum.Parse(typeof(ConfigTabType), parameters);
            return new ConfigActionContext(type, fromMenu);
        }

        private ConfigTabType tabType;
        internal ConfigTabType TabType
        {
            get { return tabType; }
        }

        public ConfigActionContext(ConfigTabType tabType, bool isFromMenu)
        {
            this.tabType = tabType;
            this.isFromMenu = isFromMenu;
        }
    }
}
