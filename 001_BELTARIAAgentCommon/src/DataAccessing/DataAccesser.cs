/*
 * Wraps one provider-independent database connection for subclasses that supply provider-specific
 * hooks. The constructor resolves the database name, creates the connection from a shared provider
 * factory, opens it and builds a Transaction around it. Every execute method builds its command
 * through BuildCommand, which adds the timeout, the parameters and, when available, the current
 * transaction. ClearMessage runs before execution and AttachMessage runs in a finally block, so
 * messages reach the result even when execution fails. Dispose calls the OnConnectionDisposing
 * hook and then closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Common.DataAccessing {

    public abstract class DataAccesser : ITransaction, IDisposable {
        #region Static Members
        /// <summary>
        /// Static, so every instance and subclass writes to the same logger.
        /// </summary>
        protected static ILogger logger = LogManager.Logger;
        /// <summary>
        /// Filled lazily by ProviderFactory and shared by all instances, so the provider type read
        /// on first access holds for the rest of the process.
        /// </summary>
        private static DbProviderFactory providerFactory = null;
        #endregion

        #region Fields
        private DbConnection connection;
        private Transaction transaction;
        /// <summary>
        /// Tracks whether Open succeeded, separately from connection.State; Open and Close check
        /// it, so calling either twice does nothing the second time.
        /// </summary>
        private bool open;

        #endregion

        #region  Abstract Methods
        public abstract void ClearConnections();
        protected abstract void ClearAllPools();
        public abstract bool Ping();
        /// <summary>
        /// Called after the connection string is set and before the connection is opened.
        /// </summary>
        protected abstract void OnConnectionInitializing();
        protected abstract void OnConnectionDisposing();
        /// <summary>
        /// Called just before a command runs, so messages from an earlier command are not carried
        /// into the next result.
        /// </summary>
        protected abstract void ClearMessage();
        /// <summary>
        /// Called from the finally block of each execute method, including after a failure.
        /// </summary>
        protected abstract void AttachMessage(DataResult result);
        #endregion

        #region Constructors
        public DataAccesser()
            : this(null) {

        }

        /// <summary>
        /// Any failure while creating or opening the connection surfaces as
        /// InvalidConnectionException rather than the provider's own exception.
        /// </summary>
        public DataAccesser(string dbName) {
            Initialize(dbName);
        }
        #endregion



        #region  Initialize
        /// <summary>
        /// Order matters: the connection string must be set before OnConnectionInitializing, and
        /// the connection must be open before the Transaction wrapper is built around it.
        /// </summary>
        private void Initialize(string dbName) {
            string finalDbName = DbConnectionHelper.Instance.GetDbName(dbName);
            try {
                logger.Debug("Create a DataAccesser:" + finalDbName);

                connection = ProviderFactory.CreateConnection();
                connection.ConnectionString = DbConnectionHelper.Instance.GetConnectionString(finalDbName);

                //Initialize the connection
                OnConnectionInitializing();

                Open();

                //Initialize the transaction 
                transaction = new Transaction(connection);

                logger.Debug("DB connection opened successfully");
            }
            catch (System.Exception ex) {
                logger.Debug("Create DataAccesser failed", ex);
                // Keeps the resolved name and the original exception as the inner exception.
                throw new InvalidConnectionException(finalDbName, ex);
            }
        }
        #endregion

        #region Properties
        public string DbName {
            // Reports the connection's own Database value, which comes from the connection string
            // rather than from the name passed to the constructor.
            get { return this.connection.Database; }
        }


        public static string DatabaseType {
            get { return DbConnectionHelper.Instance.DbType; }
        }

        /// <summary>
        /// Created on first access and reused by every DataAccesser after that.
        /// </summary>
        public static DbProviderFactory ProviderFactory {
            get {
                if (providerFactory == null) {
                    providerFactory = DbProviderFactories.GetFactory(DbConnectionHelper.Instance.ProviderType);
                }
                return providerFactory;
            }
        }

        protected ILogger Logger {
            get { return logger; }
        }

        protected DbConnection Connection {
            get { return this.connection; }
        }

        protected bool IsOpen {
            get { return open; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing if this instance has already opened the connection.
        /// </summary>
        public void Open() {
            if (!open) {
                connection.Open();
                open = true;
            }
        }

        public void Close() {
            if (open) {
                connection.Close();
                open = false;
            }
        }

        /// <summary>
        /// The default does nothing; it runs before the exception is wrapped in
        /// DataAccessException, so an override still sees the provider's original exception.
        /// </summary>
        protected virtual void HandleException(System.Exception ex) {
        }

        public DataResult Execute(string type, string script) {
            return Execute(type, script, null);
        }

        /// <summary>
        /// Both "NonQuerySql" and "QuerySql" go to ExecuteScript and return a DataSetResult, not to
        /// ExecuteNonQueryScript. Matching is case-sensitive, and any other string, including null,
        /// throws DataAccessException.
        /// </summary>
        public DataResult Execute(string type, string script, List<DbParameter> parameters) {
            switch (type) {
                case "NonQuerySql":
                case "QuerySql":
                    return ExecuteScript(script, parameters);

                case "StoredProcedure":
                    return ExecuteProcedure(script, parameters);
                    
            }
            throw new DataAccessException(
                "Invalid Step type: " + type + " in DB task step");
        }

        public NonQueryDataResult ExecuteNonQueryScript(string script) {
            return ExecuteNonQueryScript(script, null);
        }

        public QueryDataResult ExecuteQueryScript(string script) {
            return ExecuteQueryScript(script, null);
        }

        public DataSetResult ExecuteProcedure(string procName) {
            return ExecuteProcedure(procName, null);
        }


        #endregion


        #region ExecuteNonQueryScript
        public NonQueryDataResult ExecuteNonQueryScript(string script, List<DbParameter> parameters) {
            logger.Debug("Execute a non-query script: \n" + script);
            NonQueryDataResult result = new NonQueryDataResult();
            try {
                // An empty script is skipped and returns a result with AffectedRows left at its
                // default. AttachMessage still runs. A null script does not equal string.Empty, so
                // it goes on to BuildCommand.
                if (script != string.Empty) {
                    DbCommand cmd = BuildCommand(CommandType.Text, script, parameters);

                    ClearMessage();

                    result.AffectedRows = cmd.ExecuteNonQuery();

                    logger.Debug("Execute non-query script successfully");
                }
                return result;
            }
            catch (System.Exception ex) {
                logger.Debug("Execute non-query script failed", ex);
                this.HandleException(ex);
                throw new DataAccessException(
                    "Execute script failed: \n" + script, ex);
            }
            finally {
                AttachMessage(result);
            }
        }
        #endregion


        #region ExecuteQueryScript
        /// <summary>
        /// The reader is returned open inside the result, so the caller must read and close it.
        /// </summary>
        public QueryDataResult ExecuteQueryScript(string script, List<DbParameter> parameters) {
            logger.Debug("Execute a query script: \n" + script);
            QueryDataResult result = new QueryDataResult();
            try {
                DbCommand cmd = BuildCommand(CommandType.Text, script, parameters);

                ClearMessage();

                result.Reader = cmd.ExecuteReader();

                logger.Debug("Execute query script successfully");
                return result;
            }
            catch (System.Exception ex) {
                logger.Debug("Execute query script failed", ex);
                this.HandleException(ex);
                throw new DataAccessException(
                    "Execute script failed: \n" + script, ex);
            }
            finally {
                AttachMessage(result);
            }
        }
        #endregion


        #region ExecuteScript
        public DataSetResult ExecuteScript(string script, List<DbParameter> parameters) {
            return ExecuteDataSet(CommandType.Text, script, parameters);
        }

        #endregion

        #region CustomMethod
        public DataSetResult ExecuteProcedure(string procedureName,
            List<DbParameter> parameters) {
            return ExecuteDataSet(CommandType.StoredProcedure, procedureName, parameters);
        }

        /// <summary>
        /// Convert Step parameter direction to db parameter direction
        /// </summary>
        /// <param name="paraDirectType"></param>
        /// <returns></returns>
        public static ParameterDirection StepParaDirection2DbParaDirection(ParaDirectionType paraDirectType) {
            // Works by name, so each ParaDirectionType member must share a name with a
            // ParameterDirection member such as Input or ReturnValue; otherwise Enum.Parse throws
            // ArgumentException.
            return (ParameterDirection)Enum.Parse(typeof(ParameterDirection),paraDirectType.ToString());
        }

        /// <summary>
        /// Convert Step parameter type to db parameter type
        /// </summary>
        /// <param name="paraType"></param>
        /// <returns></returns>
        public static DbType ParaType2DbType(ParameterType paraType) {
            // Int and Long are mapped by hand because DbType has no members of those names. Every
            // other ParameterType name must equal a DbType name, so String maps to DbType.String;
            // any other name throws ArgumentException.
            if (ParameterType.Int == paraType)
                return DbType.Int32;
            else if (ParameterType.Long == paraType)
                return DbType.Int64;
            else
                return (DbType)Enum.Parse(typeof(DbType), paraType.ToString());

        }
        #endregion

        #region ITransaction members
        /// <summary>
        /// Only affects commands built after this call, because BuildCommand attaches the inner
        /// transaction only while it is available.
        /// </summary>
        public void StartTransaction() {
            transaction.StartTransaction();
        }

        public void CommitTransaction() {
            transaction.CommitTransaction();
        }

        public void RollbackTransaction() {
            transaction.RollbackTransaction();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Shared by ExecuteScript and ExecuteProcedure; only the CommandType differs. The adapter
        /// fills a new DataSet with every result set the command returns.
        /// </summary>
        private DataSetResult ExecuteDataSet(CommandType type, string script, List<DbParameter> parameters) {
            logger.Debug("Execute a query script: \n" + script);
            DataSetResult result = new DataSetResult();
            try {
                //Create command
                DbCommand cmd = BuildCommand(type, script, parameters);

                ClearMessage();

                DbDataAdapter da = BuildAdapter(cmd);
                DataSet dataset = new DataSet();

                da.Fill(dataset);

                //Set dataset
                result.Dataset = dataset;

                //Set the return parameter
                DbParameter returnPara = GetReturnParameter(parameters);
                // The parameter is looked up after Fill, so its value has been set by the executed
                // command.
                if (returnPara != null) {
                    result.ReturnParameter = returnPara;
                }

                
                logger.Debug("Execute query script successfully");

                return result;
            }
            catch (System.Exception ex) {
                logger.Debug("Execute query script failed", ex);
                this.HandleException(ex);
                throw new DataAccessException("Execute script failed: \n" + script, ex);
            }
            finally {
                AttachMessage(result);
            }
        }


        /// <summary>
        /// Only SelectCommand is set, so the adapter is used only to read results.
        /// </summary>
        private DbDataAdapter BuildAdapter(DbCommand command) {
            DbDataAdapter adapter = ProviderFactory.CreateDataAdapter();
            adapter.SelectCommand = command;
            return adapter;
        }

        private DbCommand BuildCommand(CommandType commandType, string commandText, List<DbParameter> parameters) {
            DbCommand command = ProviderFactory.CreateCommand();

            command.CommandType = commandType;
            command.CommandText = commandText;
            command.Connection = connection;

            // The same timeout from DbConnectionHelper applies to every command.
            command.CommandTimeout = DbConnectionHelper.Instance.CommandTimeout;

            // The caller's DbParameter objects are added to the command directly, so output and
            // return values are written back to the same objects the caller holds.
            if (parameters != null) {
                foreach (DbParameter para in parameters) {
                    command.Parameters.Add(para);
                }
            }

            // Commands join the transaction only between StartTransaction and commit or rollback;
            // at other times they run without it.
            if (transaction.Available) {
                command.Transaction = transaction.InnerTransaction;
            }

            return command;
        }

        /// <summary>
        /// Returns the first parameter whose direction is ReturnValue, or null when the list is
        /// null or has none.
        /// </summary>
        private static DbParameter GetReturnParameter(List<DbParameter> parameters) {
            if (parameters == null) return null;

            foreach (DbParameter parameter in parameters) {
                if (parameter.Direction == ParameterDirection.ReturnValue) {
                    return parameter;
                }
            }

            return null;
        }
        #endregion

        #region Destructor
        ~DataAccesser() {
            // Passes false, so the finalizer skips managed cleanup: it neither calls
            // OnConnectionDisposing nor closes the connection.
            Dispose(false);
        }

        #endregion

        #region IDispose members
        /// <summary>
        /// Makes a second Dispose call return at once without running the hooks again.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Implement IDisposable interface
        /// </summary>
        public void Dispose() {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            //check if have been disposed
            if (disposed) return;

            if (disposing) {
                // Clean up all managed resources. 
                DisposeManagedResources();
            }
            // Clean up unmanaged resources here.
            DisposeUnmanagedResources();

            disposed = true;
        }

        /// <summary>
        /// Dispose the managed resources
        /// </summary>
        protected virtual void DisposeManagedResources() {
            // The hook runs while the connection is still open, before Close.
            OnConnectionDisposing();

            Close();
        }

        /// <summary>
        /// Dispose the unmanaged resources
        /// </summary>
        protected virtual void DisposeUnmanagedResources() {
        }
        #endregion


    }
}
