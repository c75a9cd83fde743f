/*
 * Represents a loop element: a repeat count plus an ordered list of nested statements, loaded from
 * and written back to a loop element with an occurrence attribute. Load builds each child through
 * the inherited name register, and ToXML places each child's own XML inside the loop element;
 * RuntimeType points at Loop for execution.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using System.IO;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public class LoopEntity : WorkflowStatementEntity
    {
        /// <summary>
        /// Defaults to 1 and keeps that value when the occurrence attribute is missing or not an
        /// integer.
        /// </summary>
        int occurrence = 1;
        public int Occurrence
        {
            get { return occurrence; }
            set { occurrence = value; }
        }

        private List<WorkflowStatementEntity> workflowStatementList = new List<WorkflowStatementEntity>();
        public List<WorkflowStatementEntity> WorkflowStatementList
        {
            get { return workflowStatementList; }
            set { workflowStatementList = value; }
        }
        public void Add(WorkflowStatementEntity workflowStatement)
        {
            workflowStatementList.Add(workflowStatement);
        }



        public override Type RuntimeType
        {
            get { return typeof(Loop); }
        }

        public override void Load(XmlNode xmlNode)
        {
            LogManager.Logger.Debug(string.Format("Load loop statements."));
            try
            {
                // A missing attribute, or text such as "abc", throws here; the catch only logs it,
                // so loading continues with the previous count.
                occurrence = Int32.Parse(xmlNode.Attributes["occurrence"].Value);
            }
            catch (Exception ex) 
            {
                LogManager.Logger.Error(string.Format("Load loop Error: occurrence {0}", ex.GetBaseException().Message));
            }

            // A loop with no child nodes is rejected outright, unlike a Sub, which may load empty.
            if (!xmlNode.HasChildNodes)
            {
                LogManager.Logger.Error(string.Format("Load loop Error: No statements under loop", ""));
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_LoopHasnotStatement);
                
            }

            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                // Every child node, comment nodes included, is looked up by its Name, so any name
                // missing from the register makes GetLoadType throw.
                WorkflowStatementEntity workflowStatement = (GenerateLoadable(childNode.Name) as WorkflowStatementEntity);
                workflowStatement.Load(childNode);
                WorkflowStatementList.Add(workflowStatement);
            }
        }

        public override StringBuilder ToXML()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xtWriter = new XmlTextWriter(stringWriter);
            xtWriter.WriteStartElement("loop");
            xtWriter.WriteAttributeString("occurrence", Occurrence.ToString());

            

            foreach (WorkflowStatementEntity workflowStatement in WorkflowStatementList)
            {
                // WriteRaw inserts each child's XML unescaped, so the nesting the child produced
                // is kept as is.
                xtWriter.WriteRaw(workflowStatement.ToXML().ToString());
            }
            xtWriter.WriteEndElement();
            xtWriter.Close();
            stringWriter.Close();
            // The StringWriter's builder stays readable after Close, and closing the XML writer
            // first flushes the end element into it.
            return stringWriter.GetStringBuilder();
        }

    }
}
