/*
 * Models one notification channel of a task, mapped to the [Channel] table and also read from and
 * written to XML. Each column setter passes the backing field's name to UpdateProperty from
 * DBEntity instead of assigning directly. Equals compares destinations in order plus Type, Enabled
 * and Level, but not TaskID. Copy duplicates those same values into a new entity. Load fills Type,
 * and destinations for Email, from a node shaped like the one ToXML writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;

using System.IO;
using System.Xml.Serialization;
using System.Security;


using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    [EntityMapping("[Channel]")]
    [Serializable]
    public class TaskChannelEntity : DBEntity
    {
        #region Attributes coresponding to DB Columns

        private int taskID;
        [PropertyMapping("[TaskID]", DbType.Int32)]
        public int TaskID
        {
            get { return this.taskID; }
            set
            {
                this.UpdateProperty("taskID", value);
            }
        }

        private ChannelType type = ChannelType.Email;
        [PropertyMapping("[Type]", DbType.Int32)]
        public ChannelType Type
        {
            get { return this.type; }
            set
            {
                this.UpdateProperty("type", value);
            }
        }

        private bool enabled = true;
        /// <summary>
        /// The bool property is mapped to an Int32 column, with conversion left to the mapper's
        /// helper.
        /// </summary>
        [PropertyMapping("[Enabled]", DbType.Int32)]
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                this.UpdateProperty("enabled", value);
            }
        }

        private ChannelLevelType level = ChannelLevelType.Custom;
        [PropertyMapping("[Level]", DbType.Int32)]
        public ChannelLevelType Level
        {
            get { return this.level; }
            set
            {
                this.UpdateProperty("level", value);
            }
        }

        private List<string> destinations = new List<string>();
        /// <summary>
        /// The whole list maps to one string column.
        /// </summary>
        [PropertyMapping("[Destinations]", DbType.String)]
        public List<string> Destinations
        {
            get { return this.destinations; }
            set
            {
                this.UpdateProperty<string>("destinations", value);
            }
        }

        #endregion

        public bool Equals(TaskChannelEntity other)
        {
            if (other == null)
                return false;
            // Order-sensitive: the same destinations in a different order compare unequal.
            if (this.Destinations.Count != other.Destinations.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < this.Destinations.Count; i++)
                {
                    if (this.Destinations[i] != other.Destinations[i])
                        return false;
                }
            }
            return this.Type == other.Type &&
                this.Enabled == other.Enabled &&
                this.Level == other.Level;
        }

        /// <summary>
        /// Copies Type, Enabled, Level and the destination strings into a fresh list, so later
        /// changes to one entity's list do not affect the other; TaskID is not copied, and a null
        /// argument throws.
        /// </summary>
        public static TaskChannelEntity Copy(TaskChannelEntity other)
        {
            TaskChannelEntity added = new TaskChannelEntity();
            added.Type = other.Type;
            added.Enabled = other.Enabled;
            added.Level = other.Level;
            // An empty source leaves the new entity with its default empty list.
            if (other.Destinations.Count > 0)
            {
                added.Destinations = new List<string>();
                foreach (string dest in other.Destinations)
                {
                    added.Destinations.Add(dest);
                }
            }
            return added;
        }

        #region Load from/Save to configuration file
        /// <summary>
        /// Load channel info from xml node
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public override DBEntity Load(XmlNode xmlNode)
        {
            if (xmlNode == null) return null;

            // The Type attribute is required and parsed case-insensitively; a missing attribute or
            // an unknown name throws.
            this.Type = (ChannelType)Enum.Parse(typeof(ChannelType), 
                xmlNode.Attributes["Type"].Value, true);
            // Enabled is set true whatever the node says, since no Enabled attribute is read.
            this.Enabled = true;
            if (this.Type == ChannelType.Email)
            {
                XmlNodeList destinationNodes = xmlNode.SelectNodes("Destinations/Destination");
                foreach (XmlNode destinationNode in destinationNodes)
                {
                    // Appends to the current list, so loading into an entity that already has
                    // destinations adds to them instead of replacing them.
                    this.Destinations.Add(destinationNode.InnerText.Trim());
                }
            }
            return this;
        }

        /// <summary>
        /// Save channel to xml
        /// </summary>
        /// <returns></returns>
        public override StringBuilder ToXML()
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);

            xw.WriteStartElement("Channel");
            xw.WriteAttributeString("Type", this.Type.ToString());

            // Only SAP and Email channels get an Enabled attribute, always written as true
            // whatever the property holds. Destinations are written only for Email with at least
            // one entry, as a Destinations element holding one Destination element per address.
            if (this.Type == ChannelType.SAP || this.Type == ChannelType.Email)
            {
                xw.WriteAttributeString("Enabled", "true");
                if (this.Type == ChannelType.Email && this.Destinations.Count > 0)
                {
                    xw.WriteStartElement("Destinations");
                    foreach (string destination in this.Destinations)
                    {
                        xw.WriteElementString("Destination", destination);
                    }
                    xw.WriteEndElement();
                }
            }

            xw.WriteEndElement();
            // The writers are closed before the buffer is read so all output is flushed; the
            // StringWriter's builder stays readable after Close.
            xw.Close();
            sw.Close();

            return sw.GetStringBuilder();
        }
        #endregion
    }
}
