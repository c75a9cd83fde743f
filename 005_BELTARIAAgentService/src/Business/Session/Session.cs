/*
 * Holds one client session: the constructor stamps a new random GUID string as its identifier next
 * to the caller's IP address and user name, all exposed through getters only.
 */
using System.Net;
using System;

namespace BELTARIA.Agent.Service.Business.Session
{
	public class Session
	{
		private string guid;
		private IPAddress ipAddress;
		private string userName;

		public string Guid
		{
			get { return guid; }
		}

		public IPAddress IPAddress
		{
			get { return ipAddress; }
		}

		public string UserName
		{
			get { return userName; }
		}

		internal Session(IPAddress ipAddress, string userName)
		{
			this.guid = System.Guid.NewGuid().ToString();
			this.ipAddress = ipAddress;
			this.userName = userName;
		}
	}
}
