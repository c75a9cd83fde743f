/*
 * Client-side remoting type for the agent's configuration: six read/write config sections and a
 * database connection test. Every member body here throws NotSupportedException, so values come
 * only from the object the service publishes under this type, reached through a remoting proxy.
 */
namespace BELTARIA.Agent.Remoting
{
	using System;
	using BELTARIA.Agent.Common.Entities;

	/// <summary>
	/// The configuration service of the agent. The service publishes its implementation
	/// (ConfigServiceImpl); a client gets a proxy from "new ConfigService()".
	/// </summary>
	public class ConfigService : MarshalByRefObject
	{
		/// <summary>
		/// Returning null gives the remoted object an infinite lease, so the remoting runtime never
		/// disconnects it for being idle.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public virtual GeneralConfig GenConfig
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public virtual ApprovalConfig ApprovalConfig
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public virtual B1ServerConfig B1SvrConfig
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public virtual ChannelConfig ChannelConfig
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public virtual LastRecordConfig LastRecordConfig
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public virtual DbConnectionConfig DbConnectionConfig
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Takes the server type and account to try; the answer is whatever the published object
		/// returns.
		/// </summary>
		public virtual bool TestDbConnection(DbServerType dbServerType, string server, string userName, string password) { throw new NotSupportedException(); }
	}
}
