/*
 * Three on-error call kinds: None, CallStep and CallSub.
 */
namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public enum OnErrorCallType { None, CallStep, CallSub }
}
