using System;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Customized exception for all exceptions when executing steps
    /// </summary>
    public class StepException : Exception
    {
        public StepException()
            : base("Generic step exception")
        {
        }

        public StepException(string errorMessage)
            : base(errorMessage)
        {
        }
    }

    /// <summary>
    /// Customized exception for invalid parameters when executing steps
    /// </summary>
    public class StepParameterException : StepException
    {
        public StepParameterException() : base("Invalid step parameter")
        {
        }

        /// <summary>
        /// The message reads "Invalid step parameter: " followed by the given text.
        /// </summary>
        public StepParameterException(string errorMessage) : base("Invalid step parameter: " + errorMessage)
        {
        }
    }
}
