/*
 * Represents a named Sub workflow element: it reads the name, an optional error handler and the
 * child statements from XML, and writes the same shape back. At load time it refuses a Sub whose
 * error handler calls that same Sub.
 */
using System.Text;
using System.Xml;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using System.IO;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
   public class SubEntity:SubWorkflowEntity
    {
        private string name;

       public override string Name
       {
           get { return name; }
           set { name = value; }
       }

        public override void Load(XmlNode xmlNode)
        {
            // A missing name attribute makes the indexer return null, and this line then throws.
            this.name = xmlNode.Attributes["name"].Value;

            ErrorHandler = OnErrorEntity.ParseErrorHandler(xmlNode,this.Name);

            LogManager.Logger.Debug(string.Format("Load sub workflow {0}", this.Name));

            // A Sub that handles its own errors through a sub call would call itself on error, so
            // that setup is refused; handing errors to a step with the same name is still allowed.
            if (ErrorHandler !=null && ErrorHandler.ErrorHandlerType == OnErrorCallType.CallSub && ErrorHandler.HandlerName == this.Name)
            {
                LogManager.Logger.Error(string.Format("Workflow can not handle error by itself {0}", this.Name));
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_SubCannotHandleErrorBySelf,this.Name);
            }

            // Children are appended straight to the list rather than through Add, so no halt
            // reordering happens while loading, and an empty Sub loads without error.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                WorkflowStatementEntity workflowStatement = (GenerateLoadable(node.Name) as WorkflowStatementEntity);
                workflowStatement.Load(node);
                WorkflowStatementList.Add(workflowStatement);
            }
        }

        public override StringBuilder ToXML()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xtWriter = new XmlTextWriter(stringWriter);

            xtWriter.WriteStartElement("Sub");
            xtWriter.WriteAttributeString("name", this.Name);
            
            // Only CallStep and CallSub handlers produce an attribute; any other handler type is
            // written without one.
            if (HasErrorHandler)
            {
                if (ErrorHandler.ErrorHandlerType == OnErrorCallType.CallStep)
                {
                    xtWriter.WriteAttributeString("onerror-step", ErrorHandler.HandlerName);
                }
                else if (ErrorHandler.ErrorHandlerType == OnErrorCallType.CallSub)
                {
                    xtWriter.WriteAttributeString("onerror-sub", ErrorHandler.HandlerName);
                }
            }

            foreach (WorkflowStatementEntity workflowStatement in WorkflowStatementList)
            {
                xtWriter.WriteRaw(workflowStatement.ToXML().ToString());
            }
            xtWriter.WriteEndElement();
            xtWriter.Close();
            stringWriter.Close();
            return stringWriter.GetStringBuilder();
        }
    }
}
