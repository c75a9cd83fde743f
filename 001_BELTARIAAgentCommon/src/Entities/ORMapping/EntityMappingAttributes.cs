/*
 * Attributes for object-relational mapping metadata: EntityMappingAttribute names the table a
 * class maps to, and ChildEntityAttribute states how a child entity is handled, defaulting to
 * ChildEntityOperation.Ignore when no operation is given.
 */
using System;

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
