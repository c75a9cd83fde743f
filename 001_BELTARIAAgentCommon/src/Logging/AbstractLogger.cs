/*
 * Defines the base for every logger. Each level method, Audit included, funnels into the abstract
 * Log with a LogLevel, and the one-argument overloads pass a null exception. Disposal follows the
 * IDisposable pattern: Dispose() releases managed and unmanaged resources once and suppresses
 * finalization. The finalizer releases only unmanaged resources. Subclasses hook in through
 * DisposeManagedResources and DisposeUnmanagedResources.
 */
using System;

namespace BELTARIA.Agent.Common.Logging
{
    internal abstract class AbstractLogger : IDisposable, ILogger
    {
        #region Methods

        public void Debug(object message, Exception exception)
        {
            Log(LogLevel.Debug, message, exception);
        }

        public void Info(object message, Exception exception)
        {
            Log(LogLevel.Info, message, exception);
        }

        public void Warning(object message, Exception exception)
        {
            Log(LogLevel.Warning, message, exception);
        }

        public void Error(object message, Exception exception)
        {
            Log(LogLevel.Error, message, exception);
        }

        public void Debug(object message)
        {
            Debug(message, null);
        }

        public void Info(object message)
        {
            Info(message, null);
        }

        public void Warning(object message)
        {
            Warning(message, null);
        }

        public void Error(object message)
        {
            Error(message, null);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private bool disposed;

        /// <summary>
        /// The disposed flag makes any later call a no-op, so resources are released at most once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }
            // Managed resources are released only when disposing is true, meaning the call came
            // from Dispose(). From the finalizer, other managed objects may already have been
            // finalized.
            if (disposing == true)
            {
                // 释放托管资源
                DisposeManagedResources();
            }
            // 释放非托管资源
            DisposeUnmanagedResources();

            disposed = true; // 设置标记为true表示已释放资源
        }

        protected virtual void DisposeManagedResources()
        {
            // nothing to do
        }

        protected virtual void DisposeUnmanagedResources()
        {
            // nothing to do
        }

        /// <summary>
        /// The finalizer runs only if Dispose() was never called, because Dispose() suppresses
        /// finalization.
        /// </summary>
        ~AbstractLogger()
        {
            Dispose(false);
        }
        /// <summary>
        /// Audit log
        /// </summary>
        /// <param name="message"></param>
        public void Audit(object message)
        {
            Log(LogLevel.Audit, message, null);
        }
        protected internal abstract void Log(LogLevel level, object message, Exception exception);
    }
}
