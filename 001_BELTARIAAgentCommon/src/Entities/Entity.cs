/*
 * Base classes for persisted objects that track which properties changed since load. Property
 * setters in subclasses call UpdateProperty with the backing field's name. It writes the field by
 * reflection only when the value differs, and OnPropertyChanged then records the property's name,
 * read from the setter's stack frame. IsNew, IsDirty, DirtyFields and IsPropertyChanged expose
 * that state to the persistence layer, and ResetDirty clears it, also for nested entity
 * properties. DBEntity adds the integer ID primary key and a reflective ToString used in debug
 * logs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Xml;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Common.Entities
{
	[Serializable]
	public abstract class Entity
	{
		/// <summary>
		/// A null value is logged and ignored, so a setter can't clear a field to null, and a
		/// missing field name only logs a warning. Setting TaskID from 5 to 5 leaves the entity
		/// unchanged, while 5 to 6 writes it and marks it. Any exception is logged, not rethrown.
		/// </summary>
		protected void UpdateProperty<T>(string fieldName, T value)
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
						T t = (T)((object)field.GetValue(this));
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
						// Lists count as equal when the counts match and every current element is
						// found in the new list, with order ignored; replacing [a,b] with [b,a] is
						// not a change.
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
			if (this.isNew)
			{
				Entity.logger.Debug("New entity, unnecessary to set changed.");
				return;
			}
			// Frame 0 is this method, 1 is UpdateProperty, 2 is the property setter and 3 is
			// whoever called the setter, so the setter must call UpdateProperty directly for the
			// recorded name to be right.
			StackTrace stackTrace = new StackTrace();
			MethodBase method = stackTrace.GetFrame(2).GetMethod();
			MethodBase method2 = stackTrace.GetFrame(3).GetMethod();
			// Assignments made from code in the same namespace as the concrete entity type are not
			// recorded as changes.
			if (method2.ReflectedType.Namespace.Equals(base.GetType().Namespace))
			{
				return;
			}
			string text = method.Name;
			// A setter method is named set_Status, which gives the key Status; keys are property
			// names, not field names.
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
				// New entities never report dirty, even after changes.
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

		public virtual void ResetDirty()
		{
			this.IsNew = false;
			this.modifiedProperties.Clear();
			// Only properties whose type derives from Entity are reset; entities held inside lists
			// keep their state.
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
			// Despite the parameter name, DirtyFields holds property names, and for a new entity
			// every name counts as changed.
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
				// Only generic types with one argument of int, string or a DBEntity subclass are
				// printed, and other generic properties are left out. Non-generic properties print
				// as name:value, with nested entities printed through their own ToString.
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

		/// <summary>
		/// Both XML hooks return null here; subclasses that support XML override them.
		/// </summary>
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
}
