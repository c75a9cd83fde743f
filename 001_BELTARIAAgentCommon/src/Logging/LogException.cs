/*
 * Exception for logging failures; the parameterless constructor supplies a default message, and
 * the others pass their arguments to CommonException.
 */
using System;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Logging
{
	public class LogException:CommonException
	{
		public LogException():this("BELTARIA Logger exception")
		{
		}

		public LogException(string message):base(message)
		{
		}

		public LogException(string message, Exception innerException):base(message, innerException)
		{
		}
	}
}
