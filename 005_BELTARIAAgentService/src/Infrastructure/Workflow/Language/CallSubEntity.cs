/*
 * Parses and serializes a call-sub workflow statement whose runtime counterpart is CallSub. Load
 * reads the required name, any error handler and the optional return attribute. ToXML writes them
 * back as a single call-sub element.
 */
using System;
using System.Text;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public class CallSubEntity : CallEntity
    {
        public override Type RuntimeType
        {
            get { return typeof(BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime.CallSub); }
        }

        private string returnParameter = string.Empty;

        public string ReturnParameter
        {
            get { return returnParameter; }
            set { returnParameter = value; }
        }

        public override void Load(System.Xml.XmlNode xmlNode)
        {
            // A missing name attribute makes the indexer return null, so reading Value throws
            // NullReferenceException rather than leaving CallName empty.
            CallName = xmlNode.Attributes["name"].Value;
            ErrorHandler = OnErrorEntity.ParseErrorHandler(xmlNode, CallName);

            System.Xml.XmlAttribute attributeReturn = xmlNode.Attributes["return"];
            if (attributeReturn != null)
            {
                returnParameter = attributeReturn.Value;
            }

            LogManager.Logger.Debug(string.Format("Load call-sub {0}", CallName));
        }

        public override System.Text.StringBuilder ToXML()
        {
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stringWriter);
            writer.WriteStartElement("call-sub");
            writer.WriteAttributeString("name", CallName);
            // Only CallStep and CallSub handlers are written; any other handler type produces no
            // onerror attribute.
            if (HasErrorHandler)
            {
                if (ErrorHandler.ErrorHandlerType == OnErrorCallType.CallStep)
                {
                    writer.WriteAttributeString("onerror-step", ErrorHandler.HandlerName);
                }
                else if (ErrorHandler.ErrorHandlerType == OnErrorCallType.CallSub)
                {
                    writer.WriteAttributeString("onerror-sub", ErrorHandler.HandlerName);
                }
            }

            // An empty return parameter, the default when Load finds no return attribute, is
            // omitted, so reloading yields the same empty value.
            if (returnParameter.Length > 0)
            {
                writer.WriteAttributeString("return", returnParameter);
            }

            writer.WriteEndElement();
            // Closing the XmlTextWriter flushes the element into the StringWriter before its
            // buffer is returned.
            writer.Close();
            stringWriter.Close();
            return stringWriter.GetStringBuilder();
        }
    }
}
