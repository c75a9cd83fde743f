/*
 * Marks a property with the database column it maps to, plus a DbType and size. The shorter
 * constructors chain down to the three-argument one, so they default to DbType.String and size 0.
 */
using System;
using System.Data;

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
	[AttributeUsage(AttributeTargets.Property)]
	class PropertyMappingAttribute : Attribute
	{
		#region Fields
		string columnName;
		DbType databaseType = DbType.String;
		int size = 0;
		#endregion

		#region Properties
		public string ColumnName
		{
			get
			{
				return columnName;
			}
		}

		public DbType DatabaseType
		{
			get { return databaseType; }
		}

		public int Size
		{
			get { return size; }
		}
		#endregion

		#region Constructors
		public PropertyMappingAttribute(string columnName)
			: this(columnName, DbType.String)
		{
		}

		public PropertyMappingAttribute(string columnName, DbType databaseType)
			: this(columnName, databaseType, 0)
		{
		}

		public PropertyMappingAttribute(string columnName, DbType databaseType, int size)
		{
			// No check is made on columnName, so a null or empty value is stored as given.
			this.columnName = columnName;
			this.databaseType = databaseType;
			this.size = size;
		}
		#endregion
	}
}
