/*
 * Maps a task's validity constraints (database types, operating systems, localizations and From/To
 * ranges for three version kinds) to the Validity table and to an XML form. Load reads the XML
 * into the entity, ToXML writes it back in the same element layout, and Copy and Equals compare or
 * duplicate the constraint values. Property setters go through the DBEntity base's UpdateProperty
 * with the backing field's name rather than assigning the field directly. The three lists start
 * empty, so the methods here can read their Count without null checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Data;

using BELTARIA.Agent.Common.Entities.ORMapping;


namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Each property carries a PropertyMapping naming its column and database type; TaskID is
    /// additionally marked Unique.
    /// </summary>
    [Serializable]
    [EntityMapping("[Validity]")]
    public class ValidityEntity : DBEntity
    {

        private List<string> dbTypeList = new List<string>();
        private int taskID;
        private string b1VersionFrom;
        private string b1VersionTo;
        private string companyVersionFrom;
        private string companyVersionTo;
        /// <summary>
        /// EWA bounds start as empty strings while the other version bounds start as null.
        /// </summary>
        private string ewaVersionFrom = string.Empty;
        private string ewaVersionTo = string.Empty;
        private List<string> operatingSystemList = new List<string>();
        private List<string> localizationList = new List<string>();

        /// <summary>
        /// TaskID is the only property flagged Unique in this class.
        /// </summary>
        [Unique]
        [PropertyMapping("[TaskID]", DbType.Int32)]
        public int TaskID
        {
            get { return taskID; }
            set
            {
                this.UpdateProperty<int>("taskID", value);
            }
        }

        [PropertyMapping("[B1VersionFrom]", DbType.String)]
        public string B1VersionFrom
        {
            get { return b1VersionFrom; }
            set
            {
                this.UpdateProperty<string>("b1VersionFrom", value);
            }
        }

        [PropertyMapping("[B1VersionTo]", DbType.String)]
        public string B1VersionTo
        {
            get { return b1VersionTo; }
            set
            {
                this.UpdateProperty<string>("b1VersionTo", value);
            }
        }

        /// <summary>
        /// The list properties are mapped to String columns while holding lists of strings.
        /// </summary>
        [PropertyMapping("[DbTypeList]", DbType.String)]
        public List<string> DbTypeList
        {
            get { return dbTypeList; }
            set
            {
                this.UpdateProperty<string>("dbTypeList", value);
            }
        }

        [PropertyMapping("[CompanyVersionFrom]", DbType.String)]
        public string CompanyVersionFrom
        {
            get { return companyVersionFrom; }
            set
            {
                this.UpdateProperty<string>("companyVersionFrom", value);
            }
        }

        [PropertyMapping("[CompanyVersionTo]", DbType.String)]
        public string CompanyVersionTo
        {
            get { return companyVersionTo; }
            set
            {
                this.UpdateProperty<string>("companyVersionTo", value);
            }
        }

        [PropertyMapping("[EWAVersionFrom]", DbType.String)]
        public string EWAVersionFrom
        {
            get { return ewaVersionFrom; }
            set
            {
                this.UpdateProperty<string>("ewaVersionFrom", value);
            }
        }

        [PropertyMapping("[EWAVersionTo]", DbType.String)]
        public string EWAVersionTo
        {
            get { return ewaVersionTo; }
            set
            {
                this.UpdateProperty<string>("ewaVersionTo", value);
            }
        }

        [PropertyMapping("[OperatingSystemList]", DbType.String)]
        public List<string> OperatingSystemList
        {
            get { return operatingSystemList; }
            set
            {
                this.UpdateProperty<string>("operatingSystemList", value);
            }
        }

        [PropertyMapping("[LocalizationList]", DbType.String)]
        public List<string> LocalizationList
        {
            get { return localizationList; }
            set
            {
                this.UpdateProperty<string>("localizationList", value);
            }
        }

        /// <summary>
        /// Builds a new entity with the other's constraint values; TaskID is not copied, so the
        /// result keeps its default of 0.
        /// </summary>
        public static ValidityEntity Copy(ValidityEntity other)
        {
            ValidityEntity result = new ValidityEntity();
            // Lists are filled item by item, so the copy and the source do not share list objects;
            // an empty source list leaves the new entity's own empty list in place.
            if (other.DbTypeList.Count > 0)
            {
                result.DbTypeList = new List<string>();
                foreach (string s in other.DbTypeList)
                {
                    result.DbTypeList.Add(s);
                }
            }
            if (other.OperatingSystemList.Count > 0)
            {
                result.OperatingSystemList = new List<string>();
                foreach (string s in other.OperatingSystemList)
                {
                    result.OperatingSystemList.Add(s);
                }
            }
            if (other.LocalizationList.Count > 0)
            {
                result.LocalizationList = new List<string>();
                foreach (string s in other.LocalizationList)
                {
                    result.LocalizationList.Add(s);
                }
            }
            // Version bounds are strings and are assigned directly.
            result.B1VersionFrom = other.B1VersionFrom;
            result.B1VersionTo = other.B1VersionTo;
            result.CompanyVersionFrom = other.CompanyVersionFrom;
            result.CompanyVersionTo = other.CompanyVersionTo;
            result.EWAVersionFrom = other.EWAVersionFrom;
            result.EWAVersionTo = other.EWAVersionTo;
            return result;
        }

        /// <summary>
        /// Compares constraint values only; TaskID plays no part in the result.
        /// </summary>
        public bool Equals(ValidityEntity other)
        {
            if (other == null)
            {
                return false;
            }
            // For each list the counts must match and every item of the other list must be found
            // in this one, so order is ignored: ["A","B"] equals ["B","A"].
            if (this.DbTypeList.Count != other.DbTypeList.Count)
            {
                return false;
            }
            else
            {
                // Contains scans the whole list, so the loop only requires each item of the other
                // list to be present somewhere in this one.
                for (int i = 0; i < this.DbTypeList.Count; ++i)
                {
                    if (!this.DbTypeList.Contains(other.DbTypeList[i]))
                    {
                        return false;
                    }
                }
            }
            if (this.OperatingSystemList.Count != other.OperatingSystemList.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < this.OperatingSystemList.Count; ++i)
                {
                    if (!this.OperatingSystemList.Contains(other.OperatingSystemList[i]))
                    {
                        return false;
                    }
                }
            }
            if (this.LocalizationList.Count != other.LocalizationList.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < this.LocalizationList.Count; ++i)
                {
                    if (!this.LocalizationList.Contains(other.LocalizationList[i]))
                    {
                        return false;
                    }
                }
            }
            // String comparison is ordinal and case-sensitive, and two null bounds compare equal.
            if (this.B1VersionFrom != other.B1VersionFrom)
            {
                return false;
            }
            if (this.B1VersionTo != other.B1VersionTo)
            {
                return false;
            }
            if (this.CompanyVersionFrom != other.CompanyVersionFrom)
            {
                return false;
            }
            if (this.CompanyVersionTo != other.CompanyVersionTo)
            {
                return false;
            }
            if (this.EWAVersionFrom != other.EWAVersionFrom)
            {
                return false;
            }
            if (this.EWAVersionTo != other.EWAVersionTo)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills this instance from a Validity XML node and returns it, or returns null when the
        /// node is null.
        /// </summary>
        public override DBEntity Load(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            // Items are appended to the existing lists rather than replacing them, so loading
            // twice into one instance doubles each list.
            XmlNodeList nodeSet = xmlNode.SelectNodes("DbTypes/DbType");
            foreach (XmlNode node in nodeSet)
            {
                this.DbTypeList.Add(node.InnerText);
            }
            nodeSet = xmlNode.SelectNodes("OSs/OS");
            foreach (XmlNode node in nodeSet)
            {
                this.OperatingSystemList.Add(node.InnerText);
            }
            nodeSet = xmlNode.SelectNodes("Localizations/Localization");
            foreach (XmlNode node in nodeSet)
            {
                this.LocalizationList.Add(node.InnerText);
            }
            XmlNode subNode = null;
            // Version bounds are read from From/To attributes of the nested Version element and
            // trimmed; a missing attribute leaves the current value unchanged.
            subNode = xmlNode.SelectSingleNode("B1Version/Version/@From");
            if (subNode != null)
            {
                this.B1VersionFrom = subNode.InnerText.Trim();
            }
            subNode = xmlNode.SelectSingleNode("B1Version/Version/@To");
            if (subNode != null)
            {
                this.B1VersionTo = subNode.InnerText.Trim();
            }

            subNode = xmlNode.SelectSingleNode("CmpDbVersion/Version/@From");
            if (subNode != null)
            {
                this.CompanyVersionFrom = subNode.InnerText.Trim();
            }
            subNode = xmlNode.SelectSingleNode("CmpDbVersion/Version/@To");
            if (subNode != null)
            {
                this.CompanyVersionTo = subNode.InnerText.Trim();
            }

            subNode = xmlNode.SelectSingleNode("EWAVersion/Version/@From");
            if (subNode != null)
            {
                this.EWAVersionFrom = subNode.InnerText.Trim();
            }
            subNode = xmlNode.SelectSingleNode("EWAVersion/Version/@To");
            if (subNode != null)
            {
                this.EWAVersionTo = subNode.InnerText.Trim();
            }

            // Returns the same instance, so a new entity can be loaded and used in one expression.
            return this;
            
        }

        /// <summary>
        /// Serialises to the layout Load reads: a Validity root holding optional list sections and
        /// always the three version elements.
        /// </summary>
        public override StringBuilder ToXML()
        {
            StringWriter textWriter = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(textWriter);
            xmlTextWriter.WriteStartElement("Validity");

            // List sections are written only when non-empty; Load treats a missing section as an
            // empty list, so the round trip still holds.
            if (this.dbTypeList.Count > 0)
            {
                xmlTextWriter.WriteStartElement("DbTypes");
                foreach (string dbType in this.DbTypeList)
	            {
		            xmlTextWriter.WriteElementString("DbType", dbType);
	            }
                xmlTextWriter.WriteEndElement();
            }

            if (this.OperatingSystemList.Count > 0)
            {
                xmlTextWriter.WriteStartElement("OSs");
                foreach (string os in this.OperatingSystemList)
                {
                    xmlTextWriter.WriteElementString("OS", os);
                }
                xmlTextWriter.WriteEndElement();
            }
            if (this.LocalizationList.Count > 0)
            {
                xmlTextWriter.WriteStartElement("Localizations");
                foreach (string loc in this.LocalizationList)
                {
                    xmlTextWriter.WriteElementString("Localization", loc);
                }
                xmlTextWriter.WriteEndElement();
            }
            // Version elements are always written, even when bounds are null or empty.
            xmlTextWriter.WriteStartElement("B1Version");
            xmlTextWriter.WriteStartElement("Version");
            xmlTextWriter.WriteAttributeString("From", this.B1VersionFrom);
            xmlTextWriter.WriteAttributeString("To", this.B1VersionTo);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("CmpDbVersion");
            xmlTextWriter.WriteStartElement("Version");
            xmlTextWriter.WriteAttributeString("From", this.CompanyVersionFrom);
            xmlTextWriter.WriteAttributeString("To", this.CompanyVersionTo);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("EWAVersion");
            xmlTextWriter.WriteStartElement("Version");
            xmlTextWriter.WriteAttributeString("From", this.EWAVersionFrom);
            xmlTextWriter.WriteAttributeString("To", this.EWAVersionTo);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            // Closes the Validity root element opened at the start.
            xmlTextWriter.WriteEndElement();
            // Closing the XML writer flushes it, so every end tag reaches the StringWriter before
            // its buffer is returned.
            xmlTextWriter.Close();
            textWriter.Close();
            // Returns the StringWriter's underlying buffer holding the complete XML fragment.
            return textWriter.GetStringBuilder();
        }

    }
}
