/*
 * Persistent description of one executable step, mapped to the [Step] table under a parent task,
 * with an ordered list of parameter child entities. A step can be loaded from a Step XML element
 * and written back in the same shape, deep-copied, and compared by value. Load and ToXML agree on
 * attribute names and on the lower-case IsInteractive text, so Load can read back what ToXML
 * writes. The Parameters list is left out of binary serialization and rebuilt lazily by its
 * getter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Data;

using BELTARIA.Agent.Common.Entities.ORMapping;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Store StepEntity entity information.
    /// </summary>
    [Serializable()]
    [EntityMapping("[Step]")]
    public class StepEntity : DBEntity
    {
        /// <summary>
        /// Equals StepEntity
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(StepEntity other)
        {
            // This Equals is an overload taking StepEntity, not an override of object.Equals.
            // Collections and comparisons typed as object do not use it.
            if (other == null)
            {
                return false;
            }

            // Parameters are compared by position, so the same parameters in another order make
            // the steps unequal. The getter never yields null, so Count is always readable.
            if (this.Parameters.Count != other.Parameters.Count)
            {
                return false;
            }

            for (int i = 0; i < this.Parameters.Count; i++)
            {
                if (!this.Parameters[i].Equals(other.Parameters[i]))
                {
                    return false;
                }
            }

            // TaskID and Url are not compared, so the same step under different tasks or URLs
            // counts as equal.
            return this.Group == other.Group && this.Interactive == other.Interactive
                   && this.InteractMessage == other.InteractMessage && this.Name == other.Name && this.Type == other.Type
                   && this.TechType == other.TechType && this.Content == other.Content;
        }

        /// <summary>
        /// Copy a StepEntity
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public static StepEntity Copy(StepEntity other)
        {
            // Throws NullReferenceException when other is null. Values go through the property
            // setters, so UpdateProperty runs for each. TaskID is not copied and stays 0.
            StepEntity result = new StepEntity();
            result.Group = other.group;
            result.Interactive = other.Interactive;
            result.InteractMessage = other.InteractMessage;
            result.Name = other.Name;
            result.Type = other.Type;
            result.TechType = other.TechType;
            result.Url = other.Url;
            result.Content = other.Content;

            if (other.Parameters != null)
            {
                // A new list is created, so the copy never shares parameter objects with the
                // source. Each parameter is copied through StepParameterEntity.Copy.
                result.parameters = new List<StepParameterEntity>();
                foreach (StepParameterEntity p in other.Parameters)
                {
                    result.Parameters.Add(StepParameterEntity.Copy(p));
                }
            }

            return result;
        }        

        /// <summary>
        /// Load StepEntity entity from XML node.
        /// </summary>
        /// <param name="xmlNode">XML node.</param>
        /// <returns>The loaded StepEntity.</returns>
        public override DBEntity Load(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            // An absent attribute leaves the current value, so a fresh entity keeps its defaults:
            // empty strings, StepType.Sql, and not interactive.
            XmlNode node = xmlNode.SelectSingleNode("./@Name");
            if (node != null)
            {
                this.Name = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("./@Group");
            if (node != null)
            {
                this.Group = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("./@Type");
            if (node != null)
            {
                // Parses without regard to case, so "sql" and "SQL" both work. An unknown name
                // throws ArgumentException.
                this.Type = (StepType)Enum.Parse(typeof(StepType), node.InnerText.Trim(), true);
            }

            node = xmlNode.SelectSingleNode("./@TechType");
            if (node != null)
            {
                this.TechType = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("./@IsInteractive");
            if (node != null)
            {
                // bool.Parse accepts only true or false, in any case; "1" or "yes" throw
                // FormatException.
                this.Interactive = bool.Parse(node.InnerText.Trim());
            }

            // Content and InteractMessage are child elements, not attributes, and their text is
            // trimmed like the attributes.
            node = xmlNode.SelectSingleNode("Content");
            if (node != null)
            {
                this.Content = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("InteractMessage");
            if (node != null)
            {
                this.InteractMessage = node.InnerText.Trim();
            }

            // Parameters are appended to the existing list, so calling Load twice on one instance
            // lists each parameter twice.
            XmlNodeList nodeList = xmlNode.SelectNodes("Parameters/Parameter");


            foreach (XmlNode n in nodeList)
            {
                StepParameterEntity parameter = new StepParameterEntity();
                parameter.Load(n);
                this.Parameters.Add(parameter);
            }

            return this;
        }

        /// <summary>
        /// Serialize StepEntity to XML.
        /// </summary>
        /// <returns>The output XML string.</returns>
        public override StringBuilder ToXML()
        {
            // No WriteStartDocument call is made, so the output is a bare Step fragment without an
            // XML declaration.
            StringWriter output = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(output);

            writer.WriteStartElement("Step");
            writer.WriteAttributeString("Name", this.Name);
            writer.WriteAttributeString("Group", this.Group);
            writer.WriteAttributeString("Type", this.Type.ToString());
            writer.WriteAttributeString("TechType", this.TechType.ToString());
            // Lower-cased so the text is "true" or "false", which bool.Parse in Load reads back.
            writer.WriteAttributeString("IsInteractive", this.Interactive.ToString().ToLower());
            // Content is always written, even when empty, while InteractMessage below is left out
            // when empty.
            writer.WriteStartElement("Content");
            writer.WriteString(this.Content);
            writer.WriteEndElement();
            if (this.InteractMessage.Length > 0)
            {
                writer.WriteElementString("InteractMessage", this.InteractMessage);
            }

            if (this.Parameters.Count > 0)
            {
                writer.WriteStartElement("Parameters");
                foreach (StepParameterEntity p in this.Parameters)
                {
                    // Each parameter's XML is inserted raw, without escaping, so
                    // StepParameterEntity.ToXML must produce a well-formed element.
                    writer.WriteRaw(p.ToXML().ToString());
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            // Closing the XmlTextWriter flushes pending output into the StringWriter. The
            // StringBuilder stays readable after the StringWriter is closed.
            writer.Close();
            output.Close();

            return output.GetStringBuilder();
        }


        #region member variables

        #region database fields
        private int taskID;
        private string name = string.Empty;
        private string group = string.Empty;
        /// <summary>
        /// A new step is a SQL step unless Type is set.
        /// </summary>
        private StepType type = StepType.Sql;
        private string techType = string.Empty;

        /// <summary>
        /// Url is mapped to a column and copied by Copy, but Load and ToXML neither read nor write
        /// it.
        /// </summary>
        private string url = string.Empty;

        private string content = string.Empty;
        private Boolean interactive = false;
        private string interactMessage = string.Empty;

        #endregion

        #region references

        /// <summary>
        /// Binary serialization skips this field, so it is null after deserialization. The
        /// Parameters getter replaces it with an empty list on first access.
        /// </summary>
        [NonSerialized]
        private List<StepParameterEntity> parameters = new List<StepParameterEntity>();

        #endregion

        #endregion

        #region properties
        /// <summary>
        /// Foreign key of parant entity.
        /// </summary>
        [PropertyMapping("[TaskID]", DbType.Int32)]
        public int TaskID
        {
            get { return this.taskID; }
            set
            {
                UpdateProperty("taskID", value);
            }
        }

        /// <summary>
        /// The network related name of this step.
        /// </summary>
        [PropertyMapping("[Name]", DbType.String)]
        public string Name
        {
            get { return this.name; }
            set
            {
                UpdateProperty("name", value);
            }
        }

        /// <summary>
        /// The operation group of this step.
        /// </summary>
        [PropertyMapping("[Group]", DbType.String)]
        public string Group
        {
            get { return this.group; }
            set
            {
                UpdateProperty("group", value);
            }
        }

        /// <summary>
        /// The step type.
        /// </summary>
        [PropertyMapping("[Type]", DbType.Int32)]
        public StepType Type
        {
            get { return this.type; }
            set
            {
                UpdateProperty("type", value);
            }
        }

        [PropertyMapping("[TechType]", DbType.Int32)]
        public string TechType
        {
            get { return this.techType; }
            set
            {
                UpdateProperty("techType", value);
            }
        }

        [PropertyMapping("[Url]", DbType.String)]
        public string Url
        {
            get { return this.url; }
            set
            {
                UpdateProperty("url", value);
            }
        }

        /// <summary>
        /// The content to be executed.
        /// </summary>
        [PropertyMapping("[Content]", DbType.String)]
        public string Content
        {
            get { return this.content; }
            set
            {
                UpdateProperty("content", value);
            }
        }

        /// <summary>
        /// Indicates if this step is interactive.
        /// </summary>
        [PropertyMapping("[Interactive]", DbType.Int32)]
        public Boolean Interactive
        {
            get { return this.interactive; }
            set
            {
                UpdateProperty("interactive", value);
            }
        }

        /// <summary>
        /// If this step is interactive, this message will be shown to user.
        /// </summary>
        [PropertyMapping("[InteractMessage]", DbType.String)]
        public string InteractMessage
        {
            get { return this.interactMessage; }
            set
            {
                UpdateProperty("interactMessage", value);
            }
        }

        /// <summary>
        /// Parameter collection of this step.
        /// </summary>
        [ChildEntity()]
        public List<StepParameterEntity> Parameters
        {
            // Lazy creation gives callers a non-null list, which Equals, ToXML and Load rely on.
            get
            {
                if (this.parameters == null)
                {
                    this.parameters = new List<StepParameterEntity>();
                }

                return this.parameters;
            }
            set
            {
                // Assignment goes through the list overload of UpdateProperty, not straight into
                // the field.
                UpdateProperty<StepParameterEntity>("parameters", value);
            }
        }
        #endregion
    }
}
