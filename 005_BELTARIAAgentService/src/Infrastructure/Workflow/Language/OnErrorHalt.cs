/*
 * Tri-state on-error halt option, with None kept apart from True and False.
 */
namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public enum OnErrorHalt { None, True, False }
}
