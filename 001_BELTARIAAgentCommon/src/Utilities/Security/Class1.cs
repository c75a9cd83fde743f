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
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Service.Business.Config.Channel;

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

		/// <summary>
		/// Reads the stream to its end in 1024-byte chunks and returns every byte read. An empty
		/// stream yields an empty array.
		/// </summary>
		protected byte[] ReadStream(Stream stream)
		{
			byte[] array = new byte[Cryptographer.BUFFER_SIZE];
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				int count;
				for (;;)
				{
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

namespace BELTARIA.Agent.Common.Utilities
{
	public static class InitializerUtility
	{
		public static void PrepareInitializer(string databaseType, string databaseServerName, string databaseName, string userName, string password, string mapperName)
		{
			// Every argument is trimmed, so a null argument throws here. It surfaces wrapped in a
			// CommonException.
			try
			{
				BELTARIAConfigSection rspconfigSection = new BELTARIAConfigSection();
				rspconfigSection["DbType"] = databaseType.Trim();
				rspconfigSection["ProviderType"] = "System.Data.SqlClient";
				rspconfigSection["Server"] = databaseServerName.Trim();
				rspconfigSection["Database"] = databaseName.Trim();
				rspconfigSection["User ID"] = userName.Trim();
				// The password is held in encrypted form in the config section, not as clear text.
				rspconfigSection["Password"] = Cryptographer.SymmetricCryptographer.Encrypt(password.Trim());
				// Fixed pool settings: at most 5 pooled connections, at least 1 kept open, and a
				// 20-second connection timeout.
				rspconfigSection["Others"] = "Max Pool Size=5; Min Pool Size=1;Application Name=BELTARIA; Connection Timeout=20;";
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
			// Uses "SqlMapper" when no mapper name is given.
			InitializerUtility.PrepareInitializer(databaseType, databaseServerName, databaseName, userName, password, "SqlMapper");
		}
	}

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

namespace BELTARIA.Agent.Common.Persisting
{
	public class EntityProvider<T> where T : DBEntity, new()
	{
		public int SynchronizeLevel
		{
			get
			{
				return this.synchronizeLevel;
			}
			set
			{
				// Only levels 1 and 2 are accepted. The default is 1.
				if (value <= 0 || value > 2)
				{
					throw new PersistException("Invalid value for SynchronizeLevel:" + value);
				}
				this.synchronizeLevel = value;
			}
		}

		public DataAccesser DataAccesser
		{
			get
			{
				return this.dataAccesser;
			}
		}

		public EntityProvider(DataAccesser dataAccesser)
		{
			this.dataAccesser = dataAccesser;
		}

		protected virtual bool LoadSubObjects(T entity)
		{
			int num = this.synchronizeLevel;
			return true;
		}

		protected virtual bool SaveSubObjects(T entity)
		{
			int num = this.synchronizeLevel;
			return true;
		}

		public bool Save(T entity)
		{
			// An entity that is neither new nor dirty is not written at all and counts as a
			// successful save. One whose ID was reset to 0 (its row deleted) is written again.
			if (!entity.IsNew && !entity.IsDirty && entity.ID > 0)
			{
				EntityProvider<T>.logger.Debug("Entity is not new or modified, ignore it:\n" + entity);
				return true;
			}
			EntityProvider<T>.logger.Debug("Save an entity:\n" + entity);
			if (entity == null)
			{
				throw new PersistException("NULL entity");
			}
			if (!this.InsertOrUpdate(entity))
			{
				return this.Update(entity);
			}
			return this.Insert(entity);
		}

		/// <summary>
		/// Returns true when the entity must be inserted and false when it must be updated. A
		/// positive ID always means update.
		/// </summary>
		protected virtual bool InsertOrUpdate(T entity)
		{
			if (entity.ID > 0)
			{
				return false;
			}
			string uniqueCondition = Mapper.CreateInstance(entity.GetType()).GetUniqueCondition(entity);
			// An empty unique condition means the type has no uniqueness rule, so the entity is
			// always inserted.
			if (string.IsNullOrEmpty(uniqueCondition))
			{
				return true;
			}
			// When a row already matches the unique condition, its ID is copied onto the entity.
			// Save then updates that row instead of inserting a duplicate.
			List<T> entities = this.GetEntities(uniqueCondition);
			if (entities == null || entities.Count < 1)
			{
				return true;
			}
			T t = entities[0];
			entity.ID = t.ID;
			return false;
		}

		public bool Delete(T entity)
		{
			EntityProvider<T>.logger.Debug("Delete an entity:\n" + entity);
			if (entity == null)
			{
				throw new PersistException("Invalid entity");
			}
			string deleteScript = Mapper.CreateInstance(entity.GetType()).GetDeleteScript(entity);
			return this.dataAccesser.ExecuteNonQueryScript(deleteScript).Success;
		}

		private List<T> QueryEntities(string sql, List<DbParameter> parameters = null)
		{
			QueryDataResult queryDataResult = this.dataAccesser.ExecuteQueryScript(sql, parameters);
			if (queryDataResult == null)
			{
				throw new PersistException("Invalid Query data result");
			}
			IDataReader reader = queryDataResult.Reader;
			List<T> list = new List<T>();
			new TimeSpan(0L);
			new TimeSpan(0L);
			while (reader.Read())
			{
				T t = Activator.CreateInstance<T>();
				Mapper.CreateInstance(t.GetType()).Load(reader, t);
				list.Add(t);
			}
			reader.Close();
			return list;
		}

		public List<T> GetEntities(string whereClause, string havingClause, string groupByClause, string orderByClause)
		{
			EntityProvider<T>.logger.Debug(string.Format("Get entities:\r\nWhere Clause={0}, \r\nHaving Clause={1}, \r\nGroupBy Clause={2}, \r\nOrderBy Clause={3}", new object[]
			{
				(whereClause == null) ? "" : whereClause,
				(havingClause == null) ? "" : havingClause,
				(groupByClause == null) ? "" : groupByClause,
				(orderByClause == null) ? "" : orderByClause
			}));
			string selectScript = Mapper.CreateInstance(typeof(T)).GetSelectScript(whereClause, havingClause, groupByClause, orderByClause);
			return this.QueryEntities(selectScript);
		}

		public List<T> GetEntities(int pageSize, int pageIndex, string whereClause, string orderByClause, bool ascending)
		{
			EntityProvider<T>.logger.Debug(string.Format("Get entities with paging:\r\nPage size = {0}, \r\nPageIndex = {1}\r\nWhere Clause={2}, \r\nOrderBy Clause={3}", new object[]
			{
				pageSize,
				pageIndex,
				(whereClause == null) ? "" : whereClause,
				(orderByClause == null) ? "" : orderByClause
			}));
			return this.QueryEntities(Mapper.CreateInstance(typeof(T)).GetSelectScript(pageSize, pageIndex, whereClause, orderByClause, ascending));
		}

		/// <summary>
		/// The entities that a where clause with parameters (e.g. "WHERE TaskID = @TaskID") selects
		/// </summary>
		public List<T> GetEntities(string whereClause, List<DbParameter> parameters, string orderByClause)
		{
			EntityProvider<T>.logger.Debug(string.Format("Get entities:\r\nWhere Clause={0}, \r\nOrderBy Clause={1}", whereClause, orderByClause));
			return this.QueryEntities(Mapper.CreateInstance(typeof(T)).GetSelectScript(whereClause, null, null, orderByClause), parameters);
		}

		public List<T> GetEntities(string whereClause)
		{
			return this.GetEntities(whereClause, null, null, null);
		}

		public List<T> GetEntities()
		{
			return this.GetEntities(null);
		}

		public T GetEntity(string whereClause)
		{
			List<T> entities = this.GetEntities(whereClause);
			if (entities == null || entities.Count < 1)
			{
				return default(T);
			}
			return entities[0];
		}

		public T GetEntity(int id)
		{
			if (id <= 0)
			{
				throw new PersistException("Invalid entity ID:" + id);
			}
			// The id is known to be a positive int here, so the condition text holds only digits.
			List<T> entities = this.GetEntities("WHERE ID = " + id);
			if (entities == null || entities.Count <= 0)
			{
				return default(T);
			}
			return entities[0];
		}

		public int GetEntityCount(string whereClause)
		{
			EntityProvider<T>.logger.Debug(string.Format("Get entities count:\r\nWhere Clause={0}", (whereClause == null) ? "" : whereClause));
			Mapper mapper = Mapper.CreateInstance(typeof(T));
			string text = mapper.GetCountScript();
			if (!string.IsNullOrEmpty(whereClause))
			{
				text = text + " " + whereClause;
			}
			QueryDataResult queryDataResult = this.DataAccesser.ExecuteQueryScript(text);
			if (queryDataResult == null || !queryDataResult.Success)
			{
				throw new PersistException("Failed to query the count, SQL Script is \n" + text);
			}
			// The reader is closed before returning, so the connection can run the next command.
			using (IDataReader reader = queryDataResult.Reader)
			{
				// An empty result set is reported as a count of 0.
				if (!reader.Read())
				{
					return 0;
				}
				// The count column must come back as a 32-bit int, or the cast throws.
				return (int)reader[mapper.CountFieldName];
			}
		}

		public int GetEntityCount()
		{
			return this.GetEntityCount(null);
		}

		private bool Insert(T entity)
		{
			ILogger logger = EntityProvider<T>.logger;
			string content = "Insert an entity, Type:";
			Type type = entity.GetType();
			logger.Debug(content + ((type != null) ? type.Name : null));
			Mapper mapper = Mapper.CreateInstance(typeof(T));
			bool result;
			try
			{
				// The insert, the ID fetch and LoadSubObjects all share one transaction. This way
				// the fetched ID belongs to the row just inserted.
				this.dataAccesser.StartTransaction();
				string insertScript = mapper.GetInsertScript(entity);
				if (!this.dataAccesser.ExecuteNonQueryScript(insertScript).Success)
				{
					this.dataAccesser.RollbackTransaction();
					result = false;
				}
				else
				{
					string fetchIDScript = mapper.GetFetchIDScript();
					IDataReader reader = this.dataAccesser.ExecuteQueryScript(fetchIDScript).Reader;
					if (reader == null)
					{
						this.dataAccesser.RollbackTransaction();
						throw new PersistException("Fetch ID back failed, script:\n" + fetchIDScript);
					}
					if (reader.Read())
					{
						// The generated key is read from a column named "ID", so the fetch script
						// must return that column.
						entity.ID = (int)reader["ID"];
					}
					else
					{
						this.dataAccesser.RollbackTransaction();
						throw new PersistException("Fetch ID back failed, script:\n" + fetchIDScript);
					}
					reader.Close();
					if (!this.LoadSubObjects(entity))
					{
						throw new PersistException("Load sub objectes failed");
					}
					this.dataAccesser.CommitTransaction();
					result = true;
				}
			}
			catch (EntityException ex)
			{
				throw new PersistException("Insert entity failed", ex);
			}
			catch (DataAccessException ex2)
			{
				throw new PersistException("Insert entity failed", ex2);
			}
			return result;
		}

		private bool Update(T entity)
		{
			EntityProvider<T>.logger.Debug("Update an entity, Type:" + entity.GetType().Name + ", ID= " + entity.ID);
			bool success;
			try
			{
				string updateScript = Mapper.CreateInstance(typeof(T)).GetUpdateScript(entity);
				success = this.dataAccesser.ExecuteNonQueryScript(updateScript).Success;
			}
			catch (EntityException ex)
			{
				throw new PersistException("Update entity failed", ex);
			}
			catch (DataAccessException ex2)
			{
				throw new PersistException("Update entity failed", ex2);
			}
			return success;
		}

		protected static ILogger logger = LogManager.Logger;

		private DataAccesser dataAccesser;

		protected int synchronizeLevel = 1;
	}

	public class AuditLogProvider : EntityProvider<AuditLogEntity>
	{
		public AuditLogProvider(DataAccesser dataAccesser) : base(dataAccesser)
		{
		}

		public bool SaveAll(AuditLogEntity entity)
		{
			// The result is saved before the audit log entity. The non-short-circuit & means the
			// audit log is still saved when the result save fails, and the return value is true
			// only if both saves succeed.
			bool success = true;
			if (entity.Result != null)
			{
				EntityProvider<ResultEntity> entityProvider = new EntityProvider<ResultEntity>(this.DataAccesser);
				success &= entityProvider.Save(entity.Result);
			}
			return success & this.Save(entity);
		}
	}
}

namespace BELTARIA.Agent.Common.Logging
{
	internal static class LoggerUtility
	{
		/// <summary>
		/// Walks up the stack from frame 1, skipping every frame whose method lives in this logging
		/// namespace. It returns the first method outside that namespace.
		/// </summary>
		internal static MethodBase GetOriginalCaller()
		{
			int num = 1;
			StackTrace stackTrace = new StackTrace();
			MethodBase method = null;
			do
			{
				method = stackTrace.GetFrame(num++).GetMethod();
			}
			while (method != null && method.ReflectedType.Namespace.Equals(typeof(LoggerUtility).Namespace));
			return method;
		}
	}
}

namespace BELTARIA.Agent.Common.Entities
{
	[Serializable]
	public abstract class Entity
	{
		protected void UpdateProperty<T>(string fieldName, T value)
		{
			try
			{
				// A null value is never stored, so a property can't be set back to null through
				// this method.
				if (value == null)
				{
					Entity.logger.Debug("Null value");
				}
				else
				{
					FieldInfo field = base.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
					if (field == null)
					{
						Entity.logger.Warning("Cannot find the field: " + fieldName);
					}
					else
					{
						// The field must be declared with exactly type T, or the cast throws. That
						// throw is caught below and logged as a warning.
						T t = (T)((object)field.GetValue(this));
						// OnPropertyChanged runs only when the value actually differs, so writing
						// the same value back does not make the entity dirty.
						if (!value.Equals(t))
						{
							field.SetValue(this, value);
							this.OnPropertyChanged();
						}
					}
				}
			}
			catch (Exception ex)
			{
				Entity.logger.Warning(string.Concat(new object[]
				{
					"Update property failed, fieldName: ",
					fieldName,
					" value:",
					value
				}), ex);
			}
		}

		protected void UpdateProperty<T>(string fieldName, IList<T> value)
		{
			try
			{
				if (value == null)
				{
					Entity.logger.Debug("Null value");
				}
				else
				{
					FieldInfo field = base.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
					if (field == null)
					{
						Entity.logger.Warning("Cannot find the field: " + fieldName);
					}
					else
					{
						IList<T> list = (IList<T>)field.GetValue(this);
						// The comparison ignores order. Lists count as equal when their lengths
						// match and every old item appears somewhere in the new list. Items are
						// compared with Equals, so a reordered list does not mark the entity
						// dirty.
						bool flag = list.Count == value.Count;
						if (flag)
						{
							foreach (T t in list)
							{
								bool flag2 = false;
								foreach (T t2 in value)
								{
									if (t2.Equals(t))
									{
										flag2 = true;
										break;
									}
								}
								if (!flag2)
								{
									flag = false;
									break;
								}
							}
						}
						if (!flag)
						{
							field.SetValue(this, value);
							this.OnPropertyChanged();
						}
					}
				}
			}
			catch (Exception ex)
			{
				Entity.logger.Warning(string.Concat(new object[]
				{
					"Update property failed, fieldName: ",
					fieldName,
					" value:",
					value
				}), ex);
			}
		}

		private void OnPropertyChanged()
		{
			// A new entity is treated as changed in every field (see IsPropertyChanged), so
			// per-property tracking is skipped.
			if (this.isNew)
			{
				Entity.logger.Debug("New entity, unnecessary to set changed.");
				return;
			}
			StackTrace stackTrace = new StackTrace();
			// Frame 0 is this method and frame 1 is UpdateProperty. Frame 2 is the property setter
			// and frame 3 is the code that called the setter. This only holds while UpdateProperty
			// calls this method directly and a setter calls UpdateProperty directly.
			MethodBase method = stackTrace.GetFrame(2).GetMethod();
			MethodBase method2 = stackTrace.GetFrame(3).GetMethod();
			// Changes made from code in the entity's own namespace are not recorded. Only changes
			// from outside that namespace make the entity dirty.
			if (method2.ReflectedType.Namespace.Equals(base.GetType().Namespace))
			{
				return;
			}
			string text = method.Name;
			// Strips the "set_" prefix so the key matches the property name used by
			// IsPropertyChanged. For example, "set_Name" becomes "Name".
			if (text.IndexOf("set_") >= 0)
			{
				text = text.Substring("set_".Length);
			}
			this.modifiedProperties[text] = true;
		}

		[NonPersist]
		public bool IsDirty
		{
			get
			{
				// A new entity never reports dirty, even though its modified set may be empty.
				// Save relies on IsNew separately for that case.
				return !this.isNew && this.modifiedProperties.Count > 0;
			}
		}

		[NonPersist]
		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
			protected internal set
			{
				this.isNew = value;
			}
		}

		[NonPersist]
		internal List<string> DirtyFields
		{
			get
			{
				List<string> list = new List<string>();
				foreach (string item in this.modifiedProperties.Keys)
				{
					list.Add(item);
				}
				return list;
			}
		}

		/// <summary>
		/// Also resets every property whose type derives from Entity, so a whole object graph can
		/// be marked clean in one call.
		/// </summary>
		public virtual void ResetDirty()
		{
			this.IsNew = false;
			this.modifiedProperties.Clear();
			PropertyInfo[] properties = base.GetType().GetProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i].PropertyType.IsSubclassOf(typeof(Entity)))
				{
					Entity entity = properties[i].GetValue(this, null) as Entity;
					if (entity != null)
					{
						entity.ResetDirty();
					}
				}
			}
		}

		protected internal bool IsPropertyChanged(string fieldName)
		{
			return this.IsNew || this.DirtyFields.Contains(fieldName);
		}

		protected static ILogger logger = LogManager.Logger;

		private Dictionary<string, bool> modifiedProperties = new Dictionary<string, bool>();

		private bool isNew = true;
	}

	[Serializable]
	public abstract class DBEntity : Entity
	{
		[PrimaryKey]
		[PropertyMapping("[ID]", DbType.Int32)]
		public int ID
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public DBEntity()
		{
		}

		public override string ToString()
		{
			Type type = base.GetType();
			StringBuilder stringBuilder = new StringBuilder("Begin of [" + type.Name + "]");
			stringBuilder.AppendLine();
			PropertyInfo[] properties = type.GetProperties();
			foreach (PropertyInfo propertyInfo in properties)
			{
				if (propertyInfo.PropertyType.IsGenericType)
				{
					Type[] genericArguments = propertyInfo.PropertyType.GetGenericArguments();
					if (genericArguments != null && genericArguments.Length == 1)
					{
						if (genericArguments[0].Equals(typeof(int)))
						{
							List<int> list = propertyInfo.GetValue(this, null) as List<int>;
							stringBuilder.Append("   =>").Append(propertyInfo.Name).Append(":");
							if (list == null)
							{
								stringBuilder.Append("NULL");
							}
							else
							{
								foreach (int value in list)
								{
									stringBuilder.Append(value).Append(";");
								}
							}
							stringBuilder.AppendLine();
						}
						else if (genericArguments[0].Equals(typeof(string)))
						{
							List<string> list2 = propertyInfo.GetValue(this, null) as List<string>;
							stringBuilder.Append("   =>").Append(propertyInfo.Name).Append(":");
							if (list2 == null)
							{
								stringBuilder.Append("NULL");
							}
							else
							{
								foreach (string value2 in list2)
								{
									stringBuilder.Append(value2).Append(";");
								}
							}
							stringBuilder.AppendLine();
						}
						else if (genericArguments[0].IsSubclassOf(typeof(DBEntity)))
						{
							List<DBEntity> list3 = propertyInfo.GetValue(this, null) as List<DBEntity>;
							stringBuilder.Append("   =>").Append(propertyInfo.Name).Append(":");
							if (list3 == null)
							{
								stringBuilder.Append("NULL");
							}
							else
							{
								foreach (DBEntity value3 in list3)
								{
									stringBuilder.Append(value3).Append(";");
								}
							}
							stringBuilder.AppendLine();
						}
					}
				}
				else
				{
					stringBuilder.Append(propertyInfo.Name).Append(":");
					stringBuilder.Append(propertyInfo.GetValue(this, null));
					stringBuilder.AppendLine();
				}
			}
			stringBuilder.AppendLine("End of [" + type.Name + "]");
			return stringBuilder.ToString();
		}

		public virtual DBEntity Load(XmlNode xmlNode)
		{
			return null;
		}

		public virtual StringBuilder ToXML()
		{
			return null;
		}

		protected int id;
	}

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
			// Produces names such as "Daily_Sales_Report_20240131235959.xml" from a Name of
			// "Daily", a DbName of "Sales" and a 14-digit timestamp. Name must not be null,
			// because it is trimmed.
			return string.Format("{0}_{1}_Report_{2}.xml", this.Name.Trim(), this.DbName, this.CreateTime.ToString("yyyyMMddHHmmss"));
		}

		private int taskID;

		private string name;

		private string dbName;

		/// <summary>
		/// A result defaults to the time the object was created, in local time.
		/// </summary>
		private DateTime createTime = DateTime.Now;

		private ResultStatus status;

		private string description;

		/// <summary>
		/// XmlContent is left out of binary serialization, so it is null after deserializing.
		/// </summary>
		[NonSerialized]
		private string xmlContent;
	}
}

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

namespace BELTARIA.Agent.Common.Utilities.Threshold
{
	public class LoggerThreshodlerProxy : IThresholderProxy
	{
		public void Trigger()
		{
			ThresholdTriggerAgent thresholdTriggerAgent = new ThresholdTriggerAgent(new LoggerValve(), new SubtractValveAlgorithm());
			thresholdTriggerAgent.Attach(new LoggerThreshodler());
			thresholdTriggerAgent.Notify();
		}
	}

	public class LoggerThreshodler : IThresholdListener
	{
		public void Action(long source)
		{
			// A source of zero or less means there is nothing to free, so no file is touched.
			if (source <= 0L)
			{
				return;
			}
			DirectoryInfo directoryInfo = new DirectoryInfo(Utility.LogFolder);
			FileInfo[] files = directoryInfo.GetFiles();
			List<FileInfo> list = new List<FileInfo>(files);
			// Deletes oldest-created files first until the bytes removed reach source. A file that
			// throws IOException on delete is taken back out of the running total, so only bytes
			// actually freed count toward the target.
			list.Sort(new FileCompByCreatingTime());
			long num = 0L;
			foreach (FileInfo fileInfo in list)
			{
				long length = fileInfo.Length;
				num += length;
				string name = fileInfo.Name;
				if (fileInfo.Exists)
				{
					try
					{
						fileInfo.Delete();
						LogManager.Logger.Info("Delete Log file: " + name);
					}
					catch (IOException)
					{
						num -= length;
					}
				}
				// The check runs after each file, so at least one file is removed whenever source
				// is positive. Deletion stops at the first file that brings the freed total to
				// source or above. For example, with source 30 and files of 20 and 15 bytes, both
				// files are deleted and the total is 35.
				if (source <= num)
				{
					break;
				}
			}
		}
	}

	public class LoggerValve : IThresholdCapture
	{
		public ThresholdValue TargetThreshold
		{
			get
			{
				// The configured limit is in megabytes. If the config read fails, the limit stays
				// at the default of 100.
				int num = LoggerValve.SumLogfileLimitedMaxSizeDefault;
				try
				{
					GeneralConfig config = new ConfigProvider<GeneralConfig>().GetConfig();
					num = config.SumLogfileLimitedMaxSize;
				}
				catch (Exception ex)
				{
					LogManager.Logger.Warning("Get log file limited maximum size failed", ex);
				}
				this.threshold.Value = (long)num;
				// Any value under 20 MB, including zero or a negative value from config, is
				// replaced by the 100 MB default.
				if (this.threshold.Value < 20L)
				{
					this.threshold.Value = (long)LoggerValve.SumLogfileLimitedMaxSizeDefault;
				}
				// Converts megabytes to bytes so the limit can be compared with Source. For
				// example, 50 becomes 50 * 1024 * 1024 = 52,428,800.
				this.threshold.Value = this.threshold.Value * 1024L * 1024L;
				return this.threshold;
			}
		}

		/// <summary>
		/// Total size in bytes of the files directly in the log folder. Subfolders are not counted.
		/// </summary>
		public long Source
		{
			get
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(Utility.LogFolder);
				FileInfo[] files = directoryInfo.GetFiles();
				long num = 0L;
				foreach (FileInfo fileInfo in files)
				{
					num += fileInfo.Length;
				}
				return num;
			}
		}

		private const int SumLogfileLimitedMaxSizeDefault = 100;

		private ThresholdValue threshold = new ThresholdValue();
	}
}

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

namespace BELTARIA.Agent.Common.Logging
{
	internal class DefaultLogFormatter : ILogFormatter
	{
		public string Format(string moduleName, DateTime logTime, LogLevel level, object message, Exception exception)
		{
			string text = "";
			// Collects the full chain of inner exceptions, outermost first, one per line.
			while (exception != null)
			{
				text = text + exception + "\n";
				exception = exception.InnerException;
			}
			return string.Format("{0}   {1}   {2}\r\n{3}\r\n{4}", new object[]
			{
				level.ToString(),
				logTime.ToString(),
				moduleName,
				(message == null) ? "" : message,
				text
			});
		}
	}

	internal class HtmlLogFormatter : ILogFormatter
	{
		public string Format(string moduleName, DateTime logTime, LogLevel level, object message, Exception exception)
		{
			string text = "";
			while (exception != null)
			{
				text = text + exception + "\n";
				exception = exception.InnerException;
			}
			return string.Format("<log>\r\n    <level>{0}</level>\r\n    <time>{1}</time>\r\n    <module>{2}</module>\r\n    <message>{3}</message>\r\n    <exception>{4}</exception>\r\n</log>", new object[]
			{
				level.ToString(),
				logTime.ToString(),
				moduleName,
				(message == null) ? "" : message,
				text
			});
		}
	}

	internal class AuditLogFormatter : ILogFormatter
	{
		public string Format(string moduleName, DateTime logTime, LogLevel level, object message, Exception exception)
		{
			// Audit entries hold only the message. Level, time, module and exception are dropped.
			return string.Format("{0}\r\n", message);
		}
	}
}

namespace BELTARIA.Agent.Common.DataAccessing
{
	public abstract class DataResult : IDisposable
	{
		public abstract bool Success { get; }

		public abstract void FetchData();

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		public string Xml
		{
			get
			{
				return this.xml;
			}
		}

		public int SelectedRowCount
		{
			get
			{
				return this.selectedRowCount;
			}
		}

		public virtual int ReturnValue
		{
			get
			{
				return -1;
			}
		}

		protected string XmlEscape(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			// "&" is replaced first, so the entities added by the later replacements are not
			// escaped a second time. A null or empty value is returned unchanged.
			return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&apos;").Replace("\"", "&quot;");
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed flag makes repeated calls do nothing. Managed resources are released only
		/// on an explicit Dispose, never from the finalizer.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.DisposeManagedResources();
			}
			this.DisposeUnmanagedResources();
			this.disposed = true;
		}

		protected virtual void DisposeManagedResources()
		{
		}

		protected virtual void DisposeUnmanagedResources()
		{
		}

		~DataResult()
		{
			this.Dispose(false);
		}

		protected string FormatResult(IDataReader reader)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The do/while handles every result set the reader returns, one Result element each.
			// Row Id numbering restarts at 1 for each set, while selectedRowCount keeps adding
			// across all sets.
			do
			{
				int num = 0;
				StringBuilder stringBuilder2 = new StringBuilder();
				while (reader.Read())
				{
					int fieldCount = reader.FieldCount;
					string text = "";
					for (int i = 0; i < fieldCount; i++)
					{
						object value = reader[i];
						string text2 = string.Empty;
						if (value is DateTime)
						{
							text2 = ((DateTime)value).ToString("yy-MM-dd hh:mm:ss");
						}
						else
						{
							// A DBNull value becomes an empty string here, so a NULL column
							// appears as an empty Column element.
							text2 = value.ToString();
						}
						text += string.Format("<Column Name=\"{0}\" Type=\"{1}\">{2}</Column>\r\n", new object[]
						{
							this.XmlEscape(reader.GetName(i)),
							reader.GetDataTypeName(i),
							this.XmlEscape(text2)
						});
					}
					stringBuilder2.AppendLine(string.Format("<Row Id=\"{0}\">\r\n{1}\r\n  </Row>", ++num, text.Trim()));
					this.selectedRowCount++;
				}
				// The same Success and Message are written into every Result element.
				stringBuilder.AppendLine(string.Format("<Result Status=\"{0}\" Type=\"Data\">\r\n        {1}{2}\r\n</Result>", this.Success ? "Succeed" : "Failed", "<Message>" + this.XmlEscape(this.Message) + "</Message>", stringBuilder2.ToString().Trim()));
			}
			while (reader.NextResult());
			return stringBuilder.ToString();
		}

		protected int selectedRowCount;

		private string message = string.Empty;

		protected string xml = string.Empty;

		private bool disposed;
	}
}
