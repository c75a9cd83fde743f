using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Step Validator
    /// </summary>
    interface IStepValidator
    {
        /// <summary>
        /// Validate if step is valid
        /// </summary>
        /// <param name="step">Step</param>
        /// <returns>true: valid, false: invalid</returns>
        bool Validate(StepEntity step);
    }
}
