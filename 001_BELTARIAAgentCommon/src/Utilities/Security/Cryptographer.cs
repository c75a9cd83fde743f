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
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Service.Business.Config.Channel;

namespace BELTARIA.Agent.Common.Utilities.Security
{
	public abstract class Cryptographer
	{
		public static AsymCryptographer AsymmetricCryptographer
		{
			get
			{
				return new AsymCryptographer();
			}
		}

		public static SymCryptographer SymmetricCryptographer
		{
			get
			{
				return new SymCryptographer();
			}
		}

		public static HashCryptographer HashCryptographer
		{
			get
			{
				return new HashCryptographer();
			}
		}

		internal virtual string RequestKey()
		{
			return "ENCRYPTION_KEY_PLACEHOLDER".Substring(0, 16);
		}

		/// <summary>
		/// Reads the stream to its end in 1024-byte chunks and returns every byte read. An empty
		/// stream yields an empty array.
		/// </summary>
		protected byte[] ReadStream(Stream stream)
		{
			byte[] array = new byte[Cryptographer.BUFFER_SIZE];
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				int count;
				for (;;)
				{
					count = stream.Read(array, 0, array.Length);
					if (count <= 0)
					{
						break;
					}
					memoryStream.Write(array, 0, count);
				}
				result = memoryStream.ToArray();
			}
			return result;
		}

		private static readonly int BUFFER_SIZE = 1024;
	}
}
