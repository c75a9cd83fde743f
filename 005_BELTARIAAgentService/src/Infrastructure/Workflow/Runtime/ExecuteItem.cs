using System;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime
{
    /// <summary>
    /// A unit of workflow execution. Interactive items report when an interaction starts and
    /// finishes, and the finish call says whether it succeeded. Each item renders its own result or
    /// exception as XML.
    /// </summary>
    public interface ExecuteItem
    {
        /// <summary>
        /// Item name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// If item is interactive
        /// </summary>
        bool IsInteractive { get; }

        /// <summary>
        /// Notify interaction start
        /// </summary>
        void NotifyInteractionStart();

        /// <summary>
        /// Notify interaction end
        /// </summary>
        void NotifyInteractionFinish(bool successful);

        /// <summary>
        /// Execute item
        /// </summary>
        /// <param name="runtimeContext">Run time context</param>
        void Run(RuntimeContext runtimeContext);

        /// <summary>
        /// Get XML file for execution result
        /// </summary>
        string GetResultXML();

        /// <summary>
        /// Get XML file for exception
        /// </summary>
        /// <param name="exception">Exception</param>
        string GetExceptionXML(Exception exception);
    }
}
