/*
 * Base for runtime statements that can hand an error to a named step: OnErrorToStep runs that step
 * against the context and returns its result XML.
 */
using System;

using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Properties;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    public class OnError
    {

        protected string OnErrorToStep(RuntimeContext context, OnErrorEntity onError)
        {
            string result = string.Empty;

            ExecuteItem target = context.GetExecuteItem(onError.HandlerName);
            //The step is not found
            if (target == null)
            {
                LogManager.Logger.Error(string.Format("Can not find step:{0} in workflow of {1}",
                    onError.HandlerName, context.Profile));
                context.HasHalt = true;
                context.Exception = new WFRuntimeException(Properties.BELTARIAAgentService.WF_Runtime_CannotFindStep, onError.HandlerName, context.Profile);
                // The context already holds the real error; the bare exception only tells the
                // caller to stop, and CallSub catches it and returns.
                throw new Exception();
            }

            // Interactive steps get a start notice here and exactly one finish notice, true on
            // success and false on failure.
            if (target.IsInteractive)
            {
                target.NotifyInteractionStart();
            }

            try
            {
                target.Run(context);
                result = target.GetResultXML();
                if (target.IsInteractive)
                {
                    target.NotifyInteractionFinish(true);
                }
            }
            catch (Exception ex)
            {
                if (target.IsInteractive)
                {
                    target.NotifyInteractionFinish(false);
                }
                // A failing step is not rethrown: its error XML becomes the result, and the halt
                // flag and the exception are left on the context.
                result = target.GetExceptionXML(ex);

                context.HasHalt = true;
                context.Exception = ex;
            }
            return result;
        }
    }
}
