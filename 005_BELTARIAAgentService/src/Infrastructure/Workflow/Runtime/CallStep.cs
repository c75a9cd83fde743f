/*
 * Performs a call-step statement. It looks the step up by name in the context, runs it, and
 * collects its result XML when the step is persistent. On failure it gathers exception XML and
 * then picks one path from the entity's error handler: a handler step runs through OnErrorToStep,
 * a handler sub runs through a CallSub built on the spot on the same stack, and with no handler
 * the exception is recorded in the context. Every output is concatenated into the returned string.
 */
using System;

using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// Runs one step of the task and returns its result XML (nothing for a step that is not
    /// persistent). When the step fails: its onerror-step or onerror-sub handler runs; or with
    /// onerror-halt="true" the workflow halts; otherwise the error is left in the context for the
    /// handler of the enclosing sub. Any failure clears IsKeepSuccess.
    /// </summary>
    public class CallStep : OnError, Performable
    {
        private CallStepEntity callEntity;

        public CallStep(CallStepEntity callEntity)
        {
            this.callEntity = callEntity;
        }

        public string perform(SubWorkflow subWorkflow, WorkflowStack<SubWorkflow> processStack, WorkflowEntity workflowEntity, RuntimeContext context)
        {
            string result = string.Empty;

            // A name with no matching step does not throw; it halts the run, records a
            // WFRuntimeException in the context and returns an empty result.
            ExecuteItem target = context.GetExecuteItem(callEntity.CallName);
            if (target == null)
            {
                LogManager.Logger.Error(string.Format("Can not find step:{0} in workflow of {1}",
                    callEntity.CallName, context.Profile));
                context.HasHalt = true;
                context.Exception = new WFRuntimeException(Properties.BELTARIAAgentService.WF_Runtime_CannotFindStep, callEntity.CallName, context.Profile);
                return result;
            }

            LogManager.Logger.Debug(string.Format("Perform step [{0}]", callEntity.CallName));

            // Start is sent before the try, and finish is sent with true after a successful run or
            // with false in the catch, so both outcomes report the end of the interaction.
            if (target.IsInteractive)
            {
                target.NotifyInteractionStart();
            }

            try
            {
                target.Run(context);
                if (target.IsInteractive)
                {
                    target.NotifyInteractionFinish(true);
                }
                // GetResultXML is read only after Run returns, so a step that throws contributes
                // exception XML instead of result XML.
                if (callEntity.Persistent)
                {
                    result = target.GetResultXML();
                }
            }
            catch (Exception ex)
            {
                if (target.IsInteractive)
                {
                    target.NotifyInteractionFinish(false);
                }
                LogManager.Logger.Warning(string.Format("Perform step {0}: error happend.{1}",
                    callEntity.CallName, ex));

                // Exception XML is built even for a step that is not persistent, but it becomes
                // part of the result only when the step is persistent.
                string exceptionXml = target.GetExceptionXML(ex);
                if (callEntity.Persistent)
                {
                    result = exceptionXml;
                }
                context.IsKeepSuccess = false;

                OnErrorEntity handler = callEntity.ErrorHandler;
                if (handler != null && handler.ErrorHandlerType == OnErrorCallType.CallStep)
                {
                    LogManager.Logger.Debug(string.Format("Perform onerror-step {0}", handler.HandlerName));
                    try
                    {
                        // The handler step's output is appended after the failed step's exception
                        // XML.
                        result += OnErrorToStep(context, handler);
                    }
                    catch (Exception handlerEx)
                    {
                        // OnErrorToStep has already halted the workflow and kept the cause.
                        LogManager.Logger.Error(string.Format("Perform onerror-step {0}: error happend.{1}",
                            handler.HandlerName, handlerEx));
                    }
                }
                else if (handler != null)
                {
                    // A new CallSubEntity carries only the handler name, so the handler sub is
                    // performed like any call-sub with the current sub, stack and context.
                    CallSubEntity sub = new CallSubEntity();
                    sub.CallName = handler.HandlerName;
                    LogManager.Logger.Debug(string.Format("Perform onerror-sub {0}", handler.HandlerName));

                    result += new CallSub(sub).perform(subWorkflow, processStack, workflowEntity, context);
                    // The original exception is not stored on this path; only an error left in the
                    // context by the handler sub halts the run.
                    if (context.HasException)
                    {
                        LogManager.Logger.Error(string.Format("Perform onerror-sub {0}: error happend.{1}",
                            handler.HandlerName, context.Exception));
                        context.HasHalt = true;
                    }
                }
                else
                {
                    if (callEntity.OnErrorHalt == OnErrorHalt.True)
                    {
                        context.HasHalt = true;
                    }
                    // Stored even when the run does not halt, so the enclosing statements (Loop,
                    // for example) stop and the enclosing sub's handler can take the error.
                    context.Exception = ex;
                }
            }

            return result;
        }
    }
}
