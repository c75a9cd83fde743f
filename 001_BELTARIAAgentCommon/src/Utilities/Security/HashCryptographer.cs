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
	public class HashCryptographer : Cryptographer
	{
		private HashAlgorithm Algorithm
		{
			get
			{
				return HashAlgorithm.Create("SHA1");
			}
		}

		public string Encrypt(string clearText)
		{
			string result;
			try
			{
				// The text is hashed as UTF-8 and the hash is returned as Base64. Any failure,
				// including null input, returns an empty string.
				result = Convert.ToBase64String(this.Algorithm.ComputeHash(Encoding.UTF8.GetBytes(clearText)));
			}
			catch
			{
				result = "";
			}
			return result;
		}
	}
}
