/*
 * Switches the console to its configuration view: it refreshes the navigator for the configuration
 * button, then selects the tab given by the context, which must be a ConfigActionContext or the
 * cast throws.
 */
using System;
using BELTARIA.Agent.Console.Controls;

namespace BELTARIA.Agent.Console
{
    class ConfigAction:Action
    {
        public ConfigAction(ActionContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            Context.SourceForm.RefreshNavigator(NavButtonClickType.Configuration);
            Context.SourceForm.SelectTab(((ConfigActionContext)Context).TabType, ((ConfigActionContext)Context).IsFromMenu);
        }
    }
}
