/*
 * Finds the first method on the call stack above GetOriginalCaller whose type lies outside the
 * logging namespace, so log entries name the real caller.
 */
using System.Diagnostics;
using System.Reflection;

namespace BELTARIA.Agent.Common.Logging
{
	internal static class LoggerUtility
	{
		internal static MethodBase GetOriginalCaller()
		{
			int num = 1;
			StackTrace stackTrace = new StackTrace();
			MethodBase method = null;
			do
			{
				method = stackTrace.GetFrame(num++).GetMethod();
			}
			while (method != null && method.ReflectedType.Namespace.Equals(typeof(LoggerUtility).Namespace));
			return method;
		}
	}
}
