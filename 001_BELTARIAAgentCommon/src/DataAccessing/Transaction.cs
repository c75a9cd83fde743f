/*
 * Wraps one DbConnection's transaction so nested start/commit pairs share a single database
 * transaction. A counter tracks nesting depth: only the outermost start opens the DbTransaction
 * and only the outermost commit commits it, while any rollback undoes the whole transaction and
 * resets the depth.
 */
using System.Data.Common;


namespace BELTARIA.Agent.Common.DataAccessing
{
    class Transaction : ITransaction
    {
        private DbConnection connection;
        private DbTransaction transaction;
        private int counter = 0;  // for counting the transaction nest

        public bool Available
        {
            get
            {
                return counter > 0;
            }
        }

        public DbTransaction InnerTransaction
        {
            get { return transaction; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Transaction(DbConnection connection)
        {
            // Broken or closed connections are rejected up front because BeginTransaction needs an
            // open connection.
            if (connection == null ||
                connection.State == System.Data.ConnectionState.Broken ||
                connection.State == System.Data.ConnectionState.Closed)
            {
                throw new DataAccessException("Invalid connection");
            }
            this.connection = connection;
        }

        /// <summary>
        /// 启动事务
        /// </summary>
        public void StartTransaction()
        {
            // Only the outermost call begins a transaction; two starts leave counter at 2 with one
            // DbTransaction.
            if (this.counter == 0)
            {
                this.transaction = this.connection.BeginTransaction();
            }
            counter++; // transaction count
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitTransaction()
        {
            if (this.counter <= 0)
            {
                throw new DataAccessException("Transaction not exist");
            }
            try
            {
                // With counter 2, the first commit only drops it to 1 and the second performs the
                // real Commit.
                if (this.counter == 1)
                {
                    this.transaction.Commit();
                }
            }
            finally
            {
                // The decrement runs even if Commit throws.
                this.counter--;
            }
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollbackTransaction()
        {
            if (this.counter <= 0)
            {
                return;
            }
            try
            {
                // Rolls back at any depth, so one inner rollback discards the work of every
                // enclosing level.
                this.transaction.Rollback();
            }
            finally
            {
                this.counter = 0;
            }
        }
    }
}
