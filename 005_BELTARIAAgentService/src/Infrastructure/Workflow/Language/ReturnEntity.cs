/*
 * Holds a return statement's value: Load reads it from the element's value attribute, ToXML writes
 * it back as a return element, and RuntimeType names Return as the class performed at runtime.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    /// <summary>
    /// A return statement, &lt;return value="..."/&gt;. The calling call-sub stores the value in the
    /// parameter named by its return attribute.
    /// </summary>
    public class ReturnEntity : WorkflowStatementEntity
    {
        /// <summary>
        /// Starts empty and stays empty when the element has no value attribute, so ReturnValue is
        /// never null after Load unless set to null through the property.
        /// </summary>
        private string returnValue = string.Empty;

        public string ReturnValue
        {
            get { return returnValue; }
            set { returnValue = value; }
        }

        public override Type RuntimeType
        {
            get { return typeof(BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime.Return); }
        }

        public override void Load(XmlNode xmlNode)
        {
            XmlAttribute attributeValue = xmlNode.Attributes["value"];
            if (attributeValue != null)
            {
                returnValue = attributeValue.Value;
            }

            LogManager.Logger.Debug(string.Format("Load return {0}", returnValue));
        }

        public override StringBuilder ToXML()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            writer.WriteStartElement("return");
            // The attribute is written even when the value is empty, so a statement loaded without
            // one is written back as value="".
            writer.WriteAttributeString("value", returnValue);
            writer.WriteEndElement();
            writer.Close();
            stringWriter.Close();
            // Closing the writers flushes the element into the StringBuilder that is returned; no
            // XML declaration is written, so an enclosing ToXML can insert the fragment as is.
            return stringWriter.GetStringBuilder();
        }
    }
}
