/*
 * Holds the console's enums for message box kinds, item actions, navigation buttons, configuration
 * tabs and configuration save outcomes.
 */
namespace BELTARIA.Agent.Console
{
    public enum MessageBoxType
    {
        Information,
        Warning,
        Confirm,
        Error
    }

    public enum ActionType
    {
        /// <summary>
        /// The values run from 1 to 6, so a default zero ActionType matches no member.
        /// </summary>
        Approve = 1, Reject, Activate, Deactivate, Uninstall, Edit
    }

    public enum NavButtonClickType
    {
        Overview = 1,
        Task,
        TaskResult,
        Configuration
    }

    public enum ConfigTabType
    {
        General = 0,
        Accounts,
        Approvals,
        Connection,
        Companies,
        Channels
    }

    enum ConfigOperationResult
    {
        None, Reset, Saved, Failed
    }

}
