namespace BELTARIA.Agent.Common.Logging
{
    /// <summary>
    /// Logger filter
    /// </summary>
    abstract class LoggerFilter
    {
        /// <summary>
        /// configuration
        /// </summary>
        private LoggerFilterConfiguration configuration;

        /// <summary>
        /// Configuration
        /// </summary>
        protected LoggerFilterConfiguration Configuration
        {
            get
            {
                return configuration;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        public LoggerFilter(LoggerFilterConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Create filter according to configuration
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerFilter Create(LoggerFilterConfiguration configuration)
        {
            // Only SourceLoggerFilterConfiguration is supported. Any other configuration,
            // including null, throws LogException.
            if (configuration is SourceLoggerFilterConfiguration)
            {
                return new SourceLoggerFilter(configuration);
            }
            else
            {
                throw new LogException("Unsupported logger filter");
            }
        }

        /// <summary>
        /// filter default implementation which means log
        /// </summary>
        /// <returns></returns>
        public virtual FilterResult Filter()
        {
            // The base filter lets every entry through.
            return FilterResult.Continue;
        }
    }
}
