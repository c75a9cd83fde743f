using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Resources;

using BELTARIA.Agent.Common.Entities.ORMapping;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// This class implements os parameter db entity
    /// </summary>
    /// <version>1.00</version>
    [Serializable]
    [EntityMapping("[Parameter]")]
    public class ParameterEntity : DBEntity
    {
        #region Constructor
        /// <summary>
        /// The constructor initialize a empty parameter entity.
        /// </summary>
        public ParameterEntity() { }
        #endregion

        #region Property

        /// <summary>
        /// Defaults to String when the XML has no Type element.
        /// </summary>
        ParameterType type = ParameterType.String;

        /// <summary>
        /// Gets the value of parameter type.
        /// This filed is map to the element "Type" in xml
        /// </summary>
        [PropertyMapping("[Type]", System.Data.DbType.Int32)]
        public ParameterType Type
        {
            get { return type; }
            // Setters go through UpdateProperty by field name, so each name string has to match
            // its private field.
            set { this.UpdateProperty("type", value); }
        }

        private string name;
        /// <summary>
        /// Gets the value of parameter name.
        /// This filed is map to the element "Name" in xml
        /// </summary>
        [PropertyMapping("[Name]", System.Data.DbType.String)]
        public string Name
        {
            get { return name; }
            set { this.UpdateProperty("name", value); }
        }

        private string value;

        /// <summary>
        /// Gets the value of parameter value.
        /// This filed is map to the element "Value" in xml
        /// </summary>
        [PropertyMapping("[Value]", System.Data.DbType.String)]
        public string Value
        {
            // Never returns null: an unset value reads as an empty string. So a null value and an
            // empty value compare equal in Equals and both write an empty Value element.
            get
            {
                if (this.value == null)
                {
                    return String.Empty;
                }
                return this.value;
            }
            set
            {
                this.UpdateProperty("value", value);
            }
        }

        private VisibilityType visibility;

        /// <summary>
        /// Gets the value of readonly flag.
        /// This filed is map to the element "Visibility" in xml
        /// </summary>
        [PropertyMapping("[Visibility]", System.Data.DbType.Int32)]
        public VisibilityType Visibility
        {
            get { return visibility; }
            set { this.UpdateProperty("visibility", value); }
        }

        private UserInterposalType userInterposal;

        /// <summary>
        /// Gets the value of userInterposal type.
        /// </summary>
        [PropertyMapping("[UserInterposal]", System.Data.DbType.Int32)]
        public UserInterposalType UserInterposal
        {
            get { return userInterposal; }
            set { this.UpdateProperty("userInterposal", value); }
        }

        private int taskID;

        /// <summary>
        /// Gets the value of TaskID.
        /// </summary>
        [PropertyMapping("[TaskID]", System.Data.DbType.Int32)]
        public int TaskID
        {
            get { return this.taskID; }
            set { this.UpdateProperty("taskID", value); }
        }

        #endregion

        #region Method

        /// <summary>
        /// Compares this parameter with another parameter entity.
        /// </summary>
        /// <param name="other"></param>
        public bool Equals(ParameterEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // TaskID is left out of the comparison, so the same parameter under different tasks
            // counts as equal.
            return (this.Name == other.Name && this.Type == other.Type
                && this.Value == other.Value && this.Visibility == other.Visibility
                && this.UserInterposal == other.UserInterposal);
        }


        /// <summary>
        /// copy param to a template
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public static ParameterEntity Copy(ParameterEntity other)
        {
            ParameterEntity param = new ParameterEntity();
            param.Name = other.Name;
            param.Type = other.Type;
            param.Value = other.Value;
            param.Visibility = other.Visibility;
            param.UserInterposal = other.UserInterposal;
            return param;
        }


        /// <summary>
        /// Transform parameter entity to XML.
        /// </summary>
        /// <returns>XML String.</returns>
        public override StringBuilder ToXML()
        {
            StringWriter sWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(sWriter);
            xmlWriter.WriteStartElement("Parameter");

            xmlWriter.WriteElementString("Name", this.Name);
            // Enums are written by name, which is what Load parses back.
            xmlWriter.WriteElementString("Type", this.Type.ToString());
            xmlWriter.WriteElementString("Value", this.Value);
            xmlWriter.WriteElementString("Visibility", this.Visibility.ToString());
            // Load does not read UserInterposal, so this element does not round-trip; reloading
            // keeps the instance's current value.
            xmlWriter.WriteElementString("UserInterposal", this.UserInterposal.ToString());

            xmlWriter.WriteEndElement();
            xmlWriter.Close();
            sWriter.Close();
            // The writer is closed before its buffer is returned, so the element is complete. No
            // XML declaration is written.
            return sWriter.GetStringBuilder();
        }

        /// <summary>
        /// Load parameter entity from xml node.
        /// </summary>
        /// <param name="xmlNode">Xml node.</param>
        /// <returns>Parameter entity.</returns>
        public override DBEntity Load(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            XmlNode node = null;

            node = xmlNode.SelectSingleNode("Name");
            if (node != null)
            {
                this.Name = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("Type");
            if (node != null)
            {
                this.Type = (ParameterType)Enum.Parse(typeof(ParameterType), (node.InnerText.Trim()), true);
            }

            node = xmlNode.SelectSingleNode("Value");
            if (node != null)
            {
                this.Value = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("Visibility");
            if (node != null)
            {
                this.Visibility = (VisibilityType)Enum.Parse(typeof(VisibilityType), (node.InnerText.Trim()), true);
            }

            return this;
        }

        #endregion
    }
}
