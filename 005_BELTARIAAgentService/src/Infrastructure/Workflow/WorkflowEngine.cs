/*
 * Builds a WorkflowEntity for the task and performs its Main. When the task has workflow XML, that
 * XML is parsed and loaded. Otherwise a Main is built with one call-step for each non-null step,
 * in StepList order. Main is then performed through a CallSub on a fresh stack. Any exception from
 * parsing, loading or performing is logged and recorded in the context together with a halt, and
 * the empty result is returned.
 */
using System;
using System.Xml;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow
{
    /// <summary>
    /// Runs a task's workflow: its Main, or, when the task has no workflow, all its steps in order.
    /// Returns the Step XML of the steps performed, joined; errors and halts are left in the
    /// context.
    /// </summary>
    public static class WorkflowEngine
    {
        private static ILogger logger = LogManager.Logger;

        public static string Execute(RuntimeContext context)
        {
            string result = string.Empty;
            try
            {
                WorkflowEntity workflowEntity = new WorkflowEntity();
                string workflow = context.Task.Entity.Workflow;
                // Only null or empty text takes the generated path; any other text, whitespace
                // included, goes to LoadXml.
                if (string.IsNullOrEmpty(workflow))
                {
                    logger.Debug(string.Format("No workflow in {0}, all steps run in order", context.Profile));
                    MainEntity main = new MainEntity();
                    foreach (Step step in context.Task.StepList)
                    {
                        if (step != null)
                        {
                            CallStepEntity callStep = new CallStepEntity();
                            callStep.CallName = step.Name;
                            main.WorkflowStatementList.Add(callStep);
                        }
                    }
                    workflowEntity.Add(main);
                }
                else
                {
                    XmlDocument document = new XmlDocument();
                    // A null XmlResolver keeps LoadXml from fetching external entities or DTDs
                    // that the workflow text refers to.
                    document.XmlResolver = null;
                    document.LoadXml(workflow);
                    workflowEntity.Load(document.DocumentElement);
                }

                CallSubEntity callMain = new CallSubEntity();
                // Load refuses a workflow that has no Main, so a loaded workflow reaches this line
                // only with one.
                callMain.CallName = workflowEntity.Main.Name;
                // A null calling sub and an empty stack mark this as the top-level call.
                result = new CallSub(callMain).perform(null, new WorkflowStack<SubWorkflow>(), workflowEntity, context);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Workflow of {0} failed.", context.Profile), ex);
                // Setting both the halt and the exception lets callers treat a load or parse
                // failure like a halting runtime error.
                context.HasHalt = true;
                context.Exception = ex;
            }
            return result;
        }
    }
}
