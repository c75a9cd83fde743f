/*
 * Contract exposing a settable OnErrorEntity error handler and a read-only HasErrorHandler flag.
 */
namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public interface ErrorHandleEnable
    {
        OnErrorEntity ErrorHandler
        {
            get;
            set;
        }

        bool HasErrorHandler
        {
            get;
        }
    }
}
