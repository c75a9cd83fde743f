/*
 * Formatters that turn one log event into text: a plain layout, an XML-style layout, and an audit
 * layout that keeps only the message.
 */
using System;

namespace BELTARIA.Agent.Common.Logging
{
	internal class DefaultLogFormatter : ILogFormatter
	{
		public string Format(string moduleName, DateTime logTime, LogLevel level, object message, Exception exception)
		{
			string text = "";
			// Walks the inner-exception chain so that each nested exception is printed, outermost
			// first, one per line.
			while (exception != null)
			{
				text = text + exception + "\n";
				exception = exception.InnerException;
			}
			// The header line holds the level, time and module; a null message becomes an empty
			// string.
			return string.Format("{0}   {1}   {2}\r\n{3}\r\n{4}", new object[]
			{
				level.ToString(),
				logTime.ToString(),
				moduleName,
				(message == null) ? "" : message,
				text
			});
		}
	}

	internal class HtmlLogFormatter : ILogFormatter
	{
		public string Format(string moduleName, DateTime logTime, LogLevel level, object message, Exception exception)
		{
			string text = "";
			while (exception != null)
			{
				text = text + exception + "\n";
				exception = exception.InnerException;
			}
			return string.Format("<log>\r\n    <level>{0}</level>\r\n    <time>{1}</time>\r\n    <module>{2}</module>\r\n    <message>{3}</message>\r\n    <exception>{4}</exception>\r\n</log>", new object[]
			{
				level.ToString(),
				logTime.ToString(),
				moduleName,
				(message == null) ? "" : message,
				text
			});
		}
	}

	internal class AuditLogFormatter : ILogFormatter
	{
		public string Format(string moduleName, DateTime logTime, LogLevel level, object message, Exception exception)
		{
			// Level, time, module and exception are ignored here.
			return string.Format("{0}\r\n", message);
		}
	}
}
