/*
 * Commit and rollback contracts: one takes a source object, the container form takes no arguments.
 */
namespace BELTARIA.Agent.Service.Infrastructure
{
    public interface ITransaction
    {
        void commit(object source);

        void rollback(object source);
    }

    public interface ITransactionContainer
    {
        void Commit();
        void Rollback();
    }
}
