using System;
using System.Collections.Generic;
using System.Linq;

namespace BELTARIA.Agent.Service.Infrastructure
{
    /// <summary>
    /// the context of the transaction, mainly record the transaction history.
    /// </summary>
    public class TxContext
    {
        /// <summary>
        /// Records are pushed as steps run, so the stack top is always the most recent step.
        /// </summary>
        private Stack<TxRecord> transactionItems;
        private bool isRollback = false;

        /// <summary>
        /// create a transaction context
        /// </summary>
        public TxContext()
        {
            this.transactionItems = new Stack<TxRecord>();
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it to decide between commit and rollback.
        /// </summary>
        public bool IsRollback
        {
            get
            {
                return isRollback;
            }
            set
            {
                this.isRollback = value;
            }
        }


        /// <summary>
        /// when creating a new transaction item , invoke this method to write log.
        /// </summary>
        /// <param name="transaction">the transaction</param>
        /// <param name="source">the source object of the transaction</param>
        public void writeTxRecord(ITransaction transaction, Object source)
        {
            TxRecord record = new TxRecord(transaction, source);
            this.transactionItems.Push(record);
        }

        /// <summary>
        /// when a transaction item fails, invoke this method to roll back all recorded items and clear the history.
        /// </summary>
        /// <param name="transaction">the transaction</param>
        /// <param name="source">the source object of the transaction</param>
        /// <param name="exception">the exception.</param>
        public void writeTxRecord(ITransaction transaction, Object source, Exception exception)
        {
            // Enumerating a Stack yields newest first, so steps are undone in reverse of the order
            // they were written.
            foreach (TxRecord record in transactionItems)
            {
                // Every record is rolled back with the source saved in that record.
                record.Transaction.rollback(record.Source);
            }
            // The history is cleared only after every rollback returns; if one throws, the
            // remaining records stay on the stack.
            this.transactionItems.Clear();
        }

        /// <summary>
        /// commit the transaction description in this transaction context.
        /// </summary>
        public void commit()
        {
            // ToArray copies the stack newest first, so walking it from the last index commits the
            // oldest step first.
            TxRecord[] items = this.transactionItems.ToArray();
            for (int i = items.Length - 1; i >= 0; i--)
            {
                // Each record is committed with the source it was written with.
                items[i].Transaction.commit(items[i].Source);
            }
            // An empty history makes commit a no-op that still leaves the stack cleared.
            this.transactionItems.Clear();
        }

    }

    /// <summary>
    /// The item of the transaction, including the transaction , the source object, and the exception.
    /// </summary>
    internal struct TxRecord
    {
        private ITransaction transaction;
        private Object source;
        private Exception exception;

        public TxRecord(ITransaction transaction, Object source, Exception exception)
        {
            this.transaction = transaction;
            this.source = source;
            this.exception = exception;
        }

        public TxRecord(ITransaction transaction, Object source)
            : this(transaction, source, null)
        {
        }

        public ITransaction Transaction
        {
            get { 
                return transaction; 
            }
         }

        public Object Source
        {
            get { 
                return source;
            }
         }

        public Exception Exception
        {
            get { 
                return exception; 
            }
        }
    }

}
