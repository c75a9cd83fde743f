/*
 * Carries out a workflow halt step: perform marks the runtime context as halted and records
 * whether the stop is an error. With the error flag set, it logs the sub-workflow name and message
 * and stores a WFRuntimeException on the context. Otherwise it clears any exception left by
 * earlier steps. It always returns an empty string.
 */
using System;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    public class Halt : Performable 
    {
        private HaltEntity haltEntity;


        public Halt(HaltEntity haltEntity)
        {
            this.haltEntity = haltEntity;
        }
        public String perform(SubWorkflow subWorkflow, WorkflowStack<SubWorkflow> processStack,
            WorkflowEntity workflowEntity, RuntimeContext context)
        {
            //flag it, then the process will be stop.
            context.HasHalt = true;
            if (haltEntity.WithError)
            {
                LogManager.Logger.Debug(String.Format("halt statement reached in {0} with error message:{1}",
                    subWorkflow.SubWfEntity.Name, haltEntity.ErrorMessage));
                context.Exception = new WFRuntimeException(haltEntity.ErrorMessage);
            }
            else
            {
                context.Exception = null;
            }

            return String.Empty;
        }
    }
}
