/*
 * Creates transaction contexts and HTTP services; the parameterless createHTTPService passes a
 * null context, while the other overload attaches the supplied TxContext.
 */
namespace BELTARIA.Agent.Service.Infrastructure
{
    internal class ServiceFactory
    {
        public TxContext createTxContext()
        {
            TxContext txContext = new TxContext();
            return txContext;
        }
        public HTTPService createHTTPService()
        {
            return new HTTPService(null);
        }

        public HTTPService createHTTPService(TxContext tx)
        {
            return new HTTPService(tx);
        }
    }
}
