/*
 * Defines one configuration entry that is read from and written to XML attributes. It has a
 * required name, which serves as the key when entries sit in a keyed collection, plus an optional
 * value and description. Each property reads and writes the element's own attribute store through
 * the indexer, so nothing is cached in fields.
 */
using System.Configuration;

namespace BELTARIA.Agent.Common.Configuration
{
    public sealed class PropertyElement : ConfigurationElement
    {
        public PropertyElement() { }

        public PropertyElement(string name, string value, string description)
        {
            Name = name;
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Leaves Description unset, so no description attribute value is given here.
        /// </summary>
        public PropertyElement(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        ///  name of setting
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// value of setting
        /// </summary>
        [ConfigurationProperty("value", IsRequired = false)]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }

        /// <summary>
        /// desription of setting
        /// </summary>
        [ConfigurationProperty("description", IsRequired = false)]
        public string Description
        {
            get { return (string)this["description"]; }
            set { this["description"] = value; }
        }
    }
}
