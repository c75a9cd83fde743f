/*
 * Repeats the loop entity's statement list Occurrence times. Each statement is performed through
 * its runtime proxy and the results are concatenated. The shared context is checked after every
 * statement, and what was gathered so far is returned at a halt or an error.
 */
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// Loop: performs its statements Occurrence times, stopping at a halt or an error.
    /// </summary>
    public class Loop : Performable
    {
        private LoopEntity loopEntity;

        public Loop(LoopEntity loopEntity)
        {
            this.loopEntity = loopEntity;
        }

        public string perform(SubWorkflow subWorkflow, WorkflowStack<SubWorkflow> processStack,
            WorkflowEntity workflowEntity, RuntimeContext context)
        {
            string result = string.Empty;
            // An Occurrence of zero or less performs nothing and returns an empty string.
            for (int i = 0; i < loopEntity.Occurrence; i++)
            {
                LogManager.Logger.Debug(string.Format("Perform loop {0}/{1}", i + 1, loopEntity.Occurrence));
                foreach (WorkflowStatementEntity statement in loopEntity.WorkflowStatementList)
                {
                    result += statement.RuntimeProxy().perform(subWorkflow, processStack, workflowEntity, context);
                    // Checked after every statement rather than after each pass, so a failure
                    // partway through a pass also skips the rest of that pass and all later
                    // passes.
                    if (context.HasHalt || context.HasException)
                    {
                        return result;
                    }
                }
            }
            return result;
        }
    }
}
