/*
 * Keeps the TxContext passed to the constructor in a private field for the lifetime of the
 * instance.
 */
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;

namespace BELTARIA.Agent.Service.Infrastructure
{
    class HTTPService
    {
        private TxContext txContext;
        public HTTPService(TxContext tx)
        {
            txContext = tx;
        }
    }
}
