/*
 * Generic persistence for DBEntity types: each operation turns into SQL obtained from a Mapper for
 * the entity type and runs on a DataAccesser. Save skips unchanged entities and lets
 * InsertOrUpdate choose between Insert and Update. Insert runs inside a transaction that also
 * reads back the new ID. Entity lists are built by QueryEntities, which creates one new entity per
 * row and lets the mapper fill it. AuditLogProvider adds saving an audit log together with its
 * linked result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Logging;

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
				// Only 1 and 2 are accepted; 0, negative values or 3 throw PersistException.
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

		/// <summary>
		/// Hook run inside the insert transaction after the new ID is known; returning false makes
		/// Insert throw PersistException before committing.
		/// </summary>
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
			// InsertOrUpdate returns true for an insert; when it returns false, the entity's ID is
			// already set for the update.
			if (!this.InsertOrUpdate(entity))
			{
				return this.Update(entity);
			}
			return this.Insert(entity);
		}

		/// <summary>
		/// An entity with an ID above 0 is updated. Otherwise the mapper's unique condition is
		/// looked up: no condition or no matching row means insert, while a match copies that row's
		/// ID onto the entity so the existing row is updated instead of duplicated.
		/// </summary>
		protected virtual bool InsertOrUpdate(T entity)
		{
			if (entity.ID > 0)
			{
				return false;
			}
			string uniqueCondition = Mapper.CreateInstance(entity.GetType()).GetUniqueCondition(entity);
			if (string.IsNullOrEmpty(uniqueCondition))
			{
				return true;
			}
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
			// The entity's ID and dirty state are left unchanged here.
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
			// Each row becomes a new T, created through its parameterless constructor and filled
			// by the mapper; the reader is closed before the list is returned.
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
			// Each clause is passed to the mapper as written, so callers include keywords such as
			// WHERE themselves, as GetEntity(int) does.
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
				// No match gives null, since T is a class.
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
			// Uses the same WHERE-prefixed clause form as the other overloads; an ID of 0 or below
			// throws instead of querying.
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
				// The where clause is appended after the count script with one space, so it must
				// start with its keyword.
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
				if (!reader.Read())
				{
					return 0;
				}
				// The count column named by the mapper is cast straight to int, so it must come
				// back as a 32-bit integer.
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
				// The insert, the ID fetch and the sub-object hook share one transaction, so a
				// failed ID read can roll back the inserted row.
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
						// The new key is read from a column named ID in the fetch script's result;
						// if there is no row, the transaction is rolled back and PersistException
						// is thrown.
						entity.ID = (int)reader["ID"];
					}
					else
					{
						this.dataAccesser.RollbackTransaction();
						throw new PersistException("Fetch ID back failed, script:\n" + fetchIDScript);
					}
					// The reader is closed before the hook and the commit so the connection is
					// free for further commands.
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
				// Entity and data-access failures are wrapped into PersistException;
				// PersistExceptions thrown inside the try pass through unwrapped.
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
				// The result is the script's success flag; unlike Insert, no transaction is
				// opened.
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

		/// <summary>
		/// The linked result is saved first, with its own provider on the same DataAccesser. The
		/// non-short-circuit &amp; still saves the audit log when that save fails, and the return
		/// is true only if both saves succeed.
		/// </summary>
		public bool SaveAll(AuditLogEntity entity)
		{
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
