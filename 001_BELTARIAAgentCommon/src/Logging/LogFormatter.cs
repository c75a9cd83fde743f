/*
 * Declares a filter result and the contract that turns log details into one text entry.
 */
using System;

namespace BELTARIA.Agent.Common.Logging
{
    internal enum FilterResult
    {
        Ingore=0,
        Continue=1
    }

    internal interface ILogFormatter
    {
        string Format(string moduleName, DateTime logTime,LogLevel level, object message, Exception exception);
    }
}
