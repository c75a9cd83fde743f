using System;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// An error met while a workflow runs; kept in RuntimeContext.Exception.
    /// </summary>
    public class WFRuntimeException : Exception
    {
        public WFRuntimeException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is a WF_Runtime_* resource text filled with the given arguments.
        /// </summary>
        public WFRuntimeException(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }
    }
}
