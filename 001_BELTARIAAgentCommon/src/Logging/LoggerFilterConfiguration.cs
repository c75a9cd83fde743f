/*
 * An empty base filter configuration, plus a subclass holding one source string that defaults to
 * empty.
 */
namespace BELTARIA.Agent.Common.Logging
{
    internal class LoggerFilterConfiguration
    {

    }

    internal class SourceLoggerFilterConfiguration : LoggerFilterConfiguration
    {
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        private string source = "";
    }
}
