/*
 * Converts entity property values to SQL literal text, and converts raw values read from the
 * database back to property types. It uses reflection over the mapping attributes and never opens
 * a connection. GenerateDbValue(object) checks the runtime type and dispatches to a typed private
 * overload. ParseFromDbValue checks the property's declared type and uses the Get helpers, which
 * tolerate null. Both directions cover int, enums, string, DateTime, bool, and List of int or
 * string; entities are written as their key value. Booleans travel as 1/0 and lists as one
 * semicolon-separated string.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Reflection;

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
    /// <summary>
    /// Mapping helper, there are mainly the code of database field mapping, but without a database connection.
    /// </summary>
    class MapHelper
    {
        #region helper

        /// <summary>
        /// Get the property of MAP entity, type enumerated 'PrimaryKey' is Attributes.
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public PropertyInfo GetKeyProperty(Type entityType)
        {
            // Returns the first property carrying PrimaryKeyAttribute, in reflection order, or
            // null when the type has none. GenerateDbValue(DBEntity) turns that null into an
            // exception.
            PropertyInfo[] propertys = entityType.GetProperties();
            foreach (PropertyInfo p in propertys)
            {
                if (p.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Length > 0)
                {
                    return p;
                }
            }
            return null;
        }


        /// <summary>
        /// Corresponding to a mapping entity of all types for unique.
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public List<PropertyInfo> GetUniqueProperties(Type entityType)
        {
            // Collects every public property marked Unique, such as CompanyEntity.DbName. An
            // entity with none gives an empty list, never null.
            List<PropertyInfo> list = new List<PropertyInfo>();
            PropertyInfo[] properties = entityType.GetProperties();
            foreach (PropertyInfo p in properties)
            {
                if (p.GetCustomAttributes(typeof(UniqueAttribute), false).Length > 0)
                {
                    list.Add(p);
                }
            }
            return list;
        }

        #endregion


        #region  PropertyInfo relevant

        /// <summary>
        ///  The property value is converted to a field type of database.
        /// </summary>
        /// <param name="value">field</param>
        /// <returns>The corresponding database field value</returns>
        public string GenerateDbValue(Object value)
        {
            // Null becomes the bare SQL keyword NULL, without quotes.
            if (value == null)
            {
                return "NULL";
            }
            Type type = value.GetType();
            // An entity reference is written as its primary key value, so a foreign key column
            // receives the referenced row's ID.
            if (value is DBEntity)
            {
                return GenerateDbValue((DBEntity)value);
            }
            // Enums are written as their integer value, which matches the Int32 read and check
            // that ParseFromDbValue performs for enum properties.
            if (type.IsEnum || type.Equals(typeof(Int32)))
            {
                return GenerateDbValue((int)value);
            }
            if (type.Equals(typeof(string)))
            {
                return GenerateDbValue((string)value);
            }
            if (type.Equals(typeof(System.DateTime)))
            {
                return GenerateDbValue((DateTime)value);
            }
            if (type.Equals(typeof(System.Boolean)))
            {
                return GenerateDbValue((Boolean)value);
            }
            // Only generic types with exactly one type argument, int or string, are handled here.
            // Any other generic falls through to the exception.
            if (type.IsGenericType)
            {
                Type[] types = type.GetGenericArguments();
                if (types != null && types.Length == 1)
                {
                    if (types[0].Equals(typeof(int)))
                    {
                        return GenerateDbValue(value as List<int>);
                    }
                    if (types[0].Equals(typeof(string)))
                    {
                        return GenerateDbValue(value as List<string>);
                    }
                }
            }
            // Any type not matched above, for example long or decimal, raises EntityException with
            // the type name.
            throw new EntityException("Unsupported property type: " + type.Name);
        }


        /// <summary>
        /// Property from the database to take out the value converted to property type.
        /// </summary>
        /// <param name="rawDbData">field</param>
        /// <param name="prop">Property</param>
        /// <returns>Object</returns>
        public Object ParseFromDbValue(Object rawDbData, PropertyInfo prop)
        {
            Type type = prop.PropertyType;
            if (type.IsEnum)
            {

                // A null or DBNull enum column reads as 0 and is then checked like any other
                // value.
                int rawValue = this.GetInt32(rawDbData);
                // Rejects integers with no matching enum member, for example 7 for an enum whose
                // members are 0 to 3.
                if (!Enum.IsDefined(prop.PropertyType, rawValue))
                {
                    throw new EntityException(string.Format("Invalid value {0} for enum {1}", rawValue, prop.Name));
                }
                
                // Returns the validated integer boxed as an int, not converted to the enum type.
                return rawValue;

            }
            if (type.Equals(typeof(Int32)))
            {
                return GetInt32(rawDbData);
            }
            if (type.Equals(typeof(String)))
            {
                return GetString(rawDbData);
            }
            if (type.Equals(typeof(System.DateTime)))
            {
                // A DBNull date reads back as the current local time, not as a minimum value.
                return GetDateTime(rawDbData);
            }
            if (type.Equals(typeof(System.Boolean)))
            {
                return GetBoolean(rawDbData);
            }
            if (type.IsGenericType)//Generic
            {
                //Only support by the 'Int32' & 'String' of List
                Type[] types = type.GetGenericArguments();
                if (types == null || types.Length < 1)
                {
                    throw new EntityException("Unsupported Property: " + prop.Name);
                }
                // A list column holds one string. It is handed to StringUtility, which receives
                // null when the column is DBNull.
                if (types[0].Equals(typeof(Int32)))
                {
                    return BELTARIA.Agent.Common.Utilities.StringUtility.ParseIntList(this.GetString(rawDbData));
                }
                if (types[0].Equals(typeof(string)))
                {
                    return BELTARIA.Agent.Common.Utilities.StringUtility.ParseStringList(this.GetString(rawDbData));
                }
                throw new EntityException("Unsupported Property: " + prop.Name);
            }
            throw new EntityException("Unsupported Property: " + prop.Name);
        }

        #endregion

        #region specific data types into the database corresponding to the type of

        private Boolean GetBoolean(Object value)
        {
            int ret = GetInt32(value);
            // Only exactly 1 counts as true. 0, 2, -1 and DBNull all read as false.
            return ret == 1;
        }

        private int GetInt32(Object value)
        {
            // Null and DBNull both map to 0, so an absent value looks the same as a stored zero.
            if (value == null || value.Equals(System.DBNull.Value))
            {
                return 0;
            }
            // Unboxing needs the boxed value to be exactly Int32. A column returned as long or
            // short throws InvalidCastException.
            return (int)value;
        }

        private string GetString(Object value)
        {
            if (value == null || value.Equals(System.DBNull.Value))
            {
                return null;
            }
            return (string)value;
        }

        private DateTime GetDateTime(Object value)
        {
            if (value == null || value.Equals(System.DBNull.Value))
            {
                // An absent date becomes DateTime.Now, which differs on every read.
                return System.DateTime.Now;
            }
            return (DateTime)value;
        }
        #endregion


        #region generate DB value by type

        private string GenerateDbValue(bool value)
        {
            return value ? "1" : "0";
        }

        private string GenerateDbValue(int value)
        {
            return value.ToString();
        }

        private string GenerateDbValue(string value)
        {
            if (value == null)
            {
                return "NULL";
            }
            else
            {
                // Doubles any embedded quotes and wraps the text in single quotes, so O'Brien
                // becomes 'O''Brien'.
                return "'" + EncodeString(value) + "'";
            }
        }

        private string GenerateDbValue(List<string> list)
        {
            if (list == null)
            {
                return "NULL";
            }
            else
            {
                // Builds "a;b;" and then trims the trailing separator. {"a", "b'c"} gives
                // 'a;b''c', and an empty list gives ''.
                string result = "";
                foreach (string s in list)
                {
                    result += (EncodeString(s) + ";");
                }
                result = result.TrimEnd(';');
                return "'" + result + "'";
            }
        }

        private string GenerateDbValue(List<int> list)
        {
            if (list == null)
            {
                return "NULL";
            }
            else
            {
                // {1, 2, 3} becomes '1;2;3', quoted like a string literal.
                string result = "";
                foreach (int i in list)
                {
                    result += (i + ";");
                }
                result = result.TrimEnd(';');
                return "'" + result + "'";
            }
        }

        private string GenerateDbValue(DateTime date)
        {
            // Uses a fixed pattern with a literal T and whole seconds only, so milliseconds and
            // time zone information are dropped.
            return "'" + date.ToString("yyyy-MM-ddTHH:mm:ss") + "'";
        }

        private string GenerateDbValue(DBEntity value)
        {
            if (value == null)
            {
                return "NULL";
            }
            // The key is looked up on each call through GetKeyProperty, so an entity type without
            // a PrimaryKey attribute cannot be written as a reference.
            PropertyInfo key = this.GetKeyProperty(value.GetType());
            if (key == null)
            {
                throw new EntityException("No key property in entity: " + value.GetType().Name);
            }
            // The key value is emitted unquoted through ToString, so an integer ID appears as
            // plain digits.
            return key.GetValue(value, null).ToString();
        }

        #endregion

        #region helper functions

        private string EncodeString(string value)
        {
            // Null and empty strings pass through unchanged. GenerateDbValue(string) handles null
            // before it calls this method.
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        private void CheckEntity(DBEntity entity)
        {
            // An ID of zero or less marks an entity that has not been saved yet, so it is rejected
            // along with null.
            if (entity == null || entity.ID <= 0)
            {
                throw new EntityException("Invalid entity, NULL or unsaved");
            }
        }

        private void CheckString(string value)
        {
            // Rejects null and the empty string with the same exception.
            if (String.IsNullOrEmpty(value))
            {
                throw new EntityException("NULL or Empty string value");
            }
        }

        #endregion

    }
}
