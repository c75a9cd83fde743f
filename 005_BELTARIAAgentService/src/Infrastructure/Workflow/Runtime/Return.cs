using System;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// A return statement; the calling CallSub reads its value from the entity and ends the sub.
    /// </summary>
    public class Return : Performable
    {
        private ReturnEntity returnEntity;

        public Return(ReturnEntity returnEntity)
        {
            this.returnEntity = returnEntity;
        }

        public String perform(SubWorkflow subWorkflow, WorkflowStack<SubWorkflow> processStack,
            WorkflowEntity workflowEntity, RuntimeContext context)
        {
            LogManager.Logger.Debug(String.Format("return statement reached in {0} with value:{1}",
                subWorkflow.SubWfEntity.Name, returnEntity.ReturnValue));
            return String.Empty;
        }
    }
}
