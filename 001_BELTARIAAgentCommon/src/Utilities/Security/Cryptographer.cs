/*
 * Base for the symmetric, asymmetric and hash cryptographers, whose static properties build a new
 * instance on every access, so callers share no state. Subclasses get a key source and a helper
 * that reads a stream to its end.
 */
using System.IO;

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

		protected byte[] ReadStream(Stream stream)
		{
			byte[] array = new byte[Cryptographer.BUFFER_SIZE];
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				int count;
				for (;;)
				{
					// Reads from the stream's current position in 1024-byte chunks; Read returns 0
					// only at the end of the stream, which ends the loop.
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
