using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// State of one workflow run of a task: its steps and parameters, the error met, whether a halt
    /// was reached and whether every step performed so far succeeded.
    /// </summary>
    public class RuntimeContext
    {
        private Task task;
        private Exception exception = null;
        private bool hasHalt = false;
        private bool isKeepSuccess = true;

        public RuntimeContext(Task task)
        {
            this.task = task;
        }

        public Task Task
        {
            get { return task; }
        }

        /// <summary>
        /// Names the run in log lines and error messages.
        /// </summary>
        public string Profile
        {
            get { return task.Name; }
        }

        /// <summary>
        /// The error not handled so far; null when there is none.
        /// </summary>
        public Exception Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        public bool HasException
        {
            get { return exception != null; }
        }

        /// <summary>
        /// Set by halt (and by errors that stop the run): no further statement is performed.
        /// </summary>
        public bool HasHalt
        {
            get { return hasHalt; }
            set { hasHalt = value; }
        }

        /// <summary>
        /// True until a step fails, also when the failure is handled.
        /// </summary>
        public bool IsKeepSuccess
        {
            get { return isKeepSuccess; }
            set { isKeepSuccess = value; }
        }

        /// <summary>
        /// The task's step of this name, or null.
        /// </summary>
        public ExecuteItem GetExecuteItem(string name)
        {
            foreach (Step step in task.StepList)
            {
                if (step != null && step.Name == name)
                {
                    return step;
                }
            }
            return null;
        }

        public bool HasParameter(string name)
        {
            return task.GetParameter(name) != null;
        }

        /// <summary>
        /// Value of the task parameter (or runtime property) of this name; null when there is none.
        /// </summary>
        public string GetParameterValue(string name)
        {
            ParameterEntity parameter = task.GetParameter(name);
            if (parameter == null)
            {
                return null;
            }
            return parameter.Value;
        }

        public void SetParameterValue(string name, string value)
        {
            ParameterEntity parameter = task.GetParameter(name);
            if (parameter == null)
            {
                throw new WFRuntimeException(Properties.BELTARIAAgentService.WF_Runtime_CannotFindParameter, name, Profile);
            }
            parameter.Value = value;
        }
    }
}
