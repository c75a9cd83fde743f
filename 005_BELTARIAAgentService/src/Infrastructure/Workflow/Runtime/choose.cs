/*
 * Runs a choose statement. It walks the branch conditions in order and evaluates each with Compare
 * after resolving ${name} arguments from the runtime context. It then runs the statements of the
 * selected branch and joins their outputs into one string. A missing parameter halts the workflow
 * through the context instead of throwing. Errors raised inside Compare are not caught here.
 */
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using System.Diagnostics;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// Choose :select on of the branches to do
    /// </summary>
    public class Choose : Performable
    {
        private ChooseEntity chooseEntity = null;

        public Choose(ChooseEntity chooseEntity)
        {
            this.chooseEntity = chooseEntity;
        }

        public string perform(
            SubWorkflow subWorkflow,
            WorkflowStack<SubWorkflow> processStack,
            WorkflowEntity workflowEntity,
            RuntimeContext context)
        {
            string xmlExecutionResult = string.Empty;

            //find the match branch
            string strBranch = string.Empty;
            // The first true condition wins and ends the search. The otherwise branch does not
            // stop the loop, so it is kept only if no later condition is true.
            foreach(string condition in chooseEntity.OrderedConditions)
            {
                LogManager.Logger.Debug(string.Format("perform choose branch: {0}", condition));

                // The condition must match the literal otherwise exactly, case included.
                if (!condition.Equals("otherwise"))
                {
                    //compute the condition value
                    Compare func = new Compare(condition);

                    // Each ${...} argument is looked up by name. A null lookup sets HasHalt,
                    // stores a WFRuntimeException on the context and returns the empty result, so
                    // no branch runs.
                    if (func.NeedInitializeParaL)
                    {
                        string strParaLValue = context.GetParameterValue(func.ParaL);
                        if (strParaLValue == null)
                        {
                             LogManager.Logger.Error(string.Format("Can not find parameter {0} in workflow of {1}", func.ParaL, context.Profile));
                            //raise a exception
                            context.HasHalt = true;
                            context.Exception = new WFRuntimeException(
                                Properties.BELTARIAAgentService.WF_Runtime_CannotFindParameter,
                                func.ParaL,
                                context.Profile);
                            return xmlExecutionResult;
                        }
                        else
                        {
                            func.InitializeParaL(strParaLValue);
                        }
                    }

                    if (func.NeedInitializeParaR)
                    {
                        string strParaRValue = context.GetParameterValue(func.ParaR);
                        if (strParaRValue == null)
                        {
                            LogManager.Logger.Error(string.Format("Can not find parameter {0} in workflow of {1}", func.ParaR, context.Profile));
                            context.HasHalt = true;
                            context.Exception = new WFRuntimeException(
                                Properties.BELTARIAAgentService.WF_Runtime_CannotFindParameter,
                                func.ParaR,
                                context.Profile);
                            return xmlExecutionResult;
                        }
                        else
                        {
                            func.InitializeParaR(strParaRValue);
                        }
                    }

                    // Result can still throw WFLanguageException for mismatched types or an
                    // unknown operator, and that exception leaves perform uncaught.
                    if (func.Result)
                    {
                        strBranch = condition;
                        break;
                    }
                }
                else
                {
                    strBranch = condition; //select "otherwise"
                }
            }

            //run the selected branch
            if (strBranch.Length > 0)
            {
                // With no true condition and no otherwise branch, strBranch stays empty, nothing
                // runs and an empty string is returned.
                foreach (WorkflowStatementEntity statement in chooseEntity[strBranch])
                {
                    // Each statement runs through its runtime proxy with the same stack and
                    // context, and its XML output is appended in order.
                    xmlExecutionResult = xmlExecutionResult + statement.RuntimeProxy().perform(subWorkflow, processStack, workflowEntity, context);

                    // Stops after the first statement that halts or raises, keeping the output
                    // gathered so far.
                    if (context.HasHalt || context.HasException)
                    {
                        break;
                    }
                }
            }

            return xmlExecutionResult;
        }
    }
}
