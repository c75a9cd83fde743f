using System;
using System.Text;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities.Security;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Task checksums: the SHA1 (Base64) of a task file's root element, and of the definition of a
    /// task kept in the repository (identity, parameters, steps and workflow; not its status, which
    /// changes as the task is approved, activated...).
    /// </summary>
    public class TaskValidator
    {
        private static TaskValidator current = new TaskValidator();

        public static TaskValidator Current
        {
            get { return current; }
        }

        public string GenerateChecksum(TaskEntity task)
        {
            StringBuilder content = new StringBuilder();
            content.Append(task.Guid).Append(task.Version).Append(task.Name).Append(task.Category);
            foreach (ParameterEntity parameter in task.Parameters)
            {
                content.Append(parameter.ToXML());
            }
            foreach (StepEntity step in task.Steps)
            {
                content.Append(step.ToXML());
            }
            content.Append(task.Workflow);
            return GenerateChecksum(content.ToString());
        }

        public string GenerateChecksum(string content)
        {
            return Cryptographer.HashCryptographer.Encrypt(content);
        }

        public bool VerifyChecksum(TaskEntity task, string checksum)
        {
            return GenerateChecksum(task) == checksum;
        }

        public bool VerifyChecksum(string content, string checksum)
        {
            return GenerateChecksum(content) == checksum;
        }
    }
}
