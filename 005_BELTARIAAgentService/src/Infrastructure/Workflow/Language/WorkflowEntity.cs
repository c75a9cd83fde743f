/*
 * Turns a Workflow element into sub-workflow entities and writes them back. For each child
 * element, Load builds an entity from the element name with GenerateLoadable, loads it, and
 * registers it by name through Add. Loading stops with a WFLanguageException on an unknown
 * element, a duplicate name or a missing Main. Main finds its entry under the key "Main", and
 * ToXML emits every registered sub inside a Workflow element. Add can also be called directly to
 * build a workflow without XML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    /// <summary>
    /// A task's &lt;Workflow&gt;: one &lt;Main&gt; and any number of &lt;Sub name="..."&gt;, kept by name
    /// (Main under "Main") for call-sub.
    /// </summary>
    public class WorkflowEntity : Loadable
    {
        /// <summary>
        /// Keyed by each sub's Name; Add keeps the keys unique, and the key "Main" is how Main
        /// finds its entry.
        /// </summary>
        private Dictionary<string, SubWorkflowEntity> subWorkflowEntityDic = new Dictionary<string, SubWorkflowEntity>();

        public Dictionary<string, SubWorkflowEntity> SubWorkflowEntityDic
        {
            get { return subWorkflowEntityDic; }
        }

        public MainEntity Main
        {
            get
            {
                // TryGetValue leaves main null when there is no "Main" key, and the as cast also
                // yields null when that entry is not a MainEntity, so callers must check for null.
                SubWorkflowEntity main;
                subWorkflowEntityDic.TryGetValue("Main", out main);
                return main as MainEntity;
            }
        }

        /// <summary>
        /// Adds a sub-workflow; a second one with the same name is refused.
        /// </summary>
        public void Add(SubWorkflowEntity subWorkflow)
        {
            // Checked before Dictionary.Add so that the error names the duplicated sub, instead of
            // the ArgumentException Dictionary.Add would throw.
            if (subWorkflowEntityDic.ContainsKey(subWorkflow.Name))
            {
                LogManager.Logger.Error(string.Format("Load workflow Error: sub workflow {0} duplicated", subWorkflow.Name));
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_SubDuplicated, subWorkflow.Name);
            }
            subWorkflowEntityDic.Add(subWorkflow.Name, subWorkflow);
        }

        public override void Load(XmlNode xmlNode)
        {
            LogManager.Logger.Debug("Load workflow.");
            // Every child node is taken as a sub-workflow; one whose name does not map to a
            // SubWorkflowEntity aborts the whole load.
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                SubWorkflowEntity subWorkflow = GenerateLoadable(childNode.Name) as SubWorkflowEntity;
                if (subWorkflow == null)
                {
                    LogManager.Logger.Error(String.Format("Can not find Load type for element {0}", childNode.Name));
                    throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_LoadCannotFindLoadType, childNode.Name);
                }
                // Load runs before Add because Add keys the entry by the sub's Name.
                subWorkflow.Load(childNode);
                Add(subWorkflow);
            }

            // Checked only after all children are loaded, so a workflow that has only Sub
            // elements, or no children at all, is refused.
            if (Main == null)
            {
                LogManager.Logger.Error("Load workflow Error: no Main in workflow");
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_LoadWorkflowHasNotMain);
            }
        }

        public override StringBuilder ToXML()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xtWriter = new XmlTextWriter(stringWriter);
            xtWriter.WriteStartElement("Workflow");
            foreach (SubWorkflowEntity subWorkflow in subWorkflowEntityDic.Values)
            {
                // Each sub's XML is inserted as ready markup without escaping, which relies on
                // ToXML returning a well-formed fragment.
                xtWriter.WriteRaw(subWorkflow.ToXML().ToString());
            }
            xtWriter.WriteEndElement();
            xtWriter.Close();
            stringWriter.Close();
            return stringWriter.GetStringBuilder();
        }
    }
}
