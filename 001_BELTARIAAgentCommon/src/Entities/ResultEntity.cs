/*
 * Entity for a stored result row, mapped to the [Result] table, with each property tied to a
 * column through PropertyMapping. Setters pass the backing field's name as a string to
 * UpdateProperty, so renaming a field without updating that string makes the setter only log a
 * warning.
 */
using System;
using System.Data;
using BELTARIA.Agent.Common.Entities.ORMapping;

namespace BELTARIA.Agent.Common.Entities
{
	[Serializable]
	[EntityMapping("[Result]")]
	public class ResultEntity : DBEntity
	{
		[PropertyMapping("[TaskID]", DbType.Int32)]
		public int TaskID
		{
			get
			{
				return this.taskID;
			}
			set
			{
				this.UpdateProperty<int>("taskID", value);
			}
		}

		[PropertyMapping("[Name]", DbType.String)]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.UpdateProperty<string>("name", value);
			}
		}

		[PropertyMapping("[DbName]", DbType.String)]
		public string DbName
		{
			get
			{
				return this.dbName;
			}
			set
			{
				this.UpdateProperty<string>("dbName", value);
			}
		}

		[PropertyMapping("[CreateTime]", DbType.DateTime)]
		public DateTime CreateTime
		{
			get
			{
				return this.createTime;
			}
			set
			{
				this.UpdateProperty<DateTime>("createTime", value);
			}
		}

		[PropertyMapping("[Status]", DbType.Int32)]
		public ResultStatus Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.UpdateProperty<ResultStatus>("status", value);
			}
		}

		[PropertyMapping("[Description]", DbType.String)]
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.UpdateProperty<string>("description", value);
			}
		}

		[PropertyMapping("[XmlContent]", DbType.String)]
		public string XmlContent
		{
			get
			{
				return this.xmlContent;
			}
			set
			{
				this.UpdateProperty<string>("xmlContent", value);
			}
		}

		public string ToFileName()
		{
			// Name is trimmed and DbName isn't: Name " Check " and DbName "Db1" give
			// Check_Db1_Report_ followed by a 14-digit 24-hour timestamp and .xml.
			return string.Format("{0}_{1}_Report_{2}.xml", this.Name.Trim(), this.DbName, this.CreateTime.ToString("yyyyMMddHHmmss"));
		}

		private int taskID;

		private string name;

		private string dbName;

		/// <summary>
		/// Defaults to the construction time, so a new result carries a timestamp even if
		/// CreateTime is never set.
		/// </summary>
		private DateTime createTime = DateTime.Now;

		private ResultStatus status;

		private string description;

		[NonSerialized]
		private string xmlContent;
	}
}
