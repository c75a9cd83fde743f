/*
 * Holds the agent's settings as a writable .NET configuration section made of a required name, an
 * optional description, a flat list of named string properties and a list of named property
 * groups. The one-key indexer reads and writes an entry of the flat list, and the two-key indexer
 * reads and writes an entry of a named group, creating the group on its first write. The Add,
 * Remove and Clear helpers act only on the flat list, never on the groups.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace BELTARIA.Agent.Common.Configuration
{
    /// <summary>
    /// The BELTARIAConfigSection is used to store the BELTARIA agent 
    /// configuration information.
    /// </summary>
    public class BELTARIAConfigSection : ConfigurationSection
    {
        public BELTARIAConfigSection() { }

        /// <summary>
        /// Overriding IsReadOnly to false lets the property setters and indexers below change a
        /// section that was loaded from a configuration file, where the base class would otherwise
        /// reject edits.
        /// </summary>
        public override bool IsReadOnly()
        {
            return false;
        }

        public BELTARIAConfigSection(String name)
        {
            Name = name;
        }

        public BELTARIAConfigSection(String name, String description)
        {
            Name = name;
            Description = description;
        }

        /// <summary>
        /// IsRequired makes loading fail when the name attribute is absent.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true)]
        public String Name
        {
            get { return (String)base["name"]; }
            set { base["name"] = value; }
        }

        [ConfigurationProperty("description", IsRequired = false)]
        public String Description
        {
            get { return (String)base["description"]; }
            set { base["description"] = value; }
        }

        [ConfigurationProperty("propertyList", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(SimplePropertyCollection), AddItemName = "property")]
        public SimplePropertyCollection PropertyList
        {
            get { return (SimplePropertyCollection)base["propertyList"]; }
        }

        [ConfigurationProperty("propertyGroupList", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PropertyGroupCollection), AddItemName = "propertyGroup")]
        public PropertyGroupCollection PropertyGroupList
        {
            get
            {
                return (PropertyGroupCollection)base["propertyGroupList"];
            }
        }


        public string this[string index]
        {
            get
            {
                return PropertyList[index];
            }
            set
            {
                PropertyList[index] = value;
            }
        }


        public string this[string group, string index]
        {
            get
            {
                return PropertyGroupList[group][index];
            }
            set
            {
                // Writing to a group that does not exist yet creates it: this["db", "timeout"] =
                // "30" with no db group builds a collection named db holding timeout = 30 and adds
                // it, while a second write reuses that group.
                PropertyCollection config = PropertyGroupList[group]; ;
                if (config == null)
                {
                    config = new PropertyCollection();
                    config.Name = group;
                    config[index] = value;

                    PropertyGroupList.Add(config);

                }
                else
                {
                    config[index] = value;
                }
            }
        }

        public List<string> GetPropertyGroupNames()
        {
            // Names come back in the collection's order; with no groups the list is empty, not
            // null.
            List<string> names = new List<string>();
            foreach (PropertyCollection config in PropertyGroupList)
            {
                names.Add(config.Name);
            }

            return names;
        }

        public void Add(string name, string value, string description)
        {
            PropertyElement element = new PropertyElement(name, value, description);
            
            PropertyList.Add(element);
        }

        public void Add(PropertyElement element)
        {
            PropertyList.Add(element);
        }

        public void Clear()
        {
            PropertyList.Clear();
        }



        public void Remove(PropertyElement element)
        {
            PropertyList.Remove(element);
        }

        public void Remove(string name)
        {
            PropertyList.Remove(name);
        }

    }
}
