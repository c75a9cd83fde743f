/*
 * Forwards each log entry to every child logger in array order, and disposes all the children when
 * it is disposed.
 */
using System;

namespace BELTARIA.Agent.Common.Logging
{
    internal class CompositeLogger : AbstractLogger
    {
        AbstractLogger[] loggers;

        public CompositeLogger(AbstractLogger[] loggers)
        {
            // A null array is rejected. An empty array is accepted and makes every Log call do
            // nothing.
            if (loggers == null)
            {
                throw new LogException("Invalid loggers parameter");
            }
            this.loggers = loggers;
        }

        protected internal override void Log(LogLevel level, object message, Exception exception)
        {
            foreach (AbstractLogger logger in loggers)
            {
                logger.Log(level, message, exception);
            }
        }

        protected override void DisposeManagedResources()
        {
            foreach (AbstractLogger logger in loggers)
            {
                logger.Dispose();
            }
            base.DisposeManagedResources();
        }
    }
}
