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
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Service.Business.Config.Channel;

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
	[AttributeUsage(AttributeTargets.Class)]
	internal class EntityMappingAttribute : Attribute
	{
		public string TableName
		{
			get
			{
				return this.tableName;
			}
			set
			{
				this.tableName = value;
			}
		}

		public EntityMappingAttribute(string tableName)
		{
			this.tableName = tableName;
		}

		private string tableName = "";
	}

	[Serializable]
	public class ChildEntityAttribute : Attribute
	{
		public ChildEntityOperation Operation
		{
			get
			{
				return this.operation;
			}
			set
			{
				this.operation = value;
			}
		}

		/// <summary>
		/// The default operation is Ignore.
		/// </summary>
		public ChildEntityAttribute() : this(ChildEntityOperation.Ignore)
		{
		}

		public ChildEntityAttribute(ChildEntityOperation operation)
		{
			this.operation = operation;
		}

		private ChildEntityOperation operation = ChildEntityOperation.Ignore;
	}
}
