/*
 * Runs a called sub workflow: it checks the return parameter, looks the target up by name, refuses
 * recursive chains, pushes the sub on the process stack, performs its statements in order and pops
 * it again. Each statement's output string is appended to the result. Errors are signalled through
 * the shared RuntimeContext (HasHalt, Exception) rather than thrown. A failing statement is routed
 * to the call's own error handler, or else to the sub's, and that handler can be a step or another
 * sub call.
 */
using System;

using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Properties;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    public class CallSub : OnError, Performable
    {
        private CallSubEntity callEntity;

        public CallSub(CallSubEntity callEntity)
        {
            this.callEntity = callEntity;
        }
        
        public string perform(SubWorkflow subWorkflow,WorkflowStack<SubWorkflow> processStack, WorkflowEntity workflowEntity, RuntimeContext context)
        {
            string result = string.Empty;

            
            // When a return parameter is given, it must already exist in the context; otherwise
            // the run halts before anything is pushed.
            if(callEntity.ReturnParameter.Length >0 && ! context.HasParameter(callEntity.ReturnParameter))
            {
                LogManager.Logger.Error(string.Format("Perform sub {0}: parameter[{1}] designated in return attribute is not defined.",
                    callEntity.CallName, callEntity.ReturnParameter));
                context.HasHalt = true;
                context.Exception = new  WFRuntimeException(string.Format("Perform sub {0}: parameter[{1}] designated in return attribute is not defined.",
                    callEntity.CallName, callEntity.ReturnParameter));
                return result;
            }
          
            // A name absent from the dictionary throws KeyNotFoundException.
            SubWorkflowEntity target = workflowEntity.SubWorkflowEntityDic[callEntity.CallName];
            SubWorkflow subToPerform = new SubWorkflow(target, callEntity.ErrorHandler, subWorkflow);
                       
            // Endless circle check            
            if (processStack.CheckCircle(callEntity.CallName))
            {
                // Builds the chain text from the called name and GetCircle's names; for example,
                // calling A with names B and A gives "A<-B<-A".
                String error = String.Format("{0}", callEntity.CallName);
                foreach (string name in processStack.GetCircle(callEntity.CallName))
                {
                    error = string.Format("{0}<-{1}", error, name);
                }
                context.HasHalt = true;
                context.Exception = new WFRuntimeException(Properties.BELTARIAAgentService.WF_Runtime_EndlessCircleError,
                 error,context.Profile);
                LogManager.Logger.Error(string.Format("Perform sub {0}: endless circle exist.{1}",
                    callEntity.CallName, error));
                return result;
            }
            
            // Push happens only after both early returns, so those paths need no Pop.
            processStack.Push(subToPerform);
                    
            
            LogManager.Logger.Debug(string.Format("Perform sub [{0}]", callEntity.CallName));

            foreach (WorkflowStatementEntity statement in subToPerform.SubWfEntity.WorkflowStatementList)
            {
                result += statement.RuntimeProxy().perform(subToPerform, processStack, workflowEntity, context);
                // A halt set by any statement or nested call stops this sub before the return and
                // error checks.
                if (context.HasHalt)
                {
                    break;
                }
                // A return statement ends the sub; its value is stored only when a return
                // parameter is given.
                if (statement is ReturnEntity)
                {
                    // The return statement has already been performed and its output appended
                    // before its value is stored.
                    if (callEntity.ReturnParameter.Length > 0)
                        context.SetParameterValue(callEntity.ReturnParameter,
                            (statement as ReturnEntity).ReturnValue);
                    break;
                }
                
                if (context.HasException)
                {                  
                    // The handler given on the call statement takes precedence over the one
                    // declared on the sub itself.
                    OnErrorEntity handler = subToPerform.ErrorHandlerFromCallStatement;
                    if (handler == null) handler = subToPerform.SubWfEntity.ErrorHandler;

                    if (handler != null)
                    {
                        if (handler.ErrorHandlerType == OnErrorCallType.CallStep)
                        {
                            LogManager.Logger.Debug(string.Format("Perform onerror-step {0}", handler.HandlerName));
                            try
                            {
                                // The exception is cleared before handing over, so a later
                                // HasException reflects only the handler's own outcome.
                                context.Exception = null;
                                result += OnErrorToStep(context, handler);
                            }
                            catch (Exception ex)
                            { 
                                LogManager.Logger.Error(string.Format("Perform onerror-step {0}: error happend.{1}",
                                    handler.HandlerName, ex));
                                return result;
                            }                            
                        }
                        else
                        {
                            // The handler sub is invoked through a fresh call entity that carries
                            // only its name, with the caller's sub workflow as parent, while this
                            // sub is still on the stack.
                            CallSubEntity sub = new CallSubEntity();
                            
                            sub.CallName = handler.HandlerName;

                            CallSub call = new CallSub(sub);
                            LogManager.Logger.Debug(string.Format("Perform onerror-sub {0}",
                                handler.HandlerName));

                            context.Exception = null;
                            result += call.perform(subWorkflow, processStack, workflowEntity, context);
                            if (context.HasException)
                            {
                                LogManager.Logger.Error(string.Format("Perform onerror-sub {0}: error happend.{1}",
                                    handler.HandlerName,context.Exception));
                                // A failing error-handler sub halts the whole run instead of being
                                // handled again.
                                context.HasHalt = true;
                            }
                        }
                    }

                    LogManager.Logger.Warning(string.Format("Perform sub {0}: error happend.{1}",
                        callEntity.CallName, context.Exception));
                    // Whether or not a handler ran, the remaining statements of this sub are
                    // skipped.
                    break;
                }
           
            } 
            processStack.Pop();
       
            return result;
        }

    }
}
