using System;
using System.Text;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Batch step: runs each line of its content (with its parameters put in) as a command and
    /// reports what the commands wrote to standard output.
    /// </summary>
    public class BatchStep : Step
    {
        public BatchStep(Task task, StepEntity stepEntity)
            : base(task, stepEntity)
        {
        }

        public override StepExecutionResult Execute(StepExecutionContext context)
        {
            string content = GetContentWithParas(context);
            StringBuilder output = new StringBuilder();
            foreach (string command in content.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (command.Trim().Length == 0)
                {
                    continue;
                }
                logger.Info(string.Format("Batch step {0} runs: {1}", Name, command));
                output.Append(SystemInvoker.ExecuteCommand(command));
            }
            SetMessage4Result(output.ToString());
            return GetExecutionResult();
        }
    }
}
