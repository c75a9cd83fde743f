using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Service.Business.Config.Channel;

namespace BELTARIA.Agent.Common.Logging
{
	internal static class LoggerUtility
	{
		/// <summary>
		/// Walks up the stack from frame 1, skipping every frame whose method lives in this logging
		/// namespace. It returns the first method outside that namespace.
		/// </summary>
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
