using System;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    /// <summary>
    /// Raised while a workflow definition is loaded or one of its functions is evaluated. The
    /// message is a WF_Language_* resource text filled with the given arguments.
    /// </summary>
    public class WFLanguageException : Exception
    {
        public WFLanguageException(string format, params object[] args)
            : base(args == null || args.Length == 0 ? format : string.Format(format, args))
        {
        }
    }
}
