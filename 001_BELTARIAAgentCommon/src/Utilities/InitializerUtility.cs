/*
 * Builds an in-memory database connection setting from the given values, hands it to
 * DbConnectionHelper.Instance, then sets the global mapper name. Each text value is trimmed, the
 * provider and the pool and timeout options are fixed, and the password is stored as the symmetric
 * cryptographer's output rather than as typed. Any failure, including a null argument, surfaces as
 * a CommonException that wraps the cause.
 */
using System;
using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Utilities.Security;

namespace BELTARIA.Agent.Common.Utilities
{
	public static class InitializerUtility
	{
		public static void PrepareInitializer(string databaseType, string databaseServerName, string databaseName, string userName, string password, string mapperName)
		{
			try
			{
				BELTARIAConfigSection rspconfigSection = new BELTARIAConfigSection();
				rspconfigSection["DbType"] = databaseType.Trim();
				rspconfigSection["ProviderType"] = "System.Data.SqlClient";
				rspconfigSection["Server"] = databaseServerName.Trim();
				rspconfigSection["Database"] = databaseName.Trim();
				rspconfigSection["User ID"] = userName.Trim();
				rspconfigSection["Password"] = Cryptographer.SymmetricCryptographer.Encrypt(password.Trim());
				rspconfigSection["Others"] = "Max Pool Size=5; Min Pool Size=1;Application Name=BELTARIA; Connection Timeout=20;";
				// Assigned only after every key is filled, so a failure above leaves the previous
				// section in place.
				DbConnectionHelper.Instance.DbConfigurationSection = rspconfigSection;
				Mapper.MapperName = mapperName;
			}
			catch (Exception ex)
			{
				throw new CommonException("Failed to update DB connection settings in memory", ex);
			}
		}

		public static void PrepareInitializer(string databaseType, string databaseServerName, string databaseName, string userName, string password)
		{
			InitializerUtility.PrepareInitializer(databaseType, databaseServerName, databaseName, userName, password, "SqlMapper");
		}
	}

	/// <summary>
	/// ApplicationException subclass that carries initializer failures with their cause.
	/// </summary>
	public class CommonException : ApplicationException
	{
		public CommonException() : this("BELTARIA Common exception")
		{
		}

		public CommonException(string message) : base(message)
		{
		}

		public CommonException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
