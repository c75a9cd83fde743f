/*
 * Holds a parsed choose statement of the workflow language and writes it back as XML. Load walks
 * the when and otherwise children in document order, loads each of their child elements as a
 * statement and files the list under the clause's condition text. ToXML replays the same order to
 * rebuild the element, and RuntimeType names Choose as the type that runs it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    /// <summary>
    /// A choose statement: &lt;when test="Equals(${name}, value)"&gt; clauses in document order and an
    /// optional &lt;otherwise&gt; clause, each holding the statements of its branch. The otherwise
    /// clause is kept under the condition "otherwise".
    /// </summary>
    public class ChooseEntity : WorkflowStatementEntity
    {
        public const string OTHERWISE = "otherwise";

        /// <summary>
        /// Keeps the clause order, which the dictionary does not; each key of branches appears here
        /// exactly once.
        /// </summary>
        private List<string> orderedConditions = new List<string>();

        private Dictionary<string, List<WorkflowStatementEntity>> branches =
            new Dictionary<string, List<WorkflowStatementEntity>>();

        /// <summary>
        /// Conditions in document order, "otherwise" included.
        /// </summary>
        public List<string> OrderedConditions
        {
            get { return orderedConditions; }
        }

        /// <summary>
        /// Statements of the branch with the given condition.
        /// </summary>
        public List<WorkflowStatementEntity> this[string condition]
        {
            // An unknown condition throws KeyNotFoundException.
            get { return branches[condition]; }
        }

        public override Type RuntimeType
        {
            get { return typeof(Choose); }
        }

        public override void Load(XmlNode xmlNode)
        {
            LogManager.Logger.Debug("Load choose statements.");
            foreach (XmlNode clauseNode in xmlNode.ChildNodes)
            {
                string condition;
                if (clauseNode.Name == "when")
                {
                    // Trimming makes surrounding whitespace irrelevant, and the trimmed text is
                    // both the key and what ToXML writes back.
                    condition = clauseNode.Attributes["test"].Value.Trim();
                }
                else if (clauseNode.Name == OTHERWISE)
                {
                    condition = OTHERWISE;
                }
                else
                {
                    LogManager.Logger.Error(String.Format("Can not find Load type for element {0}", clauseNode.Name));
                    throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_LoadCannotFindLoadType, clauseNode.Name);
                }

                if (!clauseNode.HasChildNodes)
                {
                    LogManager.Logger.Error(string.Format("Load choose Error: No statements under {0} {1}", clauseNode.Name, condition));
                    throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_ChooseClauseHasnotStatement, clauseNode.Name, condition);
                }

                List<WorkflowStatementEntity> statements = new List<WorkflowStatementEntity>();
                foreach (XmlNode childNode in clauseNode.ChildNodes)
                {
                    // GenerateLoadable picks the statement type from the element name; the new
                    // statement then loads its own subtree.
                    WorkflowStatementEntity workflowStatement = (GenerateLoadable(childNode.Name) as WorkflowStatementEntity);
                    workflowStatement.Load(childNode);
                    statements.Add(workflowStatement);
                }

                orderedConditions.Add(condition);
                // Two clauses with the same condition, such as two otherwise elements, make Add
                // throw ArgumentException.
                branches.Add(condition, statements);
            }

            // Reached only when choose has no child nodes at all, since every other child either
            // adds a clause or throws.
            if (orderedConditions.Count == 0)
            {
                LogManager.Logger.Error("Load choose Error: No when or otherwise under choose");
                throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_ChooseHasnotWhenOrOtherwise);
            }
        }

        public override StringBuilder ToXML()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xtWriter = new XmlTextWriter(stringWriter);
            xtWriter.WriteStartElement("choose");
            // Clauses are written in orderedConditions order, so Load followed by ToXML keeps
            // their sequence, otherwise included wherever it stood.
            foreach (string condition in orderedConditions)
            {
                if (condition == OTHERWISE)
                {
                    xtWriter.WriteStartElement(OTHERWISE);
                }
                else
                {
                    xtWriter.WriteStartElement("when");
                    xtWriter.WriteAttributeString("test", condition);
                }
                foreach (WorkflowStatementEntity workflowStatement in branches[condition])
                {
                    // WriteRaw inserts each statement's XML without escaping, so nested statements
                    // come out as elements.
                    xtWriter.WriteRaw(workflowStatement.ToXML().ToString());
                }
                xtWriter.WriteEndElement();
            }
            xtWriter.WriteEndElement();
            xtWriter.Close();
            stringWriter.Close();
            return stringWriter.GetStringBuilder();
        }
    }
}
