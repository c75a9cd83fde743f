namespace BELTARIA.Agent.Console.Wizards
{
    /// <summary>
    /// Wizard page for an error: its header and description say what went wrong.
    /// </summary>
    public class ErrorMessageControl : HealingWizardControl
    {
    }
}
