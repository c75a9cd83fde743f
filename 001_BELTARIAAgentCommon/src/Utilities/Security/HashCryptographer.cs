/*
 * Hashes UTF-8 text with SHA-1 and returns the hash as Base64; any failure, such as null input,
 * yields an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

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
