/*
 * Represents the Main subworkflow. Load reads its optional error handler and turns each child XML
 * node into a statement, and ToXML writes the same shape back as a Main element. The name is fixed
 * to Main and any value assigned to Name is ignored. Statements are appended to
 * WorkflowStatementList in document order, and ToXML writes them out in list order.
 */
using System;
using System.Text;
using BELTARIA.Agent.Service.Properties;
using BELTARIA.Agent.Common.Logging;
using System.Xml;
using System.IO;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public class MainEntity : SubWorkflowEntity
    {
        public override string Name
        {
            get
            {
                return "Main";
            }

            set
            {
                 return; 
            }
        }

        public override void Load(XmlNode xmlNode)
        {
            LogManager.Logger.Debug(string.Format("Load Main subworkflow."));
            ErrorHandler = OnErrorEntity.ParseErrorHandler(xmlNode, String.Empty);
            // A CallSub handler that names the node itself is rejected, because Main would then be
            // its own error handler.
            if (this.ErrorHandler != null &&
                this.ErrorHandler.ErrorHandlerType == OnErrorCallType.CallSub &&
                this.ErrorHandler.HandlerName == xmlNode.Name)
            {
                LogManager.Logger.Error(string.Format("Workflow can not handle error by itself"));
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_SubCannotHandleErrorBySelf, xmlNode.Name);
            }

            foreach (XmlNode child in xmlNode.ChildNodes)
            {
                 // GenerateLoadable chooses the entity type from the element name, and each
                 // statement then loads its own subtree.
                 WorkflowStatementEntity stentity = GenerateLoadable(child.Name) as WorkflowStatementEntity;
                 stentity.Load(child);
                 WorkflowStatementList.Add(stentity);
            }
        }

        public override StringBuilder ToXML()
        {
            StringWriter writer = new StringWriter();
            XmlTextWriter textWriter = new XmlTextWriter(writer);
            textWriter.WriteStartElement("Main");
            if (this.HasErrorHandler)
            {
                if (this.ErrorHandler.ErrorHandlerType == OnErrorCallType.CallStep)
                {
                    textWriter.WriteAttributeString("onerror-step", this.ErrorHandler.HandlerName);
                }
                else if (this.ErrorHandler.ErrorHandlerType == OnErrorCallType.CallSub)
                {
                    textWriter.WriteAttributeString("onerror-sub", this.ErrorHandler.HandlerName);
                }
            }
            foreach (WorkflowStatementEntity entity in this.WorkflowStatementList)
            {
                // Child XML is inserted raw, without escaping or checking, so each statement's
                // ToXML must return well-formed markup.
                textWriter.WriteRaw(entity.ToXML().ToString());
            }
            textWriter.WriteEndElement();
            // Closing the XmlTextWriter flushes its output into the StringWriter, which is why the
            // builder is read only after this.
            textWriter.Close();
            writer.Close();
            return writer.GetStringBuilder();
        }
    }
}
