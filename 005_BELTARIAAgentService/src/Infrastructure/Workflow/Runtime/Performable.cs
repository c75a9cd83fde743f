/*
 * Contract for performing a sub-workflow with its stack, workflow entity and runtime context,
 * returning a string.
 */
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    public interface Performable
    {
        string perform(SubWorkflow subWorkflow, WorkflowStack<SubWorkflow> processStack, WorkflowEntity workflowEntity, RuntimeContext context);
    }
}
