/*
 * Models a two-level keyed configuration layout: PropertyGroupCollection holds named
 * PropertyCollection groups, and each group holds PropertyElement entries keyed by their Name, as
 * the nameless SimplePropertyCollection also does. All three use the add/remove/clear map form, so
 * their keys come from GetElementKey and the child elements created while reading come from
 * CreateNewElement. The string indexers of the two entry collections read and write an entry's
 * Value by name, adding the entry on the first write. PropertyCollection also carries its own name
 * attribute and overrides Unmerge and SerializeElement to carry that name through saving, the
 * latter only under Mono.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace BELTARIA.Agent.Common.Configuration
{
    public sealed class PropertyGroupCollection : ConfigurationElementCollection
    {
        #region implement abstract methods
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
        }

        /// <summary>
        /// Setting by position replaces in place: any element already at that index is removed
        /// first, then the new group is inserted at the same index, so later elements keep their
        /// positions.
        /// </summary>
        public PropertyCollection this[int index]
        {
            set
            {
                if (this.BaseGet(index) != null) this.BaseRemoveAt(index);
                BaseAdd(index, value);
            }

            get { return (PropertyCollection)BaseGet(index); }
        }

        /// <summary>
        /// Hides the base indexer that takes a string so groups can be read and written by name; a
        /// name with no group yields null from the getter.
        /// </summary>
        public new PropertyCollection this[string index]
        {
            get
            {
                object element = this.BaseGet(index);
                return element as PropertyCollection;
            }

            set
            {
                // Removing first means that writing an existing name swaps out the whole group
                // rather than merging entries into it.
                if (BaseGet(index) != null)
                    this.Remove(this[index]);

                // A null value creates an empty group, and the group's Name is always overwritten
                // with the indexer key, so the stored key and the group's name stay equal.
                PropertyCollection element = value ?? new PropertyCollection();
                element.Name = index;
                BaseAdd(element);
            }
        }

        public void Add(PropertyCollection element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new PropertyCollection();
        }

        /// <summary>
        /// Remove(string) and the string indexer look groups up by this value.
        /// </summary>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((PropertyCollection)element).Name;
        }

        public void Remove(PropertyCollection element)
        {
            BaseRemove(element.Name);
        }

        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }
        #endregion
    }

    /// <summary>
    /// A named group of PropertyElement entries; its name is an attribute on the group element and
    /// is also the key PropertyGroupCollection uses for it.
    /// </summary>
    public class PropertyCollection : ConfigurationElementCollection
    {
        public PropertyCollection() { }

        public PropertyCollection(string name)
        {
            this.Name = name;
        }

        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
        }

        /// <summary>
        /// Mono's ConfigurationElementCollection copies and writes only the items, not the
        /// collection's own attributes, so a saved group would lose its name: keep and write it.
        /// </summary>
        protected override void Unmerge(ConfigurationElement sourceElement, ConfigurationElement parentElement, ConfigurationSaveMode saveMode)
        {
            // The base call copies the entries first; the name is copied afterwards only when this
            // instance has none yet, so a name that is already set is kept.
            base.Unmerge(sourceElement, parentElement, saveMode);
            PropertyCollection source = sourceElement as PropertyCollection;
            if (source != null && string.IsNullOrEmpty(Name))
            {
                Name = source.Name;
            }
        }

        protected override bool SerializeElement(System.Xml.XmlWriter writer, bool serializeCollectionKey)
        {
            // Type.GetType("Mono.Runtime") is non-null only on Mono, so on other runtimes the base
            // serializer alone writes the element; the name is also skipped when only the
            // collection key is being written.
            if (writer != null && !serializeCollectionKey && Type.GetType("Mono.Runtime") != null)
            {
                writer.WriteAttributeString("name", Name);
            }
            return base.SerializeElement(writer, serializeCollectionKey);
        }

        public PropertyElement this[int index]
        {
            set
            {
                if (this.BaseGet(index) != null) this.BaseRemoveAt(index);
                BaseAdd(index, value);
            }

            get
            {
                return (PropertyElement)BaseGet(index);
            }
        }

        /// <summary>
        /// Reads and writes an entry's Value by entry name; writing an existing name changes its
        /// Value in place and keeps its Description, while a new name adds an entry with no
        /// description.
        /// </summary>
        public new string this[string index]
        {
            set
            {
                object element = this.BaseGet(index);
                PropertyElement tempAction = element as PropertyElement;

                if (tempAction != null)
                {
                    tempAction.Value = value;
                }
                else
                {
                    tempAction = new PropertyElement(index, value);
                    BaseAdd(tempAction);
                }
            }

            get
            {
                object element = this.BaseGet(index);
                PropertyElement tempAction = element as PropertyElement;
                return tempAction. Value;
            }
        }

        public void Add(PropertyElement element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new PropertyElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((PropertyElement)element).Name;
        }

        public void Remove(PropertyElement element)
        {
            BaseRemove(element.Name);
        }

        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }


    }

    /// <summary>
    /// The same entry map as PropertyCollection, but without a name attribute or the Mono-specific
    /// overrides.
    /// </summary>
    public class SimplePropertyCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
        }

        public PropertyElement this[int index]
        {
            set
            {
                if (this.BaseGet(index) != null) this.BaseRemoveAt(index);
                BaseAdd(index, value);
            }

            get { return (PropertyElement)BaseGet(index); }
        }

        /// <summary>
        /// An absent name reads as null; writing follows the same update-or-add rule as
        /// PropertyCollection.
        /// </summary>
        public new string this[string index]
        {
            get
            {
                object element = this.BaseGet(index);
                PropertyElement tempAction = element as PropertyElement;
                return tempAction == null ? (string)null : tempAction.Value;
            }

            set
            {
                object element = this.BaseGet(index);
                PropertyElement tempAction = element as PropertyElement;

                if (tempAction != null)
                {
                    tempAction.Value = value;
                }
                else
                {
                    tempAction = new PropertyElement(index, value);
                    BaseAdd(tempAction);
                }
            }
        }

        public void Add(PropertyElement element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new PropertyElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((PropertyElement)element).Name;
        }

        public void Remove(PropertyElement element)
        {
            BaseRemove(element.Name);
        }

        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }
    }
}
