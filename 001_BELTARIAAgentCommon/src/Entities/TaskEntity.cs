/*
 * Represents an agent task both as a persisted entity and as an XML document. Scalar settings map
 * to columns of the Task table, while schedule, validity, parameters, steps and notification
 * channels are child entities that each load and write their own XML. Load reads a Task node's
 * General, Validity, Schedule, Channels, Parameters and Steps children and keeps any other content
 * as raw Workflow text; ToXML writes them back in that order with the Workflow text last. Copy
 * builds a deep copy through each child type's Copy, and Equals compares the settings and children
 * field by field.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// The task definition
    /// </summary>
    [Serializable]
   [EntityMapping("[Task]")]
    public class TaskEntity : DBEntity
    {

        #region Attributes

        /// <summary>
        /// Task Category
        /// </summary>
        private TaskCategory category;
        /// <summary>
        /// Written to XML as the TechnicalType element and stored as an Int32 column.
        /// </summary>
        private TechType techType;
        /// <summary>
        /// Task exclusive mode.
        /// </summary>
        private ExclusiveMode exclusive;

        /// <summary>
        /// Task execution mode
        /// </summary>
        private ExecutionModeType executionMode;
        /// <summary>
        /// Raw XML of every Task child that Load did not recognise, written back verbatim at the
        /// end of ToXML.
        /// </summary>
        private string workflow;
        /// <summary>
        /// If this task is invisible or not.
        /// </summary>
        private bool invisible;
        #endregion

        #region Property

        /// <summary>
        /// Task's name
        /// </summary>
        [PropertyMapping("[Name]", System.Data.DbType.String)]
        public string Name
        {
            get { return name; }
            // Like most setters here, this passes the field's name and the new value to
            // UpdateProperty from DBEntity rather than assigning name directly, so renaming a
            // field means updating that string too.
            set { UpdateProperty<string>("name", value); }
        }

        /// <summary>
        /// The Task's GUID
        /// </summary>
        [Unique]
        [PropertyMapping("[GUID]", System.Data.DbType.String)]
        public string Guid
        {
            get { return guid; }
            set { UpdateProperty<string>("guid", value); }
        }

        /// <summary>
        /// The info that current task is refer to
        /// </summary>
        [PropertyMapping("[ReferredTaskID]", System.Data.DbType.String)]
        public string ReferredTaskID
        {
            get { return referredTaskID; }
            set { UpdateProperty<string>("referredTaskID", value); }
        }

        /// <summary>
        /// Notes for this task
        /// </summary>
        [PropertyMapping("[Notes]", System.Data.DbType.String)]
        public string Notes
        {
            get { return notes; }
            set { UpdateProperty<string>("notes", value); }
        }

        /// <summary>
        /// Task Category
        /// </summary>
        [PropertyMapping("[Category]", System.Data.DbType.Int32)]
        public TaskCategory Category
        {
            get { return category; }
            set { UpdateProperty<TaskCategory>("category", value); }
        }

        /// <summary>
        /// Tech Type, NET, SQL or else
        /// </summary>
        [PropertyMapping("[TechType]", System.Data.DbType.Int32)]
        public TechType TechType
        {
            get { return techType; }
            set { UpdateProperty<TechType>("techType", value); }
        }

        /// <summary>
        /// Task exclusive mode.
        /// </summary>
        [PropertyMapping("[Exclusive]", System.Data.DbType.Int32)]
        public ExclusiveMode Exclusive
        {
            get { return exclusive; }
            set { UpdateProperty<ExclusiveMode>("exclusive", value); }
        }

        /// <summary>
        /// Task execution mode
        /// </summary>
        [PropertyMapping("[ExecutionMode]", System.Data.DbType.Int32)]
        public ExecutionModeType ExecutionMode
        {
            get { return executionMode; }
            set { UpdateProperty<ExecutionModeType>("executionMode", value); }
        }

        /// <summary>
        /// Task's Description
        /// </summary>
        [PropertyMapping("[Description]", System.Data.DbType.String)]
        public string Description
        {
            get { return description; }
            set { UpdateProperty<string>("description", value); }
        }

        [PropertyMapping("[Workflow]", System.Data.DbType.String)]
        public string Workflow
        {
            get { return workflow; }
            // This setter assigns the field directly instead of going through UpdateProperty.
            set { workflow = value; }
        }

        /// <summary>
        /// Task's Document
        /// </summary>
        [PropertyMapping("[Document]", System.Data.DbType.String)]
        public string Document
        {
            get { return document; }
            set { UpdateProperty<string>("document", value); }
        }

        /// <summary>
        /// The version of task
        /// </summary>
        [PropertyMapping("[Version]", System.Data.DbType.String)]
        public string Version
        {
            get { return version; }
            set { UpdateProperty<string>("version", value); }
        }

        /// <summary>
        /// The task publish date
        /// </summary>
        [PropertyMapping("[PublishDate]", System.Data.DbType.DateTime)]
        public DateTime PublishDate
        {
            get { return publishDate; }
            set { UpdateProperty<DateTime>("publishDate", value); }
        }

        /// <summary>
        /// The status of Task
        /// </summary>
        [PropertyMapping("[Status]", System.Data.DbType.Int32)]
        public TaskStatus Status
        {
            get { return status; }
            set { UpdateProperty<TaskStatus>("status", value); }
        }

        /// <summary>
        /// The task Priority
        /// </summary>
        [PropertyMapping("[Priority]", System.Data.DbType.Int32)]
        public TaskPriority Priority
        {
            get { return priority; }
            set { UpdateProperty<TaskPriority>("priority", value); }
        }

        /// <summary>
        /// If this task is invisible or not.
        /// </summary>
        [PropertyMapping("[Invisible]", System.Data.DbType.Int32)]
        public bool Invisible
        {
            // Stored in an Int32 column although the property is a bool.
            get { return invisible; }
            set { UpdateProperty<bool>("invisible", value); }
        }

        /// <summary>
        /// Task's parameters
        /// </summary>
        [ChildEntity()]
        public List<ParameterEntity> Parameters
        {
            // The child-entity properties carry no column mapping of their own and are marked with
            // ChildEntity instead.
            get { return parameters; }
            set { UpdateProperty<ParameterEntity>("parameters", value); }
        }


        /// <summary>
        /// The task schedule
        /// </summary>
        [ChildEntity()]
        public ScheduleEntity Schedule
        {
            get { return schedule; }
            set { UpdateProperty<ScheduleEntity>("schedule", value); }
        }

        /// <summary>
        /// the task Steps
        /// </summary>
        [ChildEntity()]        
        public List<StepEntity> Steps
        {
            get { return steps; }
            set { UpdateProperty<StepEntity>("steps", value); }
        }


        /// <summary>
        /// Task Channels
        /// </summary>
        [ChildEntity()]
        public List<TaskChannelEntity> Channels
        {
            get { return channels; }
            set { UpdateProperty<TaskChannelEntity>("channels", value); }
        }


        /// <summary>
        /// The task validity
        /// </summary>
        [ChildEntity()]
        public ValidityEntity Validity
        {
            get { return validity; }
            set { UpdateProperty<ValidityEntity>("validity", value); }
        }

        [PropertyMapping("[Checksum]", System.Data.DbType.String)]
        public string Checksum
        {
            get { return checksum; }
            set { UpdateProperty<string>("checksum", value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Field initializers run before this body, so channels already exists here; every new task
        /// starts with an enabled Email channel at the Default level and an enabled SAP channel,
        /// both with empty destination lists.
        /// </summary>
        public TaskEntity()
        {

            this.Channels.Add(new TaskChannelEntity() { Type = ChannelType.Email, Enabled = true,  Level = ChannelLevelType.Default, Destinations=new List<string>() });
            
            this.Channels.Add(new TaskChannelEntity() { Type = ChannelType.SAP, Enabled = true, Destinations=new List<string>() });
            

        }
        #endregion


        /// <summary>
        /// String fields start empty rather than null, so XML writing and comparisons see empty
        /// text until a caller assigns something else.
        /// </summary>
        private string name = String.Empty;

        /// <summary>
        /// The Task's GUID
        /// </summary>
        private string guid = String.Empty;

        /// <summary>
        /// The Referred Task id
        /// </summary>
        private string referredTaskID = String.Empty;

        /// <summary>
        /// The notes
        /// </summary>
        private string notes = String.Empty;

        /// <summary>
        /// Description
        /// </summary>
        private string description = String.Empty;

        /// <summary>
        /// Document, like Description, is written to XML as plain element text and trimmed on load.
        /// </summary>
        private string document = String.Empty;

        /// <summary>
        /// Task's Version
        /// </summary>
        private string version = String.Empty;

        /// <summary>
        /// the publish date
        /// </summary>
        private DateTime publishDate = DateTime.Now;

        /// <summary>
        /// Status
        /// </summary>
        private TaskStatus status = TaskStatus.New;

        /// <summary>
        /// New tasks start at Medium priority, in the New status, and with a publish date equal to
        /// construction time.
        /// </summary>
        private TaskPriority priority = TaskPriority.Medium;


        /// <summary>
        /// Paramiters
        /// </summary>
        private List<ParameterEntity> parameters = new List<ParameterEntity>();

        /// <summary>
        /// the task schedule
        /// </summary>
        private ScheduleEntity schedule = new ScheduleEntity();

        /// <summary>
        /// the task validity
        /// </summary>
        [NonSerialized]
        private ValidityEntity validity = new ValidityEntity();

        /// <summary>
        /// Checksum, like validity and steps, is marked NonSerialized and is skipped by binary
        /// serialization; Copy does not copy it, Equals does not compare it, and ToXML does not
        /// write it.
        /// </summary>
        [NonSerialized]
        private string checksum = String.Empty;
        /// <summary>
        /// the task steps
        /// </summary>
        [NonSerialized]
        private List<StepEntity> steps = new List<StepEntity>();


        /// <summary>
        /// Task's Notification Channel
        /// </summary>
        private List<TaskChannelEntity> channels = new List<TaskChannelEntity>();

        /// <summary>
        /// Compares schedule and validity through their own Equals, then parameters without regard
        /// to order, then steps position by position, then twelve scalar settings. Guid, TechType,
        /// PublishDate, Status, Channels and Checksum take no part, so two tasks that differ only
        /// in GUID or status compare equal.
        /// </summary>
        public bool Equals(TaskEntity other)
        {
            if (other == null) return false;

            if (!Schedule.Equals(other.Schedule)) return false;

            if (!Validity.Equals(other.Validity)) return false;

            // Equal counts are checked first, so the search below only needs each parameter here
            // to find some equal parameter in other; with lists [P1, P2] and [P2, P1] every search
            // succeeds.
            if (Parameters.Count != other.Parameters.Count) return false;

            for (int index = 0; index < Parameters.Count; index++)
            {
                bool matched = false;
                for (int i = 0; i < other.Parameters.Count; i++)
                {
                    if (Parameters[index].Equals(other.Parameters[i]))
                    {
                        matched = true;
                        break;
                    }
                }

                if (!matched)
                {
                    return false;
                }
            }

            // Steps are order-sensitive: [S1, S2] and [S2, S1] differ at index 0 and compare
            // unequal.
            if (Steps.Count != other.Steps.Count) return false;

            for (int i = 0; i < Steps.Count; i++)
            {
                if (!Steps[i].Equals(other.Steps[i]))
                {
                    return false;
                }
            }

            return Name == other.Name
                && Category == other.Category
                && Exclusive == other.Exclusive
                && ExecutionMode == other.ExecutionMode
                && Description == other.Description
                && Document == other.Document
                && Priority == other.Priority
                && Invisible == other.Invisible
                && Workflow == other.Workflow
                && Notes == other.Notes
                && ReferredTaskID == other.ReferredTaskID
                && Version == other.Version;
        }

        /// <summary>
        /// Returns null for null input. Otherwise it builds a new task through the public setters
        /// and copies schedule, validity, parameters, channels and steps with each type's own Copy,
        /// so the result shares no child objects with other; Checksum is not copied.
        /// </summary>
        public static TaskEntity Copy(TaskEntity other)
        {
            if (other == null) return null;

            TaskEntity result = new TaskEntity();
            result.Name = other.Name;
            result.Guid = other.Guid;
            result.ReferredTaskID = other.ReferredTaskID;

            result.Category = other.Category;
            result.TechType = other.TechType;
            result.Exclusive = other.Exclusive;
            result.ExecutionMode = other.ExecutionMode;
            result.Description = other.Description;
            result.Document = other.Document;
            result.Version = other.Version;
            result.Priority = other.Priority;

            result.Notes = other.Notes;
            result.PublishDate = other.PublishDate;
            result.Status = other.Status;
            result.Invisible = other.Invisible;

            // When other has no schedule or validity, the copy keeps the fresh ones its
            // constructor made instead of null.
            if (other.Schedule != null)
                result.Schedule = ScheduleEntity.Copy(other.Schedule);

            if (other.Validity != null)
                result.Validity = ValidityEntity.Copy(other.Validity);

            if (other.Parameters.Count > 0)
            {
                result.Parameters = new List<ParameterEntity>();
                foreach (ParameterEntity paraEntity in other.Parameters)
                    result.Parameters.Add(ParameterEntity.Copy(paraEntity));
            }


            // Lists are replaced only when the source has items; a source with no channels leaves
            // the copy with the constructor's two default channels, while empty parameter and step
            // lists stay empty.
            if (other.Channels.Count > 0)
            {
                result.Channels = new List<TaskChannelEntity>();
                foreach (TaskChannelEntity channelEntity in other.Channels)
                    result.Channels.Add(TaskChannelEntity.Copy(channelEntity));
            }


            if (other.Steps.Count > 0)
            {
                result.Steps = new List<StepEntity>();
                foreach (StepEntity step in other.Steps)
                    result.Steps.Add(StepEntity.Copy(step));
            }

            result.Workflow = other.Workflow;

            return result;
        }

        /// <summary>
        /// Reads the General block. Each child element is optional, and an absent one leaves the
        /// current value in place. Text is trimmed before use, and enum values are parsed by name,
        /// so an unknown name makes Enum.Parse throw.
        /// </summary>
        private void GeneralLoad(XmlNode xmlNode)
        {
            XmlNode node = null;
            //load task internal identifier
            node = xmlNode.SelectSingleNode("GUID");
            // Lookups are by element name, so the order of children in the input does not matter.
            if (node != null) this.Guid = node.InnerText.Trim();

            node = xmlNode.SelectSingleNode("ReferredTaskID");
            if (node != null) this.ReferredTaskID = node.InnerText.Trim();

            node = xmlNode.SelectSingleNode("Version");
            if (node != null) this.Version = node.InnerText.Trim();

            //load task name
            node = xmlNode.SelectSingleNode("Name");
            if (node != null) this.Name = node.InnerText.Trim();

            //load task category
            node = xmlNode.SelectSingleNode("Category");
            if (node != null) this.Category = (TaskCategory)Enum.Parse(typeof(TaskCategory), node.InnerText.Trim());

            //load task technical type
            node = xmlNode.SelectSingleNode("TechnicalType");
            if (node != null) this.TechType = (TechType)Enum.Parse(typeof(TechType), node.InnerText.Trim());

            //load task exclusive mode
            node = xmlNode.SelectSingleNode("Exclusive");
            // Only this enum is parsed ignoring case, because GeneralToXML writes Exclusive in
            // lower case; the others must match their member names exactly.
            if (node != null) this.Exclusive = (ExclusiveMode)Enum.Parse(typeof(ExclusiveMode), node.InnerText.Trim(), true);

            //load task execution mode
            node = xmlNode.SelectSingleNode("ExecutionMode");
            if (node != null) this.ExecutionMode = (ExecutionModeType)Enum.Parse(typeof(ExecutionModeType), node.InnerText.Trim());

            //load task publish date
            node = xmlNode.SelectSingleNode("PublishDate");
            // Read with DateUtility.ToLocalTime, the counterpart here of the
            // DateUtility.ToUniversalString used when writing.
            if (node != null) this.PublishDate = DateUtility.ToLocalTime(node.InnerText.Trim());

            //load task priority
            node = xmlNode.SelectSingleNode("Priority");
            if (node != null) this.Priority = (TaskPriority)Enum.Parse(typeof(TaskPriority), node.InnerText.Trim());

            //load task status
            node = xmlNode.SelectSingleNode("Status");
            if (node != null)
            {
                // Incoming is accepted as a status name and loaded as New; this comparison uses
                // the untrimmed text, unlike the parse below.
                if (node.InnerText == "Incoming")
                {
                    this.Status = TaskStatus.New;
                }
                else
                    this.Status = (TaskStatus)Enum.Parse(typeof(TaskStatus), node.InnerText.Trim());
            }

            //load task description
            node = xmlNode.SelectSingleNode("Description");
            if (node != null) this.Description = node.InnerText.Trim();

            node = xmlNode.SelectSingleNode("Document");
            if (node != null) this.Document = node.InnerText.Trim();

            //load task notes
            node = xmlNode.SelectSingleNode("Notes");
            if (node != null) this.Notes = node.InnerText.Trim();
        }

        /// <summary>
        /// Save the general data to xml block
        /// </summary>
        private StringBuilder GeneralToXML()
        {
            // Builds only the General element, with its children in a fixed order that GeneralLoad
            // reads back by name; no XML declaration is written, so the text can be embedded raw
            // in the Task element.
            StringWriter sw = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(sw);
            xmlWriter.WriteStartElement("General");

            //<GUID></GUID>
            xmlWriter.WriteElementString("GUID", this.Guid);

            //<ReferredTaskID></ReferredTaskID>
            xmlWriter.WriteElementString("ReferredTaskID", this.ReferredTaskID);

            //<Version></Version>
            xmlWriter.WriteElementString("Version", this.Version);

            //<Name></Name>
            xmlWriter.WriteElementString("Name", this.Name);

            //<Category></Category>
            xmlWriter.WriteElementString("Category", this.Category.ToString());

            //<TechnicalType></TechnicalType>
            xmlWriter.WriteElementString("TechnicalType", this.TechType.ToString());

            //<Exclusive></Exclusive>
            xmlWriter.WriteElementString("Exclusive", this.Exclusive.ToString().ToLower());

            //<ExecutionMode></ExecutionMode>
            xmlWriter.WriteElementString("ExecutionMode", this.ExecutionMode.ToString());

            //<PublishDate></PublishDate>
            xmlWriter.WriteElementString("PublishDate", DateUtility.ToUniversalString(this.PublishDate));

            //<Priority></Priority>
            xmlWriter.WriteElementString("Priority", this.Priority.ToString());

            //<Status></Status>
            xmlWriter.WriteElementString("Status", this.Status.ToString());

            //<Description></Description>
            xmlWriter.WriteElementString("Description", this.Description);

            xmlWriter.WriteElementString("Document", this.Document);

            //<Notes></Notes>
            xmlWriter.WriteElementString("Notes", this.Notes);

            xmlWriter.WriteEndElement();
            // Flush pushes the writer's buffered output into sw; without it the returned builder
            // could lack the closing General tag.
            xmlWriter.Flush();

            return sw.GetStringBuilder();
        }

        /// <summary>
        /// load the data from Xml
        /// </summary>
        /// <param name="xmlNode">The task Xml node</param>
        public override DBEntity Load(XmlNode xmlNode)
        {


            // The General element is required: GeneralLoad calls SelectSingleNode on the node it
            // gets, and a missing element hands it null.
            this.GeneralLoad(xmlNode.SelectSingleNode("General"));

            //load task validity
            this.Validity.Load(xmlNode.SelectSingleNode("Validity"));

            //load task schedule
            this.Schedule.Load(xmlNode.SelectSingleNode("Schedule"));

            //load task channels
            XmlNode channelsNode = xmlNode.SelectSingleNode("Channels");
            // A Channels element, even an empty one, replaces the two default channels; without it
            // the defaults stay.
            if (channelsNode != null)
            {
                this.Channels = new List<TaskChannelEntity>();
                foreach (XmlNode node in channelsNode.ChildNodes)
                {
                    // Comments, whitespace and other non-element children are skipped so that only
                    // channel elements are loaded.
                    if (node.NodeType != XmlNodeType.Element) continue;
                    TaskChannelEntity channel = new TaskChannelEntity();
                    channel.Load(node);
                    this.Channels.Add(channel);
                }
            }


            //load task params
            XmlNodeList nodes = xmlNode.SelectNodes("Parameters/Parameter");
            // Parameters and steps are appended to the existing lists rather than replacing them,
            // so Load expects a freshly constructed task; loading the same two-parameter node
            // twice would leave four.
            foreach (XmlNode node in nodes)
            {
                ParameterEntity param = new ParameterEntity();
                param.Load(node);
                this.Parameters.Add(param);
            }



            //load steps
            nodes = xmlNode.SelectNodes("Steps/Step");
            foreach (XmlNode node in nodes)
            {
                StepEntity step = new StepEntity();
                step.Load(node);
                this.Steps.Add(step);
            }

            //load workflow, written raw after the known elements
            StringBuilder workflowXml = new StringBuilder();
            // Every child that is neither whitespace nor one of these six known elements,
            // including comments and text, is concatenated as outer XML into Workflow. A Task with
            // an extra Flow element therefore gets that element's markup as its Workflow, and when
            // there is nothing extra Workflow keeps its old value.
            string[] knownElements = new string[] { "General", "Validity", "Schedule", "Channels", "Parameters", "Steps" };
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Whitespace) continue;
                if (node.NodeType == XmlNodeType.Element && Array.IndexOf(knownElements, node.Name) >= 0) continue;
                workflowXml.Append(node.OuterXml);
            }
            if (workflowXml.Length > 0) this.Workflow = workflowXml.ToString();

            return this;

        }


        /// <summary>
        /// Save the task to xml
        /// </summary>
        public override StringBuilder ToXML()
        {
            // Writes the Task element: General, then Validity, then Schedule unless its
            // RecurrenceType is Disabled, then Channels, Parameters and Steps only when non-empty,
            // and finally the Workflow text. Child XML is inserted with WriteRaw, which does no
            // escaping or checking, so each child's ToXML must return well-formed markup. The
            // element names match what Load recognises, so a task written here loads back with its
            // extra content again in Workflow.
            StringWriter sw = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(sw);

            xmlWriter.WriteStartElement("Task");

            xmlWriter.WriteRaw(this.GeneralToXML().ToString());


            //<Validity></Validity>

            xmlWriter.WriteRaw(this.Validity.ToXML().ToString());

            //<Schedule></Schedule>
            if(Schedule.RecurrenceType != RecurrenceType.Disabled)
            xmlWriter.WriteRaw(this.Schedule.ToXML().ToString());

            //<Channels>
            if (this.Channels.Count > 0)
            {
                // Each list gets its wrapper element only when it has items, matching the
                // Channels, Parameters/Parameter and Steps/Step paths that Load selects.
                xmlWriter.WriteStartElement("Channels");
                foreach (TaskChannelEntity channel in this.Channels)
                {
                    xmlWriter.WriteRaw(channel.ToXML().ToString());
                }
                xmlWriter.WriteEndElement();
            }

            //<Parameters>
            if (this.Parameters.Count > 0)
            {
                xmlWriter.WriteStartElement("Parameters");

                foreach (ParameterEntity parameter in this.Parameters)
                {
                    xmlWriter.WriteRaw(parameter.ToXML().ToString());
                }
                //</Parameters>
                xmlWriter.WriteEndElement();
            }

            //<Steps>
            if (this.Steps.Count > 0)
            {
                xmlWriter.WriteStartElement("Steps");

                foreach (StepEntity step in this.Steps)
                {
                    xmlWriter.WriteRaw(step.ToXML().ToString());
                }
                //</Steps>
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteRaw(this.Workflow);

            //</Task>
            xmlWriter.WriteEndElement();
            // Closing the writer emits the pending end tag into sw; the StringBuilder remains
            // readable after sw is closed.
            xmlWriter.Close();

            sw.Close();
            return sw.GetStringBuilder();
        }
    }
}
