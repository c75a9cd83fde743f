/*
 * Builds SQL text for DBEntity subclasses from attributes on their types and properties, and fills
 * entities from data readers. EntityMappingAttribute gives the table and PropertyMappingAttribute
 * gives each column. PrimaryKeyAttribute marks the key, NonPersistAttribute marks properties to
 * skip, and ChildEntityAttribute marks properties stored through a child entity. MapHelper finds
 * the key and unique properties and converts values to and from database text. CreateInstance
 * caches one mapper per entity type name, built from the class named by MapperName in this
 * namespace, so that a subclass such as SqlMapper can change how table names are written.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Data;
#endregion

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
    /// <summary>
    /// Transform between entity and its persistence
    /// </summary>
    internal class Mapper
    {
        /// <summary>
        /// The logger
        /// </summary>
        protected static BELTARIA.Agent.Common.Logging.ILogger logger = BELTARIA.Agent.Common.Logging.LogManager.Logger;

        #region Instance Management

        /// <summary>
        /// Mapping helper
        /// </summary>
        protected MapHelper helper = new MapHelper();

        /// <summary>
        /// Entity type which is O/R mapped
        /// </summary>
        protected Type entityType;
        /// <summary>
        /// Key/value pair separater
        /// </summary>
        protected readonly char KeyValueSeparater = ',';

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entityType"></param>
        public Mapper(Type entityType)
        {
            // Rejects null and any type not derived from DBEntity; DBEntity itself is rejected
            // too, since IsSubclassOf is false for the same type.
            if (entityType == null)
            {
                throw new EntityException("Create mapper failed:Null entity type");
            }
            if (!entityType.IsSubclassOf(typeof(DBEntity)))
            {
                throw new EntityException("Create mapper failed:Not subclass of DBEntity type");
            }
            this.entityType = entityType;
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static Mapper()
        {
            mappers = new Dictionary<string, Mapper>();
        }

        /// <summary>
        /// Mapper holder
        /// </summary>
        private static Dictionary<string, Mapper> mappers = null;
        /// <summary>
        /// Synchronization object
        /// </summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Get a mapper instance
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns></returns>
        public static Mapper CreateInstance(Type entityType)
        {
            // The lock turns the lookup and the add into one step, so concurrent callers for the
            // same type share one cached mapper instead of both adding and one failing on a
            // duplicate key.
            lock (syncRoot)
            {
                // find in holder
                Mapper mapper = null;
                // use entity type name to be key
                string entityTypeName = entityType.Name;
                // Keyed on the short Name, so entity types with the same name in different
                // namespaces share whichever mapper was created first. A null entityType throws at
                // Name before the constructor check is reached.
                if (!mappers.ContainsKey(entityTypeName))
                {
                    // create new
                    mapper = CreateMapper(entityType);
                    mappers.Add(entityTypeName, mapper);
                }
                else
                {
                    mapper = mappers[entityTypeName];
                }
                return mapper;
            }
        }

        /// <summary>
        /// Name of mapper
        /// </summary>
        private static string mapperName = string.Empty;
        internal static string MapperName
        {
            get
            {
                // Loaded lazily from the orm section of the BELTARIAConfiguration group in the
                // BELTARIA.Agent.Common System configuration. An empty result is read again on the
                // next get, and setting an empty value forces a reload.
                if (string.IsNullOrEmpty(mapperName))
                {
                    BELTARIA.Agent.Common.Configuration.BELTARIAConfiguration config = BELTARIA.Agent.Common.Configuration.ConfigurationManager.getConfiguration("BELTARIA.Agent.Common", "System");
                    BELTARIA.Agent.Common.Configuration.BELTARIAConfigSection section = config.getBELTARIAConfigSection("BELTARIAConfiguration", "orm");
                    mapperName = section["MapperName"];
                }
                return mapperName;
            }
            set
            {
                mapperName = value;
            }
        }

        /// <summary>
        /// Create mapper
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        private static Mapper CreateMapper(Type entityType)
        {
            string mapperName = MapperName;
            // Example: MapperName SqlMapper resolves to
            // BELTARIA.Agent.Common.Entities.ORMapping.SqlMapper. Type.GetType with a
            // namespace-qualified name looks only in the calling assembly and mscorlib.
            Type type = Type.GetType(
                typeof(Mapper).Namespace + "." + mapperName);
            try
            {
                // The class needs a public constructor taking a Type. An unknown name (type null),
                // a missing constructor and a constructor that throws all surface as an
                // EntityException naming the mapper.
                return (Mapper)type.GetConstructor(
                    new Type[] { typeof(Type) }).Invoke(
                    new object[] { entityType });
            }
            catch (Exception ex)
            {
                throw new EntityException("Unsupported O/R mapper:" + mapperName, ex);
            }

        }
        #endregion

        /// <summary>
        /// Generate insert script to persist an entity
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public virtual string GetInsertScript(DBEntity entity)
        {
            // A key property is required, but the key column itself is left out of the INSERT
            // column list by the skip below.
            PropertyInfo keyProperty = helper.GetKeyProperty(entityType);
            if (keyProperty == null)
            {
                throw new EntityException("No Primary key property found in " + entityType.Name);
            }

            // Columns and values are built in parallel, each entry prefixed with a comma, and the
            // first comma is removed afterwards. If no property qualifies, both builders are empty
            // and removing that comma throws ArgumentOutOfRangeException.
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            PropertyInfo[] properties = entityType.GetProperties();

            foreach (PropertyInfo property in properties)
            {
                if (property.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Length > 0 ||
                    property.GetCustomAttributes(typeof(NonPersistAttribute), false).Length > 0)
                {
                    continue;
                }
                ChildEntityAttribute[] childEntityAttrs=
                        property.GetCustomAttributes(typeof(ChildEntityAttribute), false) as ChildEntityAttribute[];
                // A child-entity property adds a column only when marked SaveKey, with MapHelper
                // generating the value from the child entity; other operations add nothing.
                if (childEntityAttrs !=null && childEntityAttrs.Length > 0)
                {
                    if (childEntityAttrs[0].Operation == ChildEntityOperation.SaveKey)
                    {
                        DBEntity childEntity = property.GetValue(entity, null) as DBEntity;
                        // Example: after two properties the columns read ,[TaskID],[Type] and
                        // become [TaskID],[Type] once the leading comma is removed.
                        columns.Append(KeyValueSeparater).Append(GetColumnName(property));
                        values.Append(KeyValueSeparater).Append(helper.GenerateDbValue(childEntity));
                    }
                }
                else
                {
                    object value = property.GetValue(entity, null);
                    columns.Append(KeyValueSeparater).Append(GetColumnName(property));
                    values.Append(KeyValueSeparater).Append(helper.GenerateDbValue(value));
                }
            }

            // remove the first comma
            columns.Remove(0, 1);
            values.Remove(0, 1);
            return string.Format("INSERT INTO {0}({1}) VALUES({2})", GetTableName(), columns, values);
        }

        /// <summary>
        /// Generate update script to persist an entity
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public virtual string GetUpdateScript(DBEntity entity)
        {
            PropertyInfo keyProperty = helper.GetKeyProperty(entityType);
            if (keyProperty == null)
            {
                throw new EntityException("No Primary key property found in " + entityType.Name);
            }
            // The cast requires an int key; any other key type throws InvalidCastException.
            int key = (int)keyProperty.GetValue(entity, null);

            StringBuilder pairs = new StringBuilder();
            PropertyInfo[] properties = entityType.GetProperties();
            List<string> dirtyFields = entity.DirtyFields;

            foreach (PropertyInfo property in properties)
            {
                if (property.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Length > 0 ||
                    property.GetCustomAttributes(typeof(NonPersistAttribute), false).Length > 0)
                {
                    continue;
                }
                // A dirty entity writes only properties whose names appear in DirtyFields, while a
                // clean entity writes every persistable property.
                if (entity.IsDirty && !dirtyFields.Contains(property.Name))
                {// dirty object update dirty field only
                    logger.Debug(string.Format("Property {0} is not modified, ignore it", property.Name));
                    continue;
                }

                ChildEntityAttribute[] childEntityAttrs =
                        property.GetCustomAttributes(typeof(ChildEntityAttribute), false) as ChildEntityAttribute[];
                if (childEntityAttrs != null && childEntityAttrs.Length > 0)
                {
                    // Only SaveKey children contribute a pair; other operations are skipped.
                    switch (childEntityAttrs[0].Operation)
                    {
                        case ChildEntityOperation.SaveKey:
                            DBEntity childEntity = property.GetValue(entity, null) as DBEntity;
                            pairs.Append(GetColumnName(property)).Append(" = ").Append(
                                helper.GenerateDbValue(childEntity)).Append(KeyValueSeparater);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    object value = property.GetValue(entity, null);

                    // Each pair ends with a comma that TrimEnd removes below. Example: [Type] =
                    // v1,[Level] = v2, becomes [Type] = v1,[Level] = v2.
                    pairs.Append(GetColumnName(property)).Append(" = ").Append(helper.GenerateDbValue(value)).Append(KeyValueSeparater);
                }
            }

            // remove the trailing comma
            string pairText = pairs.ToString();
            string sqlText = pairText.TrimEnd(KeyValueSeparater);
            // Empty when nothing qualified, for example a dirty entity whose dirty fields are all
            // key or NonPersist properties; callers then get an empty string rather than an UPDATE
            // with no SET list.
            if (sqlText == string.Empty)
            {
                return string.Empty;
            }
            else
            {
                return string.Format("UPDATE {0} SET {1} WHERE {2} = {3}",
                    GetTableName(), sqlText, GetColumnName(keyProperty), key);
            }
        }

        /// <summary>
        /// Generate delete script
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public virtual string GetDeleteScript(DBEntity entity)
        {
            PropertyInfo keyProperty = helper.GetKeyProperty(entityType);
            if (keyProperty == null)
            {
                throw new EntityException("No Primary key property found in " + entityType.Name);
            }
            int key = (int)keyProperty.GetValue(entity, null);

            // Deletes by the int primary key, with the table name written directly after DELETE.
            return string.Format("DELETE {0} WHERE {1} = {2} ",
                GetTableName(), GetColumnName(keyProperty), key);
        }

        /// <summary>
        /// Generate select script to fetch entities
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="havingClause"></param>
        /// <param name="groupByClause"></param>
        /// <param name="orderByClause"></param>
        /// <returns></returns>
        public virtual string GetSelectScript(string whereClause, string havingClause, string groupByClause, string orderByClause)
        {
            if (whereClause == null) { whereClause = ""; }
            if (havingClause == null) { havingClause = ""; }
            if (groupByClause == null) { groupByClause = ""; }
            if (orderByClause == null) { orderByClause = ""; }

            // Clauses are inserted as given, so callers supply their own WHERE, HAVING, GROUP BY
            // and ORDER BY keywords; note the placement order puts HAVING before GROUP BY.
            return string.Format("SELECT * \r\nFROM {0} \r\n{1} \r\n{2} \r\n{3} \r\n{4}",
                                GetTableName(),
                                whereClause,
                                havingClause,
                                groupByClause,
                                orderByClause);
        }

        /// <summary>
        /// Generate select script to fetch entities
        /// </summary>
        /// <param name="pageSize">Entities count per page</param>
        /// <param name="pageIndex">The index of page to fetch(1~)</param>
        /// <param name="whereClause"></param>
        /// <param name="sortColumn"></param>
        /// <param name="ascending"></param>
        /// <returns></returns>
        public virtual string GetSelectScript(int pageSize, int pageIndex, string whereClause,
            string sortColumn, bool ascending)
        {
            string orderByClause = "";
            if (!string.IsNullOrEmpty(sortColumn))
            {
                // An unknown sortColumn makes GetProperty return null, and GetColumnName then
                // throws on it.
                orderByClause = "ORDER BY " + GetColumnName(GetProperty(sortColumn));
                if (!ascending)
                {
                    orderByClause += " DESC";
                }
            }

            PropertyInfo keyProperty = helper.GetKeyProperty(entityType);
            // Without a primary key the column name ID is used.
            string keyColumn = keyProperty == null ? "ID" : GetColumnName(keyProperty);

            // Pages by exclusion: the inner query takes the first pageSize*pageIndex rows, and the
            // outer filter drops those whose key is among the first pageSize*(pageIndex-1).
            // Example: pageSize 20 and pageIndex 3 give TOP 60 minus TOP 40, leaving rows 41 to
            // 60. pageIndex starts at 1, and 0 gives a negative TOP. whereClause must carry its
            // own WHERE keyword.
            return string.Format(@"
SELECT T.* FROM 
    (
        SELECT  TOP {0}--PageCount* (PageIndex +1)
                *
             FROM {1} -- Table name 
             {2} -- Where clause
             {3} -- Order By clause
    ) AS T
    WHERE T.{5} NOT IN
    (    SELECT  TOP {4} {5} -- PageCount * PageIndex
         FROM {1}
        {2} 
        {3}
)", pageSize * pageIndex, GetTableName(), whereClause, orderByClause, pageSize * (pageIndex - 1), keyColumn);
        }

        /// <summary>
        /// Find property by name
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private PropertyInfo GetProperty(string propertyName)
        {
            // Exact, case-sensitive match over the public properties; returns null when none
            // matches.
            PropertyInfo[] properties = entityType.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (property.Name == propertyName)
                {
                    return property;
                }
            }
            return null;
        }


        /// <summary>
        /// Generate script to get lastest ID
        /// </summary>
        /// <returns></returns>
        public virtual string GetFetchIDScript()
        {
            PropertyInfo keyProperty = helper.GetKeyProperty(entityType);
            if (keyProperty == null)
            {
                throw new EntityException("No Primary key property found in " + entityType.Name);
            }

            // Selects the single largest key value by sorting the key column descending.
            return string.Format(
                "SELECT TOP 1 {0} FROM {1} ORDER BY {0} DESC",
                GetColumnName(keyProperty), GetTableName());
        }


        /// <summary>
        /// Count fields name
        /// </summary>
        public virtual string CountFieldName
        {
            get { return "COUNT"; }
        }

        /// <summary>
        /// Generate script to get count
        /// </summary>
        public virtual string GetCountScript()
        {
            return string.Format("SELECT COUNT(*) AS {0} FROM {1}", CountFieldName, GetTableName());
        }

        /// <summary>
        /// Generate sql to identify unique entity within entity type
        /// </summary>
        /// <returns></returns>
        public virtual string GetUniqueCondition(DBEntity entity)
        {
            List<PropertyInfo> uniqueProperties = helper.GetUniqueProperties(entityType);

            string condition = "";
            bool first = true;
            // Unique properties are joined with OR, so the condition matches a row sharing any one
            // unique value. Example: unique Name and Code give WHERE [Name] = a OR [Code] = b.
            // With no unique properties the result is an empty string.
            foreach (PropertyInfo property in uniqueProperties)
            {
                if (first)
                {
                    first = false;
                    condition = condition + "WHERE " + GetColumnName(property) +
                                        " = " + helper.GenerateDbValue(property.GetValue(entity, null));
                }
                else
                {
                    condition = condition + " OR " + GetColumnName(property) +
                        " = " + helper.GenerateDbValue(property.GetValue(entity, null));
                }
            }
            return condition;
        }

        /// <summary>
        /// Load entity info
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="entity"></param>
        public void Load(IDataReader reader, DBEntity entity)
        {
            PropertyInfo[] properties = entityType.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Child-entity and NonPersist properties are not read, so every other public
                // property, the key included, needs a mapping attribute and a matching reader
                // column.
                if (property.GetCustomAttributes(typeof(ChildEntityAttribute), false).Length > 0 ||
                    property.GetCustomAttributes(typeof(NonPersistAttribute), false).Length > 0)
                {
                    continue;
                }

                string columnName = GetColumnName(property);
                object value = ReadData(reader, columnName);
                property.SetValue(entity,
                    helper.ParseFromDbValue(value, property), null);
            }
            // Marks the entity as loaded rather than new.
            entity.IsNew = false;
        }

        /// <summary>
        /// Read data
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private object ReadData(IDataReader reader, string columnName)
        {
            // Strips double quotes and square brackets from both ends, so a mapped name such as
            // [TaskID] is looked up in the reader as TaskID.
            char[] brackets = "\"[]".ToCharArray();
            columnName = columnName.TrimStart(brackets).TrimEnd(brackets);
            return reader[columnName];
        }

        /// <summary>
        /// Get table name for corresponding entity type
        /// </summary>
        /// <returns></returns>
        protected virtual string GetTableName()
        {
            // Only attributes declared on the type itself count, since inherit is false; the first
            // one supplies the table name.
            EntityMappingAttribute[] entityMapppingAttributes =
                entityType.GetCustomAttributes(typeof(EntityMappingAttribute), false) as EntityMappingAttribute[];
            if (entityMapppingAttributes == null || entityMapppingAttributes.Length < 1)
            {
                throw new EntityException(string.Format(
                    "Entity type {0} is not marked O/R mapping", entityType.FullName));
            }
            return entityMapppingAttributes[0].TableName;
        }

        /// <summary>
        /// Get related column name of property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        protected string GetColumnName(PropertyInfo property)
        {
            // Only attributes declared on the property are considered; the first one gives the
            // column, and an unmapped property throws.
            PropertyMappingAttribute[] propertyMapppingAttributes =
                property.GetCustomAttributes(typeof(PropertyMappingAttribute), false) as PropertyMappingAttribute[];
            if (propertyMapppingAttributes == null || propertyMapppingAttributes.Length < 1)
            {
                throw new EntityException(string.Format(
                    "Property {0} in entity type {1} is not marked O/R mapping",
                    property.Name, entityType.FullName));
            }
            return propertyMapppingAttributes[0].ColumnName;
        }
    }

    /// <summary>
    /// Sql mapper
    /// </summary>
    internal class SqlMapper : Mapper
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entityType"></param>
        public SqlMapper(Type entityType)
            : base(entityType)
        { }

        /// <summary>
        /// Get table name
        /// </summary>
        /// <returns></returns>
        protected override string GetTableName()
        {
            // Prefixes the base table name with the configured Database value and the dbo schema.
            // Example: Database Agent and table [Channel] give Agent.dbo.[Channel]. Every
            // generated script picks this up through GetTableName.
            return BELTARIA.Agent.Common.DataAccessing.DbConnectionHelper.Instance.DbConfigurationSection["Database"] + ".dbo." + base.GetTableName();
        }
    }
}
