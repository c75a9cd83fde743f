using System;
using System.IO;
using System.Text;
using System.Xml;

using BELTARIA.Agent.Common.Entities.ORMapping;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// This class implements step parameter entity.
    /// </summary>
    /// <version>1.00 21/July/2009</version>
    [Serializable]
    [EntityMapping("[StepParameter]")]
    public class StepParameterEntity : DBEntity, ICloneable
    {
        #region Property
        /// <summary>
        /// StepID is not in the XML and is not copied or cloned, so the owning step has to set it.
        /// </summary>
        private int stepID;

        /// <summary>
        /// The ID of the step that owns 
        /// this step parameter entity.
        /// </summary>
        [PropertyMapping("[StepID]", System.Data.DbType.Int32)]
        public int StepID
        {
            get { return stepID; }
            set { this.UpdateProperty("stepID", value); }
        }

        private string reference;

        /// <summary>
        /// The parameter name that referred 
        /// in a step parameter entity.
        /// </summary>
        [PropertyMapping("[Reference]", System.Data.DbType.String)]
        public string Reference
        {
            get { return reference; }
            set { this.UpdateProperty("reference", value); }
        }

        private ParaDirectionType directionType;

        /// <summary>
        /// The parameter direction types in a step
        /// type values : input and output
        /// </summary>
        [PropertyMapping("[DirectionType]", System.Data.DbType.Int32)]
        public ParaDirectionType DirectionType
        {
            get { return directionType; }
            set { this.UpdateProperty("directionType", value); }
        }
        #endregion

        #region Method
        /// <summary>
        /// Load parameter entity
        /// </summary>
        /// <param name="xmlNode">The xml node contains parameter entity</param>
        /// <returns></returns>
        public override DBEntity Load(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            // Ref and Type are read as attributes, unlike ParameterEntity, which uses child
            // elements. A missing attribute leaves the current value.
            XmlNode node = xmlNode.SelectSingleNode("./@Ref");
            if (node != null)
            {
                this.Reference = node.InnerText.Trim();
            }

            node = xmlNode.SelectSingleNode("./@Type");
            if (node != null)
            {
                // Type is matched case-insensitively; an unknown name throws ArgumentException.
                this.DirectionType = (ParaDirectionType)Enum.Parse(typeof(ParaDirectionType),
                    (node.InnerText.Trim()), true);
            }
            return this;
        }

        /// <summary>
        /// Transfrom the parameter entity to xml node.
        /// </summary>
        /// <returns>The xml presents parameter entity.</returns>
        public override StringBuilder ToXML()
        {
            StringWriter sWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(sWriter);
            xmlWriter.WriteStartElement("Parameter");

            // Writes the same attribute names Load reads, so Reference and DirectionType
            // round-trip.
            xmlWriter.WriteAttributeString("Ref", this.Reference);
            xmlWriter.WriteAttributeString("Type", this.DirectionType.ToString());

            xmlWriter.WriteEndElement();
            xmlWriter.Close();
            sWriter.Close();
            return sWriter.GetStringBuilder();
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public static StepParameterEntity Copy(StepParameterEntity other)
        {
            StepParameterEntity stepPara = new StepParameterEntity();
            stepPara.Reference = other.Reference;
            stepPara.DirectionType = other.DirectionType;
            return stepPara;
        }

        /// <summary>
        /// Compare two parameter entities.
        /// </summary>
        /// <param name="other">Another parameter entity.</param>
        /// <returns></returns>
        public bool Equals(StepParameterEntity other)
        {
            if (other == null)
            {
                return false;
            }

            return (this.Reference == other.Reference && this.DirectionType == other.DirectionType);
        }

        /// <summary>
        /// Copies ID by assigning the protected field directly, likely to avoid UpdateProperty for
        /// the key. StepID is not copied.
        /// </summary>
        public object Clone()
        {
            StepParameterEntity param = new StepParameterEntity();
            param.id = this.ID;
            param.Reference = this.Reference;
            param.DirectionType = this.DirectionType;
            return param;
        }
        #endregion
    }
}
