/*
 * Declares the start, commit and rollback steps of a transaction.
 */
namespace BELTARIA.Agent.Common.DataAccessing
{
    public interface ITransaction
    {
        void StartTransaction();
        void CommitTransaction();
        void RollbackTransaction();
    }
}
